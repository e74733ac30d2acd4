// Stand-in for the Infragistics UltraProgressBar (Infragistics.Win.UltraWinProgressBar), built on the WinForms
// ProgressBar, with the designer and Value editor under Infragistics/Win/UltraWinProgressBar attached.
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar {
/// <summary>
/// The range of a progress bar, read by the Value editor.
/// </summary>
public interface IProgressBarInfo {
    int Minimum { get; }

    int Maximum { get; }
}

[Designer(typeof(UltraProgressBarDesigner))]
public class UltraProgressBar : ProgressBar, IProgressBarInfo {
    [Editor(typeof(ProgressBarValueTypeEditor), typeof(UITypeEditor))]
    public new int Value
    {
        get { return base.Value; }
        set { base.Value = value; }
    }
}
}
