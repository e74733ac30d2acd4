// Stand-in for the design-time parts of Infragistics.Win that the library's grid designers and elements build on: the
// control designer base (Infragistics.Win.Design), the slider type editor, and the wizard form with its pages (Infragistics.Win.Forms).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.Design {
public class UltraControlDesigner : ControlDesigner {
}

/// <summary>
/// Edits an int value with a TrackBar that drops down under the property.
/// </summary>
public class TrackBarEditor : UITypeEditor {
    /// <summary>
    /// The property being edited (its Instance is the component), while EditValue runs.
    /// </summary>
    public ITypeDescriptorContext Context { get; private set; }

    protected virtual bool PaintPreviewSupported
    {
        get { return false; }
    }

    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
        return PaintPreviewSupported;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        return UITypeEditorEditStyle.DropDown;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        IWindowsFormsEditorService service = provider == null ? null
            : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        if (service == null)
            return value;
        Context = context;
        try
        {
            using (TrackBar trackBar = new TrackBar())
            {
                InitializeTrackBar(trackBar);
                trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, Convert.ToInt32(value)));
                service.DropDownControl(trackBar);
                return trackBar.Value;
            }
        }
        finally
        {
            Context = null;
        }
    }

    /// <summary>
    /// Sets the TrackBar up before it is shown: a range of 0 to 100.
    /// </summary>
    protected virtual void InitializeTrackBar(TrackBar trackBar)
    {
        trackBar.SetRange(0, 100);
        trackBar.TickFrequency = 10;
    }
}
}

namespace Infragistics.Win.Forms {
/// <summary>
/// A wizard dialog with a start page, a finish page and the pages between; the pages know their wizard.
/// </summary>
public class WizardForm : Form {
    // The text the finish page shows when the wizard has done its work.
    protected internal string sucessString;

    public WizardPageBase StartPage { get; set; }

    public WizardPageBase FinishPage { get; set; }

    public WizardPagesCollection WizardPages { get; } = new WizardPagesCollection();

    public bool ShowHelp { get; set; }
}

public class WizardPageBase : UserControl {
    public WizardForm Wizard { get; set; }
}

public class WizardPagesCollection {
    readonly List<WizardPageBase> _pages = new List<WizardPageBase>();

    public int Count
    {
        get { return _pages.Count; }
    }

    public void Add(WizardPageBase page)
    {
        _pages.Add(page);
    }

    public void Clear()
    {
        _pages.Clear();
    }
}
}
