/*
 * Implements a multi-page wizard that either copies selected property categories of a grid layout
 * from a source to a destination, or resets those categories on a source layout. The pages are a
 * start page, a categories page, a source page, a destination page and a final summary page, and
 * Back and Next step through them by tab index. After every navigation or input change,
 * UpdateEnabledStates recomputes which of Back, Next and Finish may be used. The final page shows
 * text built by UpdateSummaryTab from the same radio buttons, text boxes and combo boxes that
 * UpdateLayout later reads when Finish is pressed. Layouts come from the grid's display layout, a
 * file on disk, or a named member of the grid's layout collection.
 */
namespace Infragistics.Win.UltraWinGrid.Design {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Text;

	/// <summary>
    /// UltraGridLayoutWizard Class
    /// </summary>
    public partial class UltraGridLayoutWizard
    {
        private void radioButtonLoadSave_CheckedChanged(object sender, System.EventArgs e)
        {
            // Refreshes the step caption, because the step total depends on whether reset mode is
            // on.
            this.UpdateTabTitle();
            // change the notes
            this.textBoxNotes.Text = Shared.SR.GetString("LayoutWizardLoadSaveOptionDescription");
            this.labelPageSourceLayoutDesc.Text = Shared.SR.GetString("LayoutWizardSourceDescriptionLoadSave");
        }

        private void radioButtonReset_CheckedChanged(object sender, System.EventArgs e)
        {
            // Reset mode drops the destination page from the step count, so the caption has to be
            // recomputed here as well.
            this.UpdateTabTitle();
            this.textBoxNotes.Text = Shared.SR.GetString("LayoutWizardResetOptionDescription");
            this.labelPageSourceLayoutDesc.Text = Shared.SR.GetString("LayoutWizardSourceDescriptionReset");
        }

        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            // select the previous tab
            if (this.tabControl1.SelectedTab == this.tabPageFinal && this.radioButtonReset.Checked == true)
            {	
                this.tabControl1.SelectedTab = this.tabPageSource;
            }
            else
            {
                // Relies on the tab order set in the Load handler; Back never runs from the first
                // page because UpdateBackButtonEnabledState disables it there.
                this.tabControl1.SelectedTab = this.tabControl1.TabPages[this.tabControl1.SelectedIndex - 1];
            }
            // Re-evaluates the buttons for the newly shown page, since each page has its own rule
            // for enabling Next.
            this.UpdateEnabledStates();			
        }

        /// <summary>
        /// Next button was clicked
        /// </summary>
        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            // select the next tab			
            if (this.tabControl1.SelectedTab == this.tabPageSource && this.radioButtonReset.Checked == true)
            {	
                // In reset mode the destination page (index 3) is skipped, so Next goes from
                // Source (index 2) straight to Final (index 4).
                this.tabControl1.SelectedTab = this.tabPageFinal;
            }
            else
            {
                // Next is disabled on the Final page, so SelectedIndex + 1 stays within the tab
                // collection.
                this.tabControl1.SelectedTab = this.tabControl1.TabPages[this.tabControl1.SelectedIndex + 1];
            }
            this.UpdateEnabledStates();	
				
            // check for specific tabs
			
