/*
 * Declares the controls of a grid setup wizard, builds them, and releases them again. The
 * constructor that takes an UltraGrid calls InitializeComponent first and only then passes the
 * same grid to Init and InitializeControls, so the control fields are already created when those
 * two run. The parameterless constructor builds the controls and binds no grid. Dispose frees the
 * designer's components container and the images held by panelMain and pictureBoxControlName, then
 * hands off to the base class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinGrid.Design
{
    /// <summary>
    /// Summary description for UltraGridInitializationWizard.
    /// </summary>
    public partial class UltraGridInitializationWizard
    {
        #region Members
        /// <summary>
        /// Navigation strip holding the Back, Next, Finish and Cancel buttons; the fields below it
        /// are created and laid out by InitializeComponent, not by their declarations.
        /// </summary>
        private System.Windows.Forms.Panel panelNavigation;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        /// <summary>
        /// Two Splitter controls, light and dark; used as thin separator lines rather than for
        /// resizing, judging only by their names.
        /// </summary>
        private System.Windows.Forms.Splitter splitterLineLight;
        private System.Windows.Forms.Splitter splitterLineDark;
        private System.Windows.Forms.Panel panelSpacer;
        private System.Windows.Forms.Panel panelOuter;
        private System.Windows.Forms.Panel panelMainInner;
        private System.Windows.Forms.Panel panelInner;
        /// <summary>
        /// Tab pages are named by number only, so a page's number does not tell which settings
        /// appear on it; check InitializeComponent before moving a control between pages.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label labelMaxScrollRegions;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.TextBox textBoxCaption;
        private System.Windows.Forms.Label labelNullText;
        private System.Windows.Forms.TextBox textBoxNullText;
        /// <summary>
        /// A ComboBox reports SelectedIndex -1 and a null SelectedItem when nothing is chosen, so
        /// code reading these boxes must allow for that case.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxTabNavigation;
        private System.Windows.Forms.Label labelTabNavigation;
        private System.Windows.Forms.Label labelInterBandSpacing;
        /// <summary>
        /// A NumericUpDown holds a decimal Value kept between Minimum and Maximum, which default to
        /// 0 and 100 unless InitializeComponent sets other limits; a grid value outside that range
        /// cannot be shown without changing them.
        /// </summary>
        private System.Windows.Forms.NumericUpDown upDownInterBandSpacing;
        private System.Windows.Forms.Label labelMaxRowScrollRegions;
        private System.Windows.Forms.Label labelMaxColScrollRegions;
        private System.Windows.Forms.NumericUpDown upDownMaxRowScrollRegions;
        private System.Windows.Forms.NumericUpDown upDownMaxColScrollRegions;
        private System.Windows.Forms.Label labelUpdateMode;
        private System.Windows.Forms.ComboBox comboBoxUpdateMode;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label labelRowSpacing;
        private System.Windows.Forms.Label labelMaxSelectedRows;
        private System.Windows.Forms.NumericUpDown upDownMaxSelectedRows;
        private System.Windows.Forms.Label labelDefaultRowHeight;
        private System.Windows.Forms.NumericUpDown upDownDefaultRowHeight;
        private System.Windows.Forms.Label labelRowSpacingAfter;
        private System.Windows.Forms.NumericUpDown upDownRowSpacingAfter;
        private System.Windows.Forms.Label labelRowSpacingBefore;
        private System.Windows.Forms.Label labelRowSizingAutoMaxLines;
        private System.Windows.Forms.NumericUpDown upDownRowSpacingBefore;
        private System.Windows.Forms.NumericUpDown upDownRowSizingAutoMaxLines;
        private System.Windows.Forms.ComboBox comboBoxRowSizingArea;
        private System.Windows.Forms.Label labelRowSizingArea;
        private System.Windows.Forms.ComboBox comboBoxRowSizing;
        private System.Windows.Forms.Label labelRowSizing;
        /// <summary>
        /// A CheckBox's Checked is true for both Checked and Indeterminate states when ThreeState
        /// is on, so CheckState is the property that separates them.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxRowSelectors;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panelOptionArea;
        private System.Windows.Forms.Label labelAddNewBoxPrompt;
        private System.Windows.Forms.TextBox textBoxAddNewBoxPrompt;
        private System.Windows.Forms.ComboBox comboBoxAddNewBoxStyle;
        private System.Windows.Forms.Label labelAddNewBoxStyle;
        private System.Windows.Forms.Label labelOtherDisplaySettings;
        private System.Windows.Forms.CheckBox checkBoxAddNewBox;
        private System.Windows.Forms.CheckBox checkBoxFlatMode;
        private System.Windows.Forms.CheckBox checkBoxEnableAlphaBlending;
        private System.Windows.Forms.Panel panelOptionViewStyleBand;
        private System.Windows.Forms.Label labelViewStyleBand;
        /// <summary>
        /// RadioButtons with AutoCheck on clear each other only within the same parent, so which
        /// buttons form one exclusive choice depends on the panel each is placed in.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonVSBGroupBy;
        private System.Windows.Forms.RadioButton radioButtonVSBHorizontal;
        private System.Windows.Forms.RadioButton radioButtonVSBVertical;
        private System.Windows.Forms.Panel panelOptionViewStyle;
        private System.Windows.Forms.Label labelViewStyle;
        private System.Windows.Forms.RadioButton radioButtonViewStyleMulti;
        private System.Windows.Forms.RadioButton radioButtonViewStyleSingle;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label labelToolTips;
        private System.Windows.Forms.Label labelSelectionType;
        private System.Windows.Forms.Label labelModifications;
        private System.Windows.Forms.ComboBox comboBoxSelectTypeGroupByRow;
        private System.Windows.Forms.Label labelSelectTypeGroupByRow;
        private System.Windows.Forms.ComboBox comboBoxSelectTypeRow;
        private System.Windows.Forms.Label labelSelectTypeRow;
        private System.Windows.Forms.ComboBox comboBoxSelectTypeColumn;
        private System.Windows.Forms.Label labelSelectTypeColumn;
        private System.Windows.Forms.ComboBox comboBoxSelectTypeCell;
        private System.Windows.Forms.Label labelSelectTypeCell;
        private System.Windows.Forms.CheckBox checkBoxTipStyleRowConnector;
        private System.Windows.Forms.CheckBox checkBoxTipStyleScroll;
        private System.Windows.Forms.CheckBox checkBoxTipStyleCell;
        private System.Windows.Forms.CheckBox checkBoxAllowUpdate;
        private System.Windows.Forms.CheckBox checkBoxAllowDelete;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.ComboBox comboBoxAllowGroupSwapping;
        private System.Windows.Forms.Label labelGroupSwapping;
        private System.Windows.Forms.ComboBox comboBoxAllowGroupMoving;
        private System.Windows.Forms.Label labelGroupMoving;
        private System.Windows.Forms.Label labelDefaultColWidth;
        private System.Windows.Forms.NumericUpDown upDownDefaultColWidth;
        private System.Windows.Forms.ComboBox comboBoxAllowColSwapping;
        private System.Windows.Forms.Label labelAllowColSwapping;
        private System.Windows.Forms.ComboBox comboBoxAllowColSizing;
        private System.Windows.Forms.Label labelAllowColSizing;
        private System.Windows.Forms.ComboBox comboBoxAllowColumnMoving;
        private System.Windows.Forms.Label labelAllowColumnMoving;
        private System.Windows.Forms.ComboBox comboBoxHeaderClickAction;
        private System.Windows.Forms.Label labelHeaderClickAction;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.CheckBox checkBoxCellMultiline;
        private System.Windows.Forms.ComboBox comboBoxCellClickAction;
        private System.Windows.Forms.Label labelCellClickAction;
        private System.Windows.Forms.Label labelMaxSelectedCells;
        private System.Windows.Forms.NumericUpDown upDownMaxSelectedCells;
        private System.Windows.Forms.Label labelCellSpacing;
        private System.Windows.Forms.Label labelCellPadding;
        private System.Windows.Forms.NumericUpDown upDownCellSpacing;
        private System.Windows.Forms.NumericUpDown upDownCellPadding;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label labelGroupByRowPadding;
        private System.Windows.Forms.NumericUpDown upDownGroupByRowPadding;
        private System.Windows.Forms.CheckBox checkBoxGroupByColumnsHidden;
        private System.Windows.Forms.ComboBox comboBoxGroupByColumnsDescMask;
        private System.Windows.Forms.Label labelGroupByColumnsDescriptionMask;
        private System.Windows.Forms.ComboBox comboBoxShowGroupByBandLabels;
        private System.Windows.Forms.Label labelGroupByShowBandLabels;
        private System.Windows.Forms.Label labelGroupByBoxPrompt;
        private System.Windows.Forms.TextBox textBoxGroupByBoxPrompt;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.PictureBox pictureBoxControlName;
        private System.Windows.Forms.ComboBox comboAddNew;
        private System.Windows.Forms.Label labelAddNew;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Initialized to null and not assigned directly by either constructor; code reached
        /// through the parameterless constructor must not assume a grid is present.
        /// </summary>
        private UltraGrid grid = null;
        #endregion // Members

        #region Constructors

		/// <summary>
		/// Builds the controls only; no grid is passed, so Init and InitializeControls are not
		/// called on this path.
		/// </summary>
		internal UltraGridInitializationWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

		}

        /// <summary>
        /// Internal, so only code in this assembly can open the wizard for a grid.
        /// </summary>
        internal UltraGridInitializationWizard( UltraGrid grid )
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            // Must follow InitializeComponent: if it ran earlier, any control field it touches
            // would still be null.
            this.Init( grid );

            // Runs after Init with the same grid, so it sees whatever state Init has set up.
            this.InitializeControls( grid );
        }
        #endregion // Constructors

        #region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed objects are released only when disposing is true, which is the path taken
			// from an explicit Dispose call; on the finalizer path they are left alone.
			if( disposing )
			{
				// The null check covers a container that was never created, for example when no
				// component needed one.
				if(components != null)
				{
					// Disposing the container releases every component registered in it.
					components.Dispose();
				}
                // Disposing a control does not dispose the Image assigned to its BackgroundImage,
                // so the image is freed here explicitly.
                if (this.panelMain.BackgroundImage != null)
                    this.panelMain.BackgroundImage.Dispose();

                // The PictureBox image is likewise not freed when the control is disposed, so it
                // is released by hand.
                if (this.pictureBoxControlName.Image != null)
                    this.pictureBoxControlName.Image.Dispose();

			}
			// Called whatever the value of disposing, so the base class always runs its own
			// cleanup.
			base.Dispose( disposing );
		}
        #endregion // Dispose
	}
}
