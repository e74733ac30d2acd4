using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// ProgressBarValueTypeEditor
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ProgressBarValueTypeEditor : Infragistics.Win.Design.TrackBarEditor
	{
		/// <summary>
		/// Initializes a new <see cref="ProgressBarValueTypeEditor"/>
		/// </summary>
		public ProgressBarValueTypeEditor( ) : base( )
		{
		}

		#region Base Class Overrides

		#region PaintPreviewSupported
		/// <summary>
		/// Returns whether PaintValue is supported for this editor
		/// </summary>
		protected override bool PaintPreviewSupported 
		{ 
			get 
			{
				// No preview is painted for the value in the property grid.
				return false;
			}
		}
		#endregion //PaintPreviewSupported

		#region InitializeTrackBar
		/// <summary>
		/// Used to initialize trackbar for editing. 
		/// </summary>
		/// <param name="trackBar">TrackBar to initialize</param>
		protected override void InitializeTrackBar( System.Windows.Forms.TrackBar trackBar )
		{
			// call base
			base.InitializeTrackBar( trackBar );

			// Without a context there is no instance to read limits from, so the base trackbar
			// setup is kept as is.
			if ( null == this.Context )
				return;

			// Get context progress bar info
			IProgressBarInfo ultraProgressBar = this.Context.Instance as IProgressBarInfo;
			// Instances not exposing IProgressBarInfo keep the base range unchanged.
			if ( null == ultraProgressBar )
				return;

			// Limits the slider to the bar's own minimum and maximum, so a picked value always
			// stays within the control's range.
			trackBar.SetRange( ultraProgressBar.Minimum, ultraProgressBar.Maximum );
		}
		#endregion // InitializeTrackBar 

		#endregion //Base Class Overrides
	}
}