            if (this.tabControl1.SelectedTab == this.tabPageFinal)
            {
                // Rebuilds the summary each time Final is reached, so it reflects the choices made
                // on the earlier pages.
                this.UpdateSummaryTab();		
            }
            else if (this.tabControl1.SelectedTab == this.tabPageCategories)
            {
                if (this.radioButtonReset.Checked == true)
                {				
                    this.labelCategories.Text = Shared.SR.GetString("LayoutWizardCategoriesLabelReset");
                }
                else
                {
                    this.labelCategories.Text = Shared.SR.GetString("LayoutWizardCategoriesLabelLoadSave");
                }
            }
        }

        private void buttonFinish_Click(object sender, System.EventArgs e)
        {
            // The wizard stays open when UpdateLayout returns false, for example after a warning
            // or a cancelled overwrite, so the user can correct their choices.
            if (UpdateLayout())
                this.Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Closes only when the user answers Yes to the confirmation prompt; any other answer
            // leaves the wizard open.
            if (MessageBox.Show(this, 
                Shared.SR.GetString("LayoutWizardCancelMessage"), 
                this.Text, 
                MessageBoxButtons.YesNo, 
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.Close();
            }
        }

        private void buttonCheckAll_Click(object sender, System.EventArgs e)
        {
            this.UpdateCategoryCheckState(true);
        }

        private void buttonUncheckAll_Click(object sender, System.EventArgs e)
        {
            this.UpdateCategoryCheckState(false);
        }

        private void UpdateCategoryCheckState(bool newValue)
        {
            // Each SetItemChecked call raises ItemCheck, which runs checkListCategories_ItemCheck
            // once per item.
            for (int i = 0; i < this.checkListCategories.Items.Count; i++)
            {
                this.checkListCategories.SetItemChecked(i, newValue);
            }
            // Called again after the loop so that the final enabled state reflects the full list.
            this.UpdateCheckUncheckButtonState();
        }

        private void UpdateCheckUncheckButtonState()
        {
            // update enabled state for the check all / check none buttons
            int checkedCount = this.checkListCategories.CheckedItems.Count;
            // Example: 3 of 5 checked enables both buttons; 5 of 5 disables Check All; an empty
            // list disables both.
            int totalCount = this.checkListCategories.Items.Count;
            this.buttonCheckAll.Enabled = (checkedCount != totalCount) && (totalCount > 0);
            this.buttonUncheckAll.Enabled = (checkedCount != 0);
        }

        private bool HasCategorySelected()
        {
            // Next on the categories page needs either the all-categories box or at least one
            // checked item.
            return (this.checkBoxCategories.Checked == true || this.checkListCategories.CheckedItems.Count > 0);
        }

        private void UpdateNextButtonEnabledState()
        {
            // Pages are compared by reference; a page that matches no branch keeps its current
            // Next state.
            TabPage tabPage = this.tabControl1.SelectedTab;
            if (tabPage == this.tabPageCategories)
            {
                // enable / disable the next button
                this.buttonNext.Enabled = HasCategorySelected();
            }
            else if (tabPage == this.tabPageFinal)
            {
                // Final is the last page, so there is nothing to advance to.
                this.buttonNext.Enabled = false;
            }
            else if (tabPage == this.tabPageDestination)
            {
                // check which one is selected				
                if (this.radioButtonDestLayoutCollection.Checked)
                {
                    // A typed name is accepted even if no layout has that name yet, because
                    // UpdateLayout adds a new collection member for it.
                    this.buttonNext.Enabled = this.comboBoxDestCollection.Text.Trim().Length > 0;
                }
                else if (this.radioButtonDestFile.Checked)
                {
                    // Only non-blank text is checked; the file may or may not exist yet.
                    this.buttonNext.Enabled = this.textBoxDestFileName.Text.Trim().Length > 0;
                }
                else 
                {
                    // The remaining destination choice is the display layout, which needs no
                    // further input.
                    this.buttonNext.Enabled = true;
                }
            }
            else if (tabPage == this.tabPageSource)
            {
                // check which one is selected
                if (radioButtonSourceLayoutsCollection.Checked)
                {
                    // Unlike the destination combo, the source combo needs an actual selected
                    // item, because UpdateLayout casts SelectedItem to a layout.
                    this.buttonNext.Enabled = this.comboBoxSourceCollection.SelectedIndex >= 0;
                }
                else if (this.radioButtonSourceFile.Checked)
                {
                    // Loads the file to check it, so Next stays disabled for a missing file or one
                    // that cannot be loaded as a layout.
                    this.buttonNext.Enabled = this.IsValidLayoutFile(this.textBoxSrcFileName.Text);
                }
                else if (this.radioButtonSourceDisplayLayout.Checked)
                {
                    // If no source radio button is checked, Next keeps whatever state it had
                    // before.
                    this.buttonNext.Enabled = true;
                }
            }
            else if (tabPage == this.tabPageStart)
            {
                this.buttonNext.Enabled = true;
            }
        }

        private void UpdateBackButtonEnabledState()
        {
            if (this.tabControl1.SelectedTab == this.tabPageStart)
            {
                this.buttonBack.Enabled = false;
            }
            else
            {
                this.buttonBack.Enabled = true;
            }
        }

        private void radioButtonSourceChanged(object sender, System.EventArgs e)
        {
            // When the source is the display layout, the display layout can't also be chosen as
            // the destination.
            this.radioButtonDestDisplayLayout.Enabled = !radioButtonSourceDisplayLayout.Checked;
            this.UpdateEnabledStates();
        }

        private void radioButtonDestChanged(object sender, System.EventArgs e)
        {
            this.UpdateEnabledStates();
        }

        private void UpdateEnabledStates()
        {
            this.UpdateBackButtonEnabledState();
            this.UpdateNextButtonEnabledState();
            // Finish is offered only on the summary page, so UpdateLayout runs only after the
            // summary has been shown.
            this.buttonFinish.Enabled = (this.tabControl1.SelectedTab == this.tabPageFinal);
        }

        private bool IsValidLayoutFile(string filename)
        {
            // Blank or whitespace-only names and paths that do not exist are rejected before any
            // stream is opened.
            if (filename == null || filename.Trim() == String.Empty) return false;
            if (File.Exists(filename) == false) return false;
            UltraGridLayout layout = new UltraGridLayout();
            System.IO.FileStream fs = null;
            try
            {
                // Opens the file read-only and lets other readers share it, because this check
                // only reads.
                fs = new System.IO.FileStream(filename,
                    System.IO.FileMode.Open, System.IO.FileAccess.Read,
                    System.IO.FileShare.Read);

                // Any exception from Load, for example a file that is not a layout, makes the
                // method return false.
                layout.Load(fs);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The stream is closed on both the success path and the failure path.
                if (null != fs) fs.Close();
            }
            layout.Dispose();
            return true;
        }
        /// <summary>
        /// Builds the final page text: in reset mode, the source and the categories being reset;
        /// otherwise the source, the destination, the categories copied, and how an existing
        /// destination is treated.
        /// </summary>
        private void UpdateSummaryTab()
        {
            // Example trace: reset mode with every category selected leaves no remaining
            // categories, so isResettingAllCategories is true and a single "reset all" line is
            // added.
            System.Text.StringBuilder summary = new System.Text.StringBuilder(100);
            if (this.radioButtonReset.Checked == true)
            {				
                // check if all categories are going to be reset				
                bool isResettingAllCategories = 
                    (this.GetRemainingPropertyCategories(this.GetPropertyCategories()) & PropertyCategories.All) == 0;

                // append the mode of operation, and from where the layout is coming from
                if (this.radioButtonSourceDisplayLayout.Checked)
                {
                    if (isResettingAllCategories)
                    {
                        // Display-layout source with every category being reset.
                        summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabResetAllDisplayLayout"));
                    }
                    else
                    {
                        summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabResetPartialDisplayLayout"));
                    }
                }
                else if (this.radioButtonSourceFile.Checked)
                {
                    if (isResettingAllCategories)
                    {
                        // File source; the file name is passed as a format argument to the
                        // resource text.
                        summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabResetAllLayoutFile",
                            this.textBoxSrcFileName.Text));
                    }
                    else
                    {
                        summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabResetPartialLayoutFile",
                            this.textBoxSrcFileName.Text));
                    }
                }
                else
                {
                    if (isResettingAllCategories)
                    {
                        // The remaining case is a layout-collection source, identified by the
                        // combo box text.
                        summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabResetAllLayoutsMember",
                            this.comboBoxSourceCollection.Text));
                    }
                    else
                    {
                        summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabResetPartialLayoutsMember",
                            this.comboBoxSourceCollection.Text));
                    }
                }				
				
                // add reset properties
                // if not all categories
                if (!isResettingAllCategories)
                {
                    // Lists only the categories that will be reset, so the list is shown only when
                    // not everything is being reset.
                    PropertyCategories props = this.GetPropertyCategories();

                    string[] names = Enum.GetNames(typeof(PropertyCategories));
                    foreach (string name in names)
                    {
                        PropertyCategories cat = (PropertyCategories)
                            Enum.Parse(typeof(PropertyCategories),name);
                        // A name is listed when every bit of its value is in the selection, so
                        // with everything selected the All name itself is also listed.
                        if ((cat & props) == cat)
                        {
                            summary.Append("\r\n");
                            summary.Append(name);
                        }
                    }
                }
            }
            else
            {
                // description of the copying (from to)
                string copyFromToFormat = Shared.SR.GetString("LayoutWizardSummaryTabCopyFromTo");
				
                string from;						
                if (this.radioButtonSourceDisplayLayout.Checked)
                {
                    from = Shared.SR.GetString("LayoutWizardSummaryTabCopyDisplayLayout");
                }
                else if (this.radioButtonSourceFile.Checked)
                {
                    // The file and collection sources pass the file name or the member name into
                    // the resource text as format arguments.
                    from = Shared.SR.GetString("LayoutWizardSummaryTabCopyLayoutFile", textBoxSrcFileName.Text);
                }
                else
                {
                    from = Shared.SR.GetString("LayoutWizardSummaryTabCopyLayoutMember", comboBoxSourceCollection.Text);
                }

                string to;
                if (this.radioButtonDestDisplayLayout.Checked)
                {
                    to = Shared.SR.GetString("LayoutWizardSummaryTabCopyDisplayLayout");
                }
                else if (this.radioButtonDestFile.Checked)
                {
                    to = Shared.SR.GetString("LayoutWizardSummaryTabCopyLayoutFile", this.textBoxDestFileName.Text);
                }
                else
                {
                    to = Shared.SR.GetString("LayoutWizardSummaryTabCopyLayoutMember", this.comboBoxDestCollection.Text);
                }

                // The resource text is used as a composite format taking the source as the first
                // argument and the destination as the second.
                summary.Append(String.Format(copyFromToFormat, from, to));
                summary.Append("\r\n\r\n");

                // copy categories
                summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabCopyCategories"));
                PropertyCategories props = this.GetPropertyCategories();

                // The copied categories are always listed in copy mode, because even a full copy
                // benefits from naming them.
                string[] names = Enum.GetNames(typeof(PropertyCategories));
                foreach (string name in names)
                {
                    PropertyCategories cat = (PropertyCategories)Enum.Parse(typeof(PropertyCategories), name);
                    if ((cat & props) == cat)
                    {
                        summary.Append("\r\n");
                        summary.Append(name);
                    }
                }

                summary.Append("\r\n");
				
                // check if the destination layout does exist or not
                bool destinationLayoutExists = false;
				
                // The display layout always exists; a file counts as existing only if it loads as
                // a layout; a collection member counts only if its name matches.
                if (this.radioButtonDestDisplayLayout.Checked)
                {
                    destinationLayoutExists = true;
                }	
                else if (this.radioButtonDestFile.Checked)
                {				
                    // Loads the destination file to decide this, so a file that exists but isn't a
                    // layout goes to the File.Exists branch below.
                    destinationLayoutExists = IsValidLayoutFile(this.textBoxDestFileName.Text);						
                }
                else 
                {
                    destinationLayoutExists = (GetExistingLayoutInCollection(this.comboBoxDestCollection.Text) != null);
                }

                if (destinationLayoutExists)
                {
                    summary.Append("\r\n");
                    // Describes whether an existing destination keeps its other properties (merge)
                    // or is reset first.
                    if (this.radioButtonDestinationMerge.Checked)
                    {
                        summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabMergeProperties"));
                    }
                    else
                    {
                        summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabResetProperties"));
                    }
                }
                else if (radioButtonDestFile.Checked && File.Exists(textBoxDestFileName.Text)) 
                {
                    // The destination file exists but can't be loaded as a layout.
                    summary.Append(Shared.SR.GetString("LayoutWizardSummaryTabDestinationFileExists"));
                }
            }
			
            this.textBoxSummary.Text = summary.ToString();
            // Places the caret at the start with nothing selected, so the summary is shown from
            // its top.
            this.textBoxSummary.SelectionStart = 0;
            this.textBoxSummary.SelectionLength = 0;
        }
		
        private void radioButtonSourceDisplayLayout_EnabledChanged(object sender, System.EventArgs e)
        {
            // Mirrors Enabled into Checked: disabling this option also unchecks it, and enabling
            // it checks it again.
            this.radioButtonSourceDisplayLayout.Checked = this.radioButtonSourceDisplayLayout.Enabled;
        }

        private void UltraGridLayoutWizard_Load(object sender, System.EventArgs e)
        {
            // Setup the tab controls
            this.tabControl1.TabPages.Clear();
            // The order of these pages sets the indices that Back, Next and UpdateTabTitle depend
            // on: Start 0, Categories 1, Source 2, Destination 3, Final 4.
            this.tabControl1.TabPages.AddRange(new System.Windows.Forms.TabPage[] {
                                                                                       this.tabPageStart,
                                                                                       this.tabPageCategories,
                                                                                       this.tabPageSource,
                                                                                       this.tabPageDestination,
                                                                                       this.tabPageFinal});			
            // Starts on the first page and sets the buttons for it, so Back is disabled from the
            // start.
            this.tabControl1.SelectedIndex = 0;
            this.UpdateEnabledStates();
            // Shows the start page's own text until a step caption replaces it.
            this.labelTitle.Text = this.tabControl1.SelectedTab == null ? String.Empty : this.tabControl1.SelectedTab.Text;
			
            // Setup the photos
            try 
            {
                // The images are loaded from resources embedded next to this type; a missing
                // resource returns null and simply leaves the image unset.
                System.IO.Stream manifestResourceStreamBackground = this.GetType().Module.Assembly.GetManifestResourceStream(
                    this.GetType(),
                    "UltraWinGridScreen.jpg");
                if (manifestResourceStreamBackground != null) 
                    this.panelMain.BackgroundImage = System.Drawing.Image.FromStream(manifestResourceStreamBackground);
				
                // Any exception while loading the images is swallowed, so the wizard still opens
                // without them.
                System.IO.Stream manifestResourceStreamText = 
                    this.GetType().Module.Assembly.GetManifestResourceStream(this.GetType(),
                    "UltraWinGridText.png");
                if (manifestResourceStreamText != null) 
                    this.pictureBoxControlName.Image = System.Drawing.Image.FromStream(manifestResourceStreamText);
            }
            catch
            {
            	
            }
        }

        private bool IsSavingAllCategories()
        {
            // True when the all-categories box is checked or every listed item is checked; an
            // empty list also counts, because 0 equals 0.
            return this.checkBoxCategories.Checked || this.checkListCategories.Items.Count == this.checkListCategories.CheckedItems.Count;
        }
		
        private void comboBoxDestCollection_TextChanged(object sender, System.EventArgs e)
        {
            // Typing a name selects the collection destination without a separate radio click.
            this.radioButtonDestLayoutCollection.Checked = true;
            this.UpdateEnabledStates();
        }

        private void comboBoxSourceCollection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Picking a source member likewise selects the collection source.
            this.radioButtonSourceLayoutsCollection.Checked = true;
            this.UpdateEnabledStates();
        }

        private void buttonSourceFile_Click(object sender, System.EventArgs e)
        {
            this.openFileDialog1.FileName = this.textBoxSrcFileName.Text;
            // The dialog starts at the current text; the chosen path is copied back in
            // FileDialogOk.
            this.openFileDialog1.ShowDialog(this.FindForm());
        }

        private void buttonDestFile_Click(object sender, System.EventArgs e)
        {
            this.saveFileDialog1.FileName = this.textBoxDestFileName.Text;
            // Starts the save dialog from the destination text for the same reason.
            this.saveFileDialog1.ShowDialog(this.FindForm());
        }

        /// <summary>
        /// Shared OK handler for both file dialogs; the sender decides which radio button and text
        /// box are updated.
        /// </summary>
        private void FileDialogOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender == this.saveFileDialog1)
            {
                this.radioButtonDestFile.Checked = true;
                this.textBoxDestFileName.Text = this.saveFileDialog1.FileName;
            }
            else if (sender == this.openFileDialog1)
            {
                this.radioButtonSourceFile.Checked = true;
                this.textBoxSrcFileName.Text = this.openFileDialog1.FileName;
            }
            // The new path can change whether Next is allowed, for example through
            // IsValidLayoutFile for the source.
            this.UpdateEnabledStates();
        }
		
        /// <summary>
        /// Folds the category page into one flags value: All when everything is chosen, otherwise
        /// the OR of the checked items, and 0 when nothing is checked.
        /// </summary>
        private PropertyCategories GetPropertyCategories()
        {
            if (IsSavingAllCategories()) 
            {
                return PropertyCategories.All;
            }
            else
            {
                PropertyCategories cats = 0;
                foreach (object obj in this.checkListCategories.CheckedItems) 
                {
                    // The list holds enum values (added in InitializeCategoryCheckList), so each
                    // checked item can be cast and combined directly.
                    cats |= (PropertyCategories)obj;
                }
                return cats;
            }
        }

        /// <summary>
        /// Clears the layout unless the merge option is selected; a null layout throws
        /// ArgumentNullException.
        /// </summary>
        private void ResetLayout(UltraGridLayout layout)
        {
            // validate parameters
            if (layout == null)
            {
                throw new ArgumentNullException();
            }

            // reset the layout if Merge options is not selected
            if (this.radioButtonDestinationMerge.Checked == false)
            {
                layout.Reset();
            }
        }
		
        /// <summary>
        /// Finds a collection member whose ToString text equals the name exactly (ordinal,
        /// case-sensitive); the first match wins and null means no match.
        /// </summary>
        private UltraGridLayout GetExistingLayoutInCollection(string layoutName)
        {
            LayoutEnumerator layouts = this.gridBase.Layouts.GetEnumerator();
            while (layouts.MoveNext())
            {
                UltraGridLayout layout = (UltraGridLayout) 
                    layouts.Current;
                if (layout.ToString().Equals(layoutName))
                {
                    return layout;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the OR of every category name whose value shares no bit with currentProps.
        /// Example: if A were bit 1 and B bit 2, passing A alone would return B. A zero-valued
        /// member would add nothing.
        /// </summary>
        private PropertyCategories GetRemainingPropertyCategories(
            PropertyCategories currentProps)
        {
            PropertyCategories remaining = 0;
            Type type = typeof(PropertyCategories);
            string[] categoryNames = Enum.GetNames(type);
            foreach (string categoryName in categoryNames)
            {
                PropertyCategories category =
                    (PropertyCategories)Enum.Parse(type, categoryName);
                if ((category & currentProps) == 0)
                {
                    remaining |= category;
                }
            }
            return remaining;
        }

        /// <summary>
        /// Carries out the wizard on Finish. Reset mode restores the selected categories on the
        /// source and returns early; copy mode copies the selected categories into the destination.
        /// It returns false only after a warning or a cancelled overwrite; exceptions from opening
        /// or loading files are not caught here, and the finally block only closes streams.
        /// </summary>
        private bool UpdateLayout()
        {
            // first get a layout object that represents the source			
            UltraGridLayout srcLayout = null;
            // Stays null for a new or invalid destination file, and that decides below whether the
            // whole layout is saved or only the selected categories.
            UltraGridLayout destLayout = null;
			
            // buffer for streams
            System.IO.FileStream srcFile = null;
            // Both streams are tracked here so the finally block can close whichever is still
            // open, including after an early return.
            System.IO.FileStream destFile = null;

            // cache the existing property
            PropertyCategories props = GetPropertyCategories();			
			
            // reset or load and save
            bool resetSrc = this.radioButtonReset.Checked;
			
            // get whether the destination should be reset
            bool resetDestination = this.radioButtonDestinationReset.Checked;

            // All early returns leave through the finally block, so a stream left open by the
            // reset branch is still closed.
            try
            {
                //
                // Get source layout
                //
                if (this.radioButtonSourceDisplayLayout.Checked == true)
                {
                    // The grid's live display layout is edited in place; no copy is made.
                    srcLayout = this.gridBase.DisplayLayout;
                    // reset if requested
                    if (resetSrc)
                    {
                        // Reset pattern: keep a clone, reset everything, then copy back only the
                        // categories that were not selected. Example: with one category selected,
                        // every other category returns to its earlier value.
                        UltraGridLayout clonedLayout = 
                            srcLayout.Clone();
                        srcLayout.Reset();
                        srcLayout.CopyFrom(clonedLayout, GetRemainingPropertyCategories(props));						
                        clonedLayout.Dispose();
                        return true;
                    }
                }
                else if (this.radioButtonSourceFile.Checked == true)
                {
                    // Stays empty unless a problem is found; a non-empty value triggers the
                    // warning below.
                    string messageBoxString = String.Empty;
					
                    // check if the file exist
                    if (File.Exists(this.textBoxSrcFileName.Text) == false)
                    {
                        messageBoxString = 
                            Shared.SR.GetString("LayoutWizardSourceFileDoesNotExist");
                    }
                    else
                    {						
                        // open the file and check if it's a valid layout file
                        if (this.radioButtonReset.Checked)
                        {
                            // Reset mode rewrites the same file, so it is opened read-write with
                            // no sharing; plain loading opens it read-only and shared.
                            srcFile = File.Open(this.textBoxSrcFileName.Text, FileMode.Open, 
                                FileAccess.ReadWrite, FileShare.None);                            
                        }
                        else
                        {
                            srcFile = File.Open(this.textBoxSrcFileName.Text, FileMode.Open, 
                                FileAccess.Read, FileShare.Read);
                        }

                        // LoadLayoutFile returns null instead of throwing when the content isn't a
                        // layout.
                        srcLayout = this.LoadLayoutFile(srcFile);

                        if (srcLayout == null)
                        {
                            messageBoxString = 
                                Shared.SR.GetString("LayoutWizardSourceFileNotValidLayoutFile");
                        }
                        else 
                        {
                            // reset if requested (as a categories)
                            if (resetSrc)
                            {
                                UltraGridLayout clonedLayout = 
                                    srcLayout.Clone();
                                srcLayout.Reset();
                                srcLayout.CopyFrom(clonedLayout, GetRemainingPropertyCategories(props));
                                clonedLayout.Dispose();
                                // Truncates the file before saving so no old bytes remain after
                                // the new, possibly shorter, content.
                                srcFile.SetLength(0);
                                srcLayout.Save(srcFile);
                                return true;
                            }
                        }
							
                        // The loaded layout lives in memory, so the source file can be closed
                        // before the copy step.
                        srcFile.Close();
                        srcFile = null;
                    }
					
                    // only show message box, if it's not empty
                    if (messageBoxString != String.Empty)
                    {
                        MessageBox.Show(this.FindForm(), 
                            messageBoxString, 
                            "UltraWinGrid Layout", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning);
                        // No destination is touched once the source has failed.
                        return false;
                    }
                }
                else
                {
                    // get a layout object for the selected layout
                    srcLayout = (UltraGridLayout)this.comboBoxSourceCollection.SelectedItem;
                    if (resetSrc)
                    {
                        // A collection source is reset in place, the same way as the display
                        // layout.
                        UltraGridLayout clonedLayout = srcLayout.Clone();
                        srcLayout.Reset();
                        srcLayout.CopyFrom(clonedLayout, GetRemainingPropertyCategories(props));                        
                        clonedLayout.Dispose();						
                        return true;
                    }
                }

                //
                // Copy source layout to destination layout
                //
                if (this.radioButtonDestDisplayLayout.Checked)
                {
                    destLayout = this.gridBase.DisplayLayout;
                    // The reset destination option clears the destination before the copy; merge
                    // keeps its other categories.
                    if (resetDestination)
                    {
                        destLayout.Reset();
                    }
                    destLayout.CopyFrom(srcLayout, props);
                }
                else if (this.radioButtonDestFile.Checked)
                {
                    if (File.Exists(this.textBoxDestFileName.Text))
                    {
                        // open the stream, and check if it is a valid destination layout file
                        destFile = File.Open(this.textBoxDestFileName.Text, FileMode.Open, 
                            FileAccess.ReadWrite, FileShare.None);
                        // The destination file stays open and locked while it is loaded and then
                        // rewritten.
                        destLayout = this.LoadLayoutFile(destFile);
						
                        // check if it's not a layout file
                        if (destLayout == null)
                        {
                            // The user can cancel, or press OK to replace the file's content with
                            // a new layout.
                            DialogResult result = MessageBox.Show(this.FindForm(), 
                                Shared.SR.GetString("LayoutWizardDestinationFileNotLayoutFileMessage"),
                                Shared.SR.GetString("LayoutWizardDestinationFileNotLayoutFileTitle"),
                                MessageBoxButtons.OKCancel, 
                                MessageBoxIcon.Error);
							
                            if (result == DialogResult.Cancel)
                            {
                                return false;
                            }

                            // set the length to zero
                            destFile.SetLength(0);
                        }

                        // check if the existing layout should be reset or not
                        if (resetDestination && destLayout != null)
                        {
                            // Only a file that loaded as a layout can be reset before the copy.
                            destLayout.Reset();
                        }
                        // Truncate and rewind so the save that follows starts at offset 0 and
                        // replaces the old content.
                        destFile.SetLength(0);
                        destFile.Position = 0;
                    }
                    else
                    {					
                        // create a new destination file
                        destFile = File.Open(this.textBoxDestFileName.Text, FileMode.CreateNew, 
                            FileAccess.Write, FileShare.None);
                    }

                    // copy into the existing layout, so that a merge keeps its other categories
                    if (destLayout != null)
                    {
                        destLayout.CopyFrom(srcLayout, props);
                        destLayout.Save(destFile);
                    }
                    else
                    {
                        // With no existing layout, the source is saved restricted to the selected
                        // categories.
                        srcLayout.Save(destFile, props);
                    }
                    destFile.Close();
                    destFile = null;
                }
                else
                {
                    // An item picked from the list is used directly; otherwise the typed text is
                    // looked up by name.
                    if (this.comboBoxDestCollection.SelectedIndex != -1)  
                    {						
                        // take the destination layout from the combobox
                        destLayout = (UltraGridLayout)this.comboBoxDestCollection.SelectedItem;						
                    }
                    else 
                    {
                        // check if the text in the combobox exist as a layout
                        destLayout = this.GetExistingLayoutInCollection(this.comboBoxDestCollection.Text);
                    }

                    if (destLayout != null) 
                    {
                        if (resetDestination)
                        {
                            destLayout.Reset();
                        }
                    } 
                    else 
                    {
                        // create a new destination layout object
                        destLayout = this.gridBase.Layouts.Add(this.comboBoxDestCollection.Text);
                    }
					
                    destLayout.CopyFrom(srcLayout, props);
                }
            }
            finally
            {
                // close the streams if they are still open
                if (srcFile != null) srcFile.Close();
                if (destFile != null) destFile.Close();
            }

            return true;
        }
		
        private void PopulateDestLayoutCollectionCombo()
        {
            // Both combo boxes are filled from the same collection, so each lists the same layouts
            // in the same order.
            this.PopulateLayoutCollectionCombo(this.comboBoxDestCollection);
        }

        private void PopulateSrcLayoutCollectionCombo()
        {
            this.PopulateLayoutCollectionCombo(this.comboBoxSourceCollection);
        }

        private void PopulateLayoutCollectionCombo(System.Windows.Forms.ComboBox cbo)
        {
            // validate
            if (cbo == null)
            {
                // A null combo box throws; a missing grid leaves the combo box unchanged.
                throw new ArgumentNullException();
            }
            if (this.gridBase == null)
            {
                return;
            }
			
            // clear all the items first
            cbo.Items.Clear();

            // enumerate all the layouts, and add it to the collection
            LayoutEnumerator layouts = this.gridBase.Layouts.GetEnumerator();
            while (layouts.MoveNext())
            {
                UltraGridLayout layout = (UltraGridLayout)layouts.Current;
                // The layout objects themselves are added, so SelectedItem can be cast back to
                // UltraGridLayout in UpdateLayout.
                cbo.Items.Add(layout);
            }
        }

        private void InitializeFileOpenDialog()
        {
        }

        private void InitializeFileSaveDialog()
        {
        }

        private void InitializeCategoryCheckList()
        {
            // Fills the list with every category except All, because the separate all-categories
            // box stands for All.
            CheckedListBox checkList = this.checkListCategories;

            // remove all the items
            checkList.Items.Clear();

            Type type = typeof(PropertyCategories);
            string[] categoryNames = Enum.GetNames(type);
            foreach (string categoryName in categoryNames)
            {
                // Boxed enum values are added, which lets GetPropertyCategories cast the checked
                // items back.
                object value = Enum.Parse(type, categoryName);
                if (!value.Equals(PropertyCategories.All))
                {
                    checkList.Items.Add(value);
                }
            }		
        }
		
        private void InitializeControls()
        {
            // The category list is filled before the button states are computed, so the counts are
            // correct; the radio defaults are set last.
            this.PopulateDestLayoutCollectionCombo();
            this.PopulateSrcLayoutCollectionCombo();
            this.InitializeFileOpenDialog();
            this.InitializeFileSaveDialog();			
            this.InitializeCategoryCheckList();			
            this.UpdateCheckUncheckButtonState();
            // Starting defaults: copy mode, the file destination and the display-layout source.
            this.radioButtonLoadSave.Checked = true;
            this.radioButtonDestFile.Checked = true;
            this.radioButtonSourceDisplayLayout.Checked = true;			
        }

        private void checkBoxCategories_CheckedChanged(object sender, System.EventArgs e)
        {
            // While the all-categories box is checked the list is disabled; its checks are kept
            // but ignored, because IsSavingAllCategories returns true first.
            this.checkListCategories.Enabled = !this.checkBoxCategories.Checked;			
            if (this.checkBoxCategories.Checked == true)
            {
                // Removes the item highlight, not the checks.
                this.checkListCategories.SelectedIndex = -1;
            }			
            this.UpdateEnabledStates();
        }

        private void checkListCategories_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // don't do any updates if the checklist is changing externally
            if (this.checkListChanging) return;
			
            try 
            {
                this.checkListChanging = true;
				
                // Applies the new state now, so CheckedItems already includes it when the button
                // states are recomputed.
                this.checkListCategories.SetItemCheckState(e.Index, e.NewValue);				
                this.UpdateEnabledStates();
                this.UpdateCheckUncheckButtonState();					
            }
            finally
            {
                // Cleared in finally so a failed update can't leave item checks ignored for good.
                this.checkListChanging = false;
            }
        }

        private void SelectTabChanged(object sender, System.EventArgs e)
        {
            // Handles a change of the selected tab by refreshing the caption.
            this.UpdateTabTitle();
        }
		
        private void UpdateTabTitle()
        {
            if (this.tabControl1.SelectedTab != null)
            {
                // Step {0} of {1}
                int numberSteps = this.radioButtonReset.Checked ? 4 : 5; // the destination page is skipped in reset mode
                int currentStep = this.tabControl1.SelectedIndex + 1;
                if (this.radioButtonReset.Checked == true && 
                    this.tabControl1.SelectedTab == this.tabPageFinal)
                {
                    currentStep -= 1;
                }
                this.labelTitle.Text = string.Format(Shared.SR.GetString("LayoutWizardStepCaption"), currentStep, numberSteps);
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the stream can't be loaded as a layout; the caller
        /// owns the stream and must close it.
        /// </summary>
        private UltraGridLayout LoadLayoutFile(System.IO.FileStream fs)
        {
            // open the file and check if its a valid UltraGridLayout file
            UltraGridLayout layout = new UltraGridLayout();
            try
            {
                layout.Load(fs);
            }
            catch (Exception)
            {
                return null;
            }
            return layout;
        }

    }
}
