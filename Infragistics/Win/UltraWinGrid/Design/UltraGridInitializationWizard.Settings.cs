/*
 * Loads an UltraGrid's caption, layout and override settings into the controls of a seven-page
 * wizard, lets the user step through the pages, and writes the controls back to the grid when
 * Finish is pressed. InitializeWizard must run before Finish, since it stores the grid that
 * ApplyChanges later reads and writes. Enum settings travel as boxed enum values in combo boxes,
 * and DefaultableBoolean and TipStyle settings travel as three-state check boxes. Writing happens
 * between BeginUpdate and EndUpdate, and a failure restores a clone of the layout plus the
 * grid-level values saved beforehand. Cancel closes without touching the grid.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// Summary description for UltraGridInitializationWizard.
	/// </summary>
	public partial class UltraGridInitializationWizard
	{
		/// <summary>
		/// Refreshes the title and window caption after the page changes. The caption uses a
		/// one-based step number, so SelectedIndex 2 with 7 tabs passes 3 and 7 to the format
		/// string.
		/// </summary>
		private void TabChanged()
		{
			this.labelTitle.Text = this.tabControl1.SelectedTab == null ? string.Empty : this.tabControl1.SelectedTab.Text;
			
			
			string fmt = SR.GetString( "SetupWizardStepCaption" );

			this.Text	= string.Format( fmt,
				this.tabControl1.SelectedIndex + 1,
				this.tabControl1.TabCount );

			// Runs last so the Back and Next buttons match the page just shown.
			this.UpdateButtonEnabledState();
		}

		internal void InitializeWizard( UltraGrid grid )
		{
			InitializeControls( grid );		
		}		

		/// <summary>
		/// Copies every grid setting the wizard edits into its control and keeps the grid for
		/// ApplyChanges. A null grid throws before any control is touched.
		/// </summary>
		private void InitializeControls( UltraGrid grid )
		{
			if ( grid == null )
				throw new ArgumentNullException();

			this.grid = grid;

			UltraGridLayout layout		= grid.DisplayLayout;
			UltraGridOverride over		= layout.Override;


			this.textBoxCaption.Text						= grid.Text;
			this.textBoxNullText.Text						= over.NullText;
			this.textBoxAddNewBoxPrompt.Text				= layout.AddNewBox.Prompt;
			this.textBoxGroupByBoxPrompt.Text				= layout.GroupByBox.Prompt;

			// Any view style other than SingleBand checks the multi-band button, and ApplyChanges
			// writes that button back as MultiBand.
			switch ( layout.ViewStyle )
			{
				case ViewStyle.SingleBand:
					this.radioButtonViewStyleSingle.Checked = true;
					break;
				default:
					this.radioButtonViewStyleMulti.Checked = true;
					break;
			}
			
			switch ( layout.ViewStyleBand )
			{
				case ViewStyleBand.Vertical:
					this.radioButtonVSBVertical.Checked = true;
					break;
				case ViewStyleBand.Horizontal:
					this.radioButtonVSBHorizontal.Checked = true;
					break;
				// OutlookGroupBy and any value not listed above both check the group-by button.
				case ViewStyleBand.OutlookGroupBy:
				default:
					this.radioButtonVSBGroupBy.Checked = true;
					break;
			}

			InitializeUpDown( this.upDownInterBandSpacing,		layout.InterBandSpacing );
			InitializeUpDown( this.upDownMaxRowScrollRegions,	layout.MaxRowScrollRegions );
			InitializeUpDown( this.upDownMaxColScrollRegions,	layout.MaxColScrollRegions );

			InitializeUpDown( this.upDownRowSpacingAfter,		over.RowSpacingAfter );
			InitializeUpDown( this.upDownRowSpacingBefore,		over.RowSpacingBefore );
			InitializeUpDown( this.upDownRowSizingAutoMaxLines, over.RowSizingAutoMaxLines );
			InitializeUpDown( this.upDownMaxSelectedCells,		over.MaxSelectedCells );
			InitializeUpDown( this.upDownCellSpacing,			over.CellSpacing );
			InitializeUpDown( this.upDownCellPadding,			over.CellPadding );
			InitializeUpDown( this.upDownGroupByRowPadding,		over.GroupByRowPadding );
			InitializeUpDown( this.upDownMaxSelectedRows,		over.MaxSelectedRows );
			InitializeUpDown( this.upDownDefaultRowHeight,		over.DefaultRowHeight );
			InitializeUpDown( this.upDownDefaultColWidth,		over.DefaultColWidth );

			InitializeCombo( this.comboBoxTabNavigation, layout.TabNavigation );
			InitializeCombo( this.comboBoxUpdateMode, grid.UpdateMode );
			InitializeCombo( this.comboBoxRowSizingArea, over.RowSizingArea );
			InitializeCombo( this.comboBoxRowSizing, over.RowSizing );
			InitializeCombo( this.comboBoxAddNewBoxStyle, layout.AddNewBox.Style );
			InitializeCombo( this.comboBoxHeaderClickAction, over.HeaderClickAction );
			InitializeCombo( this.comboBoxAllowColSwapping, over.AllowColSwapping );
			InitializeCombo( this.comboBoxAllowColSizing, over.AllowColSizing );
			InitializeCombo( this.comboBoxAllowColumnMoving, over.AllowColMoving );
			InitializeCombo( this.comboBoxSelectTypeGroupByRow, over.SelectTypeGroupByRow );
			InitializeCombo( this.comboBoxSelectTypeRow, over.SelectTypeRow );
			InitializeCombo( this.comboBoxSelectTypeColumn, over.SelectTypeCol );
			InitializeCombo( this.comboBoxSelectTypeCell, over.SelectTypeCell );
			InitializeCombo( this.comboBoxShowGroupByBandLabels, layout.GroupByBox.ShowBandLabels );
			InitializeCombo( this.comboBoxCellClickAction, over.CellClickAction );
			InitializeCombo( this.comboBoxAllowGroupSwapping, over.AllowGroupSwapping );
			InitializeCombo( this.comboBoxAllowGroupMoving, over.AllowGroupMoving );

			this.comboBoxGroupByColumnsDescMask.Text = over.GroupByRowDescriptionMask;

			this.checkBoxEnableAlphaBlending.Checked = grid.AlphaBlendEnabled;
			this.checkBoxFlatMode.Checked			 = grid.FlatMode;
			this.checkBoxAddNewBox.Checked			 = !layout.AddNewBox.Hidden;

			this.InitializeDefaultBoolCheckBox( this.checkBoxRowSelectors,					over.RowSelectors );
			this.InitializeDefaultBoolCheckBox( this.checkBoxAllowUpdate,					over.AllowUpdate );
			this.InitializeDefaultBoolCheckBox( this.checkBoxAllowDelete,					over.AllowDelete );
			this.InitializeCombo( this.comboAddNew,				over.AllowAddNew );

			this.InitializeTipStyleCheckBox( this.checkBoxTipStyleRowConnector,			over.TipStyleRowConnector );
			this.InitializeTipStyleCheckBox( this.checkBoxTipStyleScroll,				over.TipStyleScroll );
			this.InitializeTipStyleCheckBox( this.checkBoxTipStyleCell,					over.TipStyleCell );
			this.InitializeDefaultBoolCheckBox( this.checkBoxGroupByColumnsHidden,		over.GroupByColumnsHidden );
			this.InitializeDefaultBoolCheckBox( this.checkBoxCellMultiline,		over.CellMultiLine );

			// The add-new controls are enabled or disabled here to match the AddNewBox.Hidden
			// value just loaded, because setting Checked may not raise its handler if the value is
			// unchanged.
			UpdateButtonEnabledState();
			UpdateAddNewEnabledState();
		}

		/// <summary>
		/// Fills the combo with every value of the current value's enum type, as boxed enum values,
		/// and selects the one equal to the current value. If two names share a value, both items
		/// match and the later one stays selected. ApplyChanges depends on these boxed items to
		/// cast SelectedItem back to the enum.
		/// </summary>
		private void InitializeCombo( ComboBox cbo, Enum defaultEnum )
		{
			if ( cbo ==  null )
				return;
			
			Type enumType = defaultEnum.GetType();

			// Clearing first keeps the list from growing if the wizard is initialized more than
			// once.
			cbo.Items.Clear();
			
			string[] names = Enum.GetNames( enumType );

			foreach ( string name in names )
			{
				object o	= Enum.Parse( enumType, name );
				int index	= cbo.Items.Add( o );

				if ( defaultEnum.Equals( o ) )
					cbo.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Puts a grid value into a NumericUpDown. A value outside Minimum to Maximum makes the
		/// setter throw, and the catch falls back to Minimum: with a range of 0 to 100, an input of
		/// 250 shows 0.
		/// </summary>
		private void InitializeUpDown( NumericUpDown upDown, int initialValue )
		{
			if ( upDown == null )
				throw new ArgumentNullException();

			try 
			{
				upDown.Value = initialValue;
			}
			catch (Exception)
			{
				upDown.Value = upDown.Minimum;
			}
		}

		/// <summary>
		/// Maps Show, Hide and Default to checked, unchecked and indeterminate. Any other TipStyle
		/// value leaves the check state as it was.
		/// </summary>
		private void InitializeTipStyleCheckBox( CheckBox checkBox, TipStyle initialValue )
		{
			if ( checkBox == null )
				throw new ArgumentNullException();

			switch ( initialValue )
			{
				case TipStyle.Show:
					checkBox.CheckState = CheckState.Checked;
					break;
				case TipStyle.Hide:
					checkBox.CheckState = CheckState.Unchecked;
					break;
				case TipStyle.Default:
					checkBox.CheckState = CheckState.Indeterminate;
					break;
			}
		}

		/// <summary>
		/// Inverse of InitializeTipStyleCheckBox: a null box or an unlisted state gives Default.
		/// </summary>
		private TipStyle CheckBoxToTipStyle( CheckBox checkBox )
		{
			if ( checkBox == null )
				return TipStyle.Default;

			switch ( checkBox.CheckState )
			{
				case CheckState.Checked:
					return TipStyle.Show;
				case CheckState.Unchecked:
					return TipStyle.Hide;
				case CheckState.Indeterminate:
					return TipStyle.Default;
			}

			return TipStyle.Default;
		}

		/// <summary>
		/// Maps True, False and Default to checked, unchecked and indeterminate, so the Default
		/// value can round-trip through a three-state box.
		/// </summary>
		private void InitializeDefaultBoolCheckBox( CheckBox checkBox, DefaultableBoolean initialValue )
		{
			if ( checkBox == null )
				throw new ArgumentNullException();

			switch ( initialValue )
			{
				case DefaultableBoolean.True:
					checkBox.CheckState = CheckState.Checked;
					break;
				case DefaultableBoolean.False:
					checkBox.CheckState = CheckState.Unchecked;
					break;
				case DefaultableBoolean.Default:
					checkBox.CheckState = CheckState.Indeterminate;
					break;
			}
		}

		/// <summary>
		/// Inverse of InitializeDefaultBoolCheckBox: a null box or an unlisted state gives Default.
		/// </summary>
		private DefaultableBoolean CheckBoxToDefaultableBoolean( CheckBox checkBox )
		{
			if ( checkBox == null )
				return DefaultableBoolean.Default;

			switch ( checkBox.CheckState )
			{
				case CheckState.Checked:
					return DefaultableBoolean.True;
				case CheckState.Unchecked:
					return DefaultableBoolean.False;
				case CheckState.Indeterminate:
					return DefaultableBoolean.Default;
			}

			return DefaultableBoolean.Default;
		}

		/// <summary>
		/// Writes every control back to the grid stored by InitializeControls. The layout clone and
		/// the saved grid-level values are taken before any assignment, so a throw partway through
		/// can undo the assignments already made.
		/// </summary>
		private void ApplyChanges()
		{
			UltraGrid		 grid		= this.grid;
			UltraGridLayout  layout		= grid.DisplayLayout;
			UltraGridOverride over		= layout.Override;
			
			// Caption, UpdateMode, AlphaBlendEnabled and FlatMode are set on the grid itself, not
			// on the layout, so the clone cannot restore them.
			UltraGridLayout  clonedLayout = layout.Clone();
			// The grid's own settings are kept for the same rollback.
			string			 caption		= grid.Text;
			UpdateMode		 updateMode		= grid.UpdateMode;
			bool			 alphaBlend		= grid.AlphaBlendEnabled, flatMode = grid.FlatMode;

			// Changes are batched between BeginUpdate and EndUpdate, and the finally block ends
			// the batch even if the rollback or the message box throws.
			grid.BeginUpdate();

			try
			{
				try
				{
					grid.Text									= this.textBoxCaption.Text;
					over.NullText								= this.textBoxNullText.Text;
					layout.AddNewBox.Prompt						= this.textBoxAddNewBoxPrompt.Text;
					layout.GroupByBox.Prompt					= this.textBoxGroupByBoxPrompt.Text;
					
					if ( radioButtonViewStyleSingle.Checked )
						layout.ViewStyle = ViewStyle.SingleBand;
					else
						layout.ViewStyle = ViewStyle.MultiBand;

					// If none of the three buttons is checked, ViewStyleBand keeps its current
					// value.
					if ( this.radioButtonVSBGroupBy.Checked )
						layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
					else
						if ( this.radioButtonVSBHorizontal.Checked )
						layout.ViewStyleBand = ViewStyleBand.Horizontal;
					else
						if ( this.radioButtonVSBVertical.Checked )
						layout.ViewStyleBand = ViewStyleBand.Vertical;

					layout.InterBandSpacing						= (int)this.upDownInterBandSpacing.Value;
					layout.MaxRowScrollRegions					= (int)this.upDownMaxRowScrollRegions.Value;
					layout.MaxColScrollRegions					= (int)this.upDownMaxColScrollRegions.Value;

					over.RowSpacingAfter						= (int)this.upDownRowSpacingAfter.Value;
					over.RowSpacingBefore						= (int)this.upDownRowSpacingBefore.Value;
					over.RowSizingAutoMaxLines					= (int)this.upDownRowSizingAutoMaxLines.Value;
					over.MaxSelectedCells						= (int)this.upDownMaxSelectedCells.Value;
					over.CellSpacing							= (int)this.upDownCellSpacing.Value;
					over.CellPadding							= (int)this.upDownCellPadding.Value;
					over.GroupByRowPadding						= (int)this.upDownGroupByRowPadding.Value;
					over.MaxSelectedRows						= (int)this.upDownMaxSelectedRows.Value;
					over.DefaultRowHeight						= (int)this.upDownDefaultRowHeight.Value;
					over.DefaultColWidth						= (int)this.upDownDefaultColWidth.Value;

					// Each cast unboxes the combo's selected item. With nothing selected,
					// SelectedItem is null, the unboxing throws, and control passes to the
					// rollback below.
					layout.TabNavigation						= (TabNavigation)this.comboBoxTabNavigation.SelectedItem;
					grid.UpdateMode								= (UpdateMode)this.comboBoxUpdateMode.SelectedItem;
					over.RowSizingArea							= (RowSizingArea)this.comboBoxRowSizingArea.SelectedItem;
					over.RowSizing								= (RowSizing)this.comboBoxRowSizing.SelectedItem;
					layout.AddNewBox.Style						= (AddNewBoxStyle)this.comboBoxAddNewBoxStyle.SelectedItem;
					over.HeaderClickAction						= (HeaderClickAction)this.comboBoxHeaderClickAction.SelectedItem;
					over.AllowColSwapping						= (AllowColSwapping)this.comboBoxAllowColSwapping.SelectedItem;
					over.AllowColSizing							= (AllowColSizing)this.comboBoxAllowColSizing.SelectedItem;
					over.AllowColMoving							= (AllowColMoving)this.comboBoxAllowColumnMoving.SelectedItem;
					over.SelectTypeGroupByRow					= (SelectType)this.comboBoxSelectTypeGroupByRow.SelectedItem;
					over.SelectTypeRow							= (SelectType)this.comboBoxSelectTypeRow.SelectedItem;
					over.SelectTypeCol							= (SelectType)this.comboBoxSelectTypeColumn.SelectedItem;
					over.SelectTypeCell							= (SelectType)this.comboBoxSelectTypeCell.SelectedItem;
					layout.GroupByBox.ShowBandLabels			= (ShowBandLabels)this.comboBoxShowGroupByBandLabels.SelectedItem;
					over.CellClickAction						= (CellClickAction)this.comboBoxCellClickAction.SelectedItem;
					over.AllowGroupSwapping						= (AllowGroupSwapping)this.comboBoxAllowGroupSwapping.SelectedItem;
					over.AllowGroupMoving						= (AllowGroupMoving)this.comboBoxAllowGroupMoving.SelectedItem;
					
					over.GroupByRowDescriptionMask				= this.comboBoxGroupByColumnsDescMask.Text;

					grid.AlphaBlendEnabled						= this.checkBoxEnableAlphaBlending.Checked;
					grid.FlatMode								= this.checkBoxFlatMode.Checked;
					layout.AddNewBox.Hidden						= !this.checkBoxAddNewBox.Checked;

					over.RowSelectors							= CheckBoxToDefaultableBoolean( this.checkBoxRowSelectors );
					over.AllowUpdate							= CheckBoxToDefaultableBoolean( this.checkBoxAllowUpdate );
					over.AllowDelete							= CheckBoxToDefaultableBoolean( this.checkBoxAllowDelete );
					over.AllowAddNew							= (AllowAddNew) this.comboAddNew.SelectedItem;

					over.TipStyleRowConnector					= CheckBoxToTipStyle( this.checkBoxTipStyleRowConnector );
					over.TipStyleScroll							= CheckBoxToTipStyle( this.checkBoxTipStyleScroll );
					over.TipStyleCell							= CheckBoxToTipStyle( this.checkBoxTipStyleCell );
					over.GroupByColumnsHidden					= CheckBoxToDefaultableBoolean( this.checkBoxGroupByColumnsHidden );
					over.CellMultiLine							= CheckBoxToDefaultableBoolean( this.checkBoxCellMultiline );
				}
				catch (Exception e)
				{
					// rollback on error
					if ( clonedLayout != null )
					{
						// Reset clears the layout before CopyFrom, so values that were changed by
						// the wizard but not set in the clone do not remain.
						layout.Reset();
						layout.CopyFrom( clonedLayout );
					}
					grid.Text				= caption;
					grid.UpdateMode			= updateMode;
					grid.AlphaBlendEnabled	= alphaBlend;
					grid.FlatMode			= flatMode;

					// Shows the failure with the wizard as owner; the grid has already been
					// restored.
					MessageBox.Show( this, e.Message );
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		/// <summary>
		/// With seven pages, index 0 disables Back, index 6 disables Next, and -1 (no page
		/// selected) disables both. Keeping the buttons disabled at the ends stops Back and Next
		/// from moving SelectedIndex out of range.
		/// </summary>
		private void UpdateButtonEnabledState()
		{
			int index = this.tabControl1.SelectedIndex;

			if ( index ==  -1 )
			{
				this.buttonBack.Enabled = false;
				this.buttonNext.Enabled = false;
				return;
			}

			this.buttonBack.Enabled = index != 0;
			this.buttonNext.Enabled = index != 6;
		}

		/// <summary>
		/// The prompt and style controls apply only when the add-new box is shown, so they follow
		/// that check box.
		/// </summary>
		private void UpdateAddNewEnabledState()
		{
			bool enabled = this.checkBoxAddNewBox.Checked;

			this.labelAddNewBoxPrompt.Enabled		= enabled;
			this.labelAddNewBoxStyle.Enabled		= enabled;
			this.comboBoxAddNewBoxStyle.Enabled		= enabled;
			this.textBoxAddNewBoxPrompt.Enabled		= enabled;
		}

		private void UltraGridInitializationWizard_Load(object sender, System.EventArgs e)
		{
			// Rebuilds the pages in a fixed order of seven. The index 6 test in
			// UpdateButtonEnabledState depends on this count.
			this.tabControl1.TabPages.Clear();
			this.tabControl1.TabPages.AddRange( new TabPage[]
				{
					this.tabPage1,
					this.tabPage2,
					this.tabPage3,
					this.tabPage4,
					this.tabPage5,
					this.tabPage6,
					this.tabPage7
				} );

			this.tabControl1.SelectedIndex = 0;
			this.UpdateButtonEnabledState();

			this.labelTitle.Text = this.tabControl1.SelectedTab == null ? string.Empty : this.tabControl1.SelectedTab.Text;

			//	Set control name and background picture
			try
			{
				System.IO.Stream image;
				
				// Looks up the image in the manifest resources under this type's namespace. A
				// missing resource returns null and is skipped.
				image = this.GetType().Module.Assembly.GetManifestResourceStream( this.GetType(), "UltraWinGridScreen.jpg" );

				if ( null != image )
					this.panelMain.BackgroundImage = Image.FromStream(image);
				
				image = this.GetType().Module.Assembly.GetManifestResourceStream( this.GetType(), "UltraWinGridText.png" );

				if ( null != image )
					this.pictureBoxControlName.Image = Image.FromStream(image);
			}
			catch
			{
			}
		}

		private void buttonFinish_Click(object sender, System.EventArgs e)
		{
			// Applying comes before closing. A failure is rolled back and shown inside
			// ApplyChanges, so Close still runs.
			this.ApplyChanges();
			this.Close();
		}


		/// <summary>
		/// Moves back one page. Setting SelectedIndex also raises SelectedIndexChanged, so
		/// TabChanged may run twice; it only sets text and button state.
		/// </summary>
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			--this.tabControl1.SelectedIndex;
			this.TabChanged();
		}

		/// <summary>
		/// Moves forward one page; the Next button is disabled on the last page, so the index stays
		/// in range.
		/// </summary>
		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			++this.tabControl1.SelectedIndex;
			this.TabChanged();
		}

		/// <summary>
		/// Closes without calling ApplyChanges, so the grid keeps its settings.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Catches page changes made by clicking the tabs directly, not only through Back and Next.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.TabChanged();
		}

		/// <summary>
		/// Keeps the add-new controls enabled only while the add-new box is checked.
		/// </summary>
		private void checkBoxAddNewBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UpdateAddNewEnabledState();
		}

		private void upDownMaxColScrollRegions_ValueChanged( object sender, System.EventArgs e )
		{
		
		}
	}
}
