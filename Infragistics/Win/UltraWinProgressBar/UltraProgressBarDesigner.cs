using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Class that exposes the design-time services for the UltraProgressBar class
	/// </summary>
	public class UltraProgressBarDesigner : Infragistics.Win.Design.UltraControlDesigner
	{
		#region OnSetComponentDefaults

		/// <summary>
		/// Called when the component is first initialized, performs initial configuration
		/// </summary>
		public override void OnSetComponentDefaults()
		{
			// Base defaults are applied first so the text assigned below overrides whatever the
			// base designer sets.
			base.OnSetComponentDefaults();

			// The designer may be attached to another control type, which keeps its own default
			// text.
			if (this.Control != null &&
				this.Control is UltraProgressBar )
			{
				this.Control.Text = "[Formatted]";	
			}
		}
		#endregion
	}
}
