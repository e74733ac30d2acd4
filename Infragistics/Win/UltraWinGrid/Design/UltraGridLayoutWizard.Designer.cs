// The designer half of UltraGridLayoutWizard (its logic is in UltraGridLayoutWizard.cs): the controls
// of the five pages of the layout wizard, its title, picture and navigation buttons, and the state its handlers keep.
namespace Infragistics.Win.UltraWinGrid.Design
{
    public partial class UltraGridLayoutWizard
    {
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.PictureBox pictureBoxControlName;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TabPage tabPageStart;
        private System.Windows.Forms.TabPage tabPageCategories;
        private System.Windows.Forms.TabPage tabPageSource;
        private System.Windows.Forms.TabPage tabPageDestination;
        private System.Windows.Forms.TabPage tabPageFinal;
        private System.Windows.Forms.RadioButton radioButtonLoadSave;
        private System.Windows.Forms.RadioButton radioButtonReset;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label labelCategories;
        private System.Windows.Forms.CheckBox checkBoxCategories;
        private System.Windows.Forms.CheckedListBox checkListCategories;
        private System.Windows.Forms.Button buttonCheckAll;
        private System.Windows.Forms.Button buttonUncheckAll;
        private System.Windows.Forms.Label labelPageSourceLayoutDesc;
        private System.Windows.Forms.RadioButton radioButtonSourceDisplayLayout;
        private System.Windows.Forms.RadioButton radioButtonSourceFile;
        private System.Windows.Forms.TextBox textBoxSrcFileName;
        private System.Windows.Forms.Button buttonSourceFile;
        private System.Windows.Forms.RadioButton radioButtonSourceLayoutsCollection;
        private System.Windows.Forms.ComboBox comboBoxSourceCollection;
        private System.Windows.Forms.RadioButton radioButtonDestDisplayLayout;
        private System.Windows.Forms.RadioButton radioButtonDestFile;
        private System.Windows.Forms.TextBox textBoxDestFileName;
        private System.Windows.Forms.Button buttonDestFile;
        private System.Windows.Forms.RadioButton radioButtonDestLayoutCollection;
        private System.Windows.Forms.ComboBox comboBoxDestCollection;
        private System.Windows.Forms.GroupBox groupBoxDestinationExists;
        private System.Windows.Forms.RadioButton radioButtonDestinationMerge;
        private System.Windows.Forms.RadioButton radioButtonDestinationReset;
        private System.Windows.Forms.TextBox textBoxSummary;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        /// <summary>
        /// True while checkListCategories_ItemCheck changes the check list itself.
        /// </summary>
        private bool checkListChanging = false;

        /// <summary>
        /// The grid whose layouts the wizard works on (GridWizard.cs keeps it in grid).
        /// </summary>
        private UltraGridBase gridBase
        {
            get { return this.grid; }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.pictureBoxControlName = new System.Windows.Forms.PictureBox();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabPageStart = new System.Windows.Forms.TabPage();
            this.tabPageCategories = new System.Windows.Forms.TabPage();
            this.tabPageSource = new System.Windows.Forms.TabPage();
            this.tabPageDestination = new System.Windows.Forms.TabPage();
            this.tabPageFinal = new System.Windows.Forms.TabPage();
            this.radioButtonLoadSave = new System.Windows.Forms.RadioButton();
            this.radioButtonReset = new System.Windows.Forms.RadioButton();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelCategories = new System.Windows.Forms.Label();
            this.checkBoxCategories = new System.Windows.Forms.CheckBox();
            this.checkListCategories = new System.Windows.Forms.CheckedListBox();
            this.buttonCheckAll = new System.Windows.Forms.Button();
            this.buttonUncheckAll = new System.Windows.Forms.Button();
            this.labelPageSourceLayoutDesc = new System.Windows.Forms.Label();
            this.radioButtonSourceDisplayLayout = new System.Windows.Forms.RadioButton();
            this.radioButtonSourceFile = new System.Windows.Forms.RadioButton();
            this.textBoxSrcFileName = new System.Windows.Forms.TextBox();
            this.buttonSourceFile = new System.Windows.Forms.Button();
            this.radioButtonSourceLayoutsCollection = new System.Windows.Forms.RadioButton();
            this.comboBoxSourceCollection = new System.Windows.Forms.ComboBox();
            this.radioButtonDestDisplayLayout = new System.Windows.Forms.RadioButton();
            this.radioButtonDestFile = new System.Windows.Forms.RadioButton();
            this.textBoxDestFileName = new System.Windows.Forms.TextBox();
            this.buttonDestFile = new System.Windows.Forms.Button();
            this.radioButtonDestLayoutCollection = new System.Windows.Forms.RadioButton();
            this.comboBoxDestCollection = new System.Windows.Forms.ComboBox();
            this.groupBoxDestinationExists = new System.Windows.Forms.GroupBox();
            this.radioButtonDestinationMerge = new System.Windows.Forms.RadioButton();
            this.radioButtonDestinationReset = new System.Windows.Forms.RadioButton();
            this.textBoxSummary = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Location = new System.Drawing.Point(148, 44);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(484, 372);
            this.tabControl1.Controls.Add(this.tabPageStart);
            this.tabControl1.Controls.Add(this.tabPageCategories);
            this.tabControl1.Controls.Add(this.tabPageSource);
            this.tabControl1.Controls.Add(this.tabPageDestination);
            this.tabControl1.Controls.Add(this.tabPageFinal);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.SelectTabChanged);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font(this.Font.FontFamily, 11F, System.Drawing.FontStyle.Bold);
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitle.Location = new System.Drawing.Point(148, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(484, 32);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.SystemColors.Window;
            this.panelMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(140, 460);
            this.panelMain.Controls.Add(this.pictureBoxControlName);
            // 
            // pictureBoxControlName
            // 
            this.pictureBoxControlName.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxControlName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxControlName.Location = new System.Drawing.Point(8, 8);
            this.pictureBoxControlName.Name = "pictureBoxControlName";
            this.pictureBoxControlName.Size = new System.Drawing.Size(124, 32);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Location = new System.Drawing.Point(298, 428);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.Text = "< &Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(379, 428);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.Text = "&Next >";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFinish.Location = new System.Drawing.Point(466, 428);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.Text = "&Finish";
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(553, 428);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // tabPageStart
            // 
            this.tabPageStart.Name = "tabPageStart";
            this.tabPageStart.Text = "Start";
            this.tabPageStart.Controls.Add(this.radioButtonLoadSave);
            this.tabPageStart.Controls.Add(this.radioButtonReset);
            this.tabPageStart.Controls.Add(this.textBoxNotes);
            // 
            // tabPageCategories
            // 
            this.tabPageCategories.Name = "tabPageCategories";
            this.tabPageCategories.Text = "Categories";
            this.tabPageCategories.Controls.Add(this.labelCategories);
            this.tabPageCategories.Controls.Add(this.checkBoxCategories);
            this.tabPageCategories.Controls.Add(this.checkListCategories);
            this.tabPageCategories.Controls.Add(this.buttonCheckAll);
            this.tabPageCategories.Controls.Add(this.buttonUncheckAll);
            // 
            // tabPageSource
            // 
            this.tabPageSource.Name = "tabPageSource";
            this.tabPageSource.Text = "Source";
            this.tabPageSource.Controls.Add(this.labelPageSourceLayoutDesc);
            this.tabPageSource.Controls.Add(this.radioButtonSourceDisplayLayout);
            this.tabPageSource.Controls.Add(this.radioButtonSourceFile);
            this.tabPageSource.Controls.Add(this.textBoxSrcFileName);
            this.tabPageSource.Controls.Add(this.buttonSourceFile);
            this.tabPageSource.Controls.Add(this.radioButtonSourceLayoutsCollection);
            this.tabPageSource.Controls.Add(this.comboBoxSourceCollection);
            // 
            // tabPageDestination
            // 
            this.tabPageDestination.Name = "tabPageDestination";
            this.tabPageDestination.Text = "Destination";
            this.tabPageDestination.Controls.Add(this.radioButtonDestDisplayLayout);
            this.tabPageDestination.Controls.Add(this.radioButtonDestFile);
            this.tabPageDestination.Controls.Add(this.textBoxDestFileName);
            this.tabPageDestination.Controls.Add(this.buttonDestFile);
            this.tabPageDestination.Controls.Add(this.radioButtonDestLayoutCollection);
            this.tabPageDestination.Controls.Add(this.comboBoxDestCollection);
            this.tabPageDestination.Controls.Add(this.groupBoxDestinationExists);
            // 
            // tabPageFinal
            // 
            this.tabPageFinal.Name = "tabPageFinal";
            this.tabPageFinal.Text = "Summary";
            this.tabPageFinal.Controls.Add(this.textBoxSummary);
            // 
            // radioButtonLoadSave
            // 
            this.radioButtonLoadSave.Location = new System.Drawing.Point(8, 8);
            this.radioButtonLoadSave.Name = "radioButtonLoadSave";
            this.radioButtonLoadSave.Size = new System.Drawing.Size(440, 24);
            this.radioButtonLoadSave.Text = "Copy a layout's settings (load or save a layout)";
            this.radioButtonLoadSave.CheckedChanged += new System.EventHandler(this.radioButtonLoadSave_CheckedChanged);
            // 
            // radioButtonReset
            // 
            this.radioButtonReset.Location = new System.Drawing.Point(8, 36);
            this.radioButtonReset.Name = "radioButtonReset";
            this.radioButtonReset.Size = new System.Drawing.Size(440, 24);
            this.radioButtonReset.Text = "Reset a layout's settings";
            this.radioButtonReset.CheckedChanged += new System.EventHandler(this.radioButtonReset_CheckedChanged);
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.ReadOnly = true;
            this.textBoxNotes.Location = new System.Drawing.Point(8, 72);
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.Size = new System.Drawing.Size(460, 120);
            // 
            // labelCategories
            // 
            this.labelCategories.Location = new System.Drawing.Point(8, 8);
            this.labelCategories.Name = "labelCategories";
            this.labelCategories.Size = new System.Drawing.Size(460, 32);
            // 
            // checkBoxCategories
            // 
            this.checkBoxCategories.Location = new System.Drawing.Point(8, 44);
            this.checkBoxCategories.Name = "checkBoxCategories";
            this.checkBoxCategories.Size = new System.Drawing.Size(300, 24);
            this.checkBoxCategories.Text = "All categories";
            this.checkBoxCategories.CheckedChanged += new System.EventHandler(this.checkBoxCategories_CheckedChanged);
            // 
            // checkListCategories
            // 
            this.checkListCategories.CheckOnClick = true;
            this.checkListCategories.Location = new System.Drawing.Point(8, 72);
            this.checkListCategories.Name = "checkListCategories";
            this.checkListCategories.Size = new System.Drawing.Size(300, 180);
            this.checkListCategories.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkListCategories_ItemCheck);
            // 
            // buttonCheckAll
            // 
            this.buttonCheckAll.Location = new System.Drawing.Point(320, 72);
            this.buttonCheckAll.Name = "buttonCheckAll";
            this.buttonCheckAll.Size = new System.Drawing.Size(100, 23);
            this.buttonCheckAll.Text = "Check all";
            this.buttonCheckAll.Click += new System.EventHandler(this.buttonCheckAll_Click);
            // 
            // buttonUncheckAll
            // 
            this.buttonUncheckAll.Location = new System.Drawing.Point(320, 102);
            this.buttonUncheckAll.Name = "buttonUncheckAll";
            this.buttonUncheckAll.Size = new System.Drawing.Size(100, 23);
            this.buttonUncheckAll.Text = "Uncheck all";
            this.buttonUncheckAll.Click += new System.EventHandler(this.buttonUncheckAll_Click);
            // 
            // labelPageSourceLayoutDesc
            // 
            this.labelPageSourceLayoutDesc.Location = new System.Drawing.Point(8, 8);
            this.labelPageSourceLayoutDesc.Name = "labelPageSourceLayoutDesc";
            this.labelPageSourceLayoutDesc.Size = new System.Drawing.Size(460, 32);
            // 
            // radioButtonSourceDisplayLayout
            // 
            this.radioButtonSourceDisplayLayout.Location = new System.Drawing.Point(8, 48);
            this.radioButtonSourceDisplayLayout.Name = "radioButtonSourceDisplayLayout";
            this.radioButtonSourceDisplayLayout.Size = new System.Drawing.Size(440, 24);
            this.radioButtonSourceDisplayLayout.Text = "The grid's display layout";
            this.radioButtonSourceDisplayLayout.CheckedChanged += new System.EventHandler(this.radioButtonSourceChanged);
            this.radioButtonSourceDisplayLayout.EnabledChanged += new System.EventHandler(this.radioButtonSourceDisplayLayout_EnabledChanged);
            // 
            // radioButtonSourceFile
            // 
            this.radioButtonSourceFile.Location = new System.Drawing.Point(8, 78);
            this.radioButtonSourceFile.Name = "radioButtonSourceFile";
            this.radioButtonSourceFile.Size = new System.Drawing.Size(440, 24);
            this.radioButtonSourceFile.Text = "A layout file:";
            this.radioButtonSourceFile.CheckedChanged += new System.EventHandler(this.radioButtonSourceChanged);
            // 
            // textBoxSrcFileName
            // 
            this.textBoxSrcFileName.Location = new System.Drawing.Point(28, 104);
            this.textBoxSrcFileName.Name = "textBoxSrcFileName";
            this.textBoxSrcFileName.Size = new System.Drawing.Size(360, 22);
            this.textBoxSrcFileName.TextChanged += new System.EventHandler(this.radioButtonSourceChanged);
            // 
            // buttonSourceFile
            // 
            this.buttonSourceFile.Location = new System.Drawing.Point(396, 103);
            this.buttonSourceFile.Name = "buttonSourceFile";
            this.buttonSourceFile.Size = new System.Drawing.Size(32, 23);
            this.buttonSourceFile.Text = "...";
            this.buttonSourceFile.Click += new System.EventHandler(this.buttonSourceFile_Click);
            // 
            // radioButtonSourceLayoutsCollection
            // 
            this.radioButtonSourceLayoutsCollection.Location = new System.Drawing.Point(8, 138);
            this.radioButtonSourceLayoutsCollection.Name = "radioButtonSourceLayoutsCollection";
            this.radioButtonSourceLayoutsCollection.Size = new System.Drawing.Size(440, 24);
            this.radioButtonSourceLayoutsCollection.Text = "A layout of the grid's Layouts:";
            this.radioButtonSourceLayoutsCollection.CheckedChanged += new System.EventHandler(this.radioButtonSourceChanged);
            // 
            // comboBoxSourceCollection
            // 
            this.comboBoxSourceCollection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSourceCollection.Location = new System.Drawing.Point(28, 164);
            this.comboBoxSourceCollection.Name = "comboBoxSourceCollection";
            this.comboBoxSourceCollection.Size = new System.Drawing.Size(240, 22);
            this.comboBoxSourceCollection.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceCollection_SelectedIndexChanged);
            // 
            // radioButtonDestDisplayLayout
            // 
            this.radioButtonDestDisplayLayout.Location = new System.Drawing.Point(8, 8);
            this.radioButtonDestDisplayLayout.Name = "radioButtonDestDisplayLayout";
            this.radioButtonDestDisplayLayout.Size = new System.Drawing.Size(440, 24);
            this.radioButtonDestDisplayLayout.Text = "The grid's display layout";
            this.radioButtonDestDisplayLayout.CheckedChanged += new System.EventHandler(this.radioButtonDestChanged);
            // 
            // radioButtonDestFile
            // 
            this.radioButtonDestFile.Location = new System.Drawing.Point(8, 38);
            this.radioButtonDestFile.Name = "radioButtonDestFile";
            this.radioButtonDestFile.Size = new System.Drawing.Size(440, 24);
            this.radioButtonDestFile.Text = "A layout file:";
            this.radioButtonDestFile.CheckedChanged += new System.EventHandler(this.radioButtonDestChanged);
            // 
            // textBoxDestFileName
            // 
            this.textBoxDestFileName.Location = new System.Drawing.Point(28, 64);
            this.textBoxDestFileName.Name = "textBoxDestFileName";
            this.textBoxDestFileName.Size = new System.Drawing.Size(360, 22);
            this.textBoxDestFileName.TextChanged += new System.EventHandler(this.radioButtonDestChanged);
            // 
            // buttonDestFile
            // 
            this.buttonDestFile.Location = new System.Drawing.Point(396, 63);
            this.buttonDestFile.Name = "buttonDestFile";
            this.buttonDestFile.Size = new System.Drawing.Size(32, 23);
            this.buttonDestFile.Text = "...";
            this.buttonDestFile.Click += new System.EventHandler(this.buttonDestFile_Click);
            // 
            // radioButtonDestLayoutCollection
            // 
            this.radioButtonDestLayoutCollection.Location = new System.Drawing.Point(8, 98);
            this.radioButtonDestLayoutCollection.Name = "radioButtonDestLayoutCollection";
            this.radioButtonDestLayoutCollection.Size = new System.Drawing.Size(440, 24);
            this.radioButtonDestLayoutCollection.Text = "A layout of the grid's Layouts (a new name adds one):";
            this.radioButtonDestLayoutCollection.CheckedChanged += new System.EventHandler(this.radioButtonDestChanged);
            // 
            // comboBoxDestCollection
            // 
            this.comboBoxDestCollection.Location = new System.Drawing.Point(28, 124);
            this.comboBoxDestCollection.Name = "comboBoxDestCollection";
            this.comboBoxDestCollection.Size = new System.Drawing.Size(240, 22);
            this.comboBoxDestCollection.TextChanged += new System.EventHandler(this.comboBoxDestCollection_TextChanged);
            // 
            // groupBoxDestinationExists
            // 
            this.groupBoxDestinationExists.Location = new System.Drawing.Point(8, 164);
            this.groupBoxDestinationExists.Name = "groupBoxDestinationExists";
            this.groupBoxDestinationExists.Size = new System.Drawing.Size(460, 80);
            this.groupBoxDestinationExists.Text = "When the destination layout exists";
            this.groupBoxDestinationExists.Controls.Add(this.radioButtonDestinationMerge);
            this.groupBoxDestinationExists.Controls.Add(this.radioButtonDestinationReset);
            // 
            // radioButtonDestinationMerge
            // 
            this.radioButtonDestinationMerge.Checked = true;
            this.radioButtonDestinationMerge.Location = new System.Drawing.Point(12, 20);
            this.radioButtonDestinationMerge.Name = "radioButtonDestinationMerge";
            this.radioButtonDestinationMerge.Size = new System.Drawing.Size(420, 24);
            this.radioButtonDestinationMerge.Text = "Keep its settings of the other categories";
            // 
            // radioButtonDestinationReset
            // 
            this.radioButtonDestinationReset.Location = new System.Drawing.Point(12, 46);
            this.radioButtonDestinationReset.Name = "radioButtonDestinationReset";
            this.radioButtonDestinationReset.Size = new System.Drawing.Size(420, 24);
            this.radioButtonDestinationReset.Text = "Reset its settings of the other categories";
            // 
            // textBoxSummary
            // 
            this.textBoxSummary.Multiline = true;
            this.textBoxSummary.ReadOnly = true;
            this.textBoxSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxSummary.Location = new System.Drawing.Point(8, 8);
            this.textBoxSummary.Name = "textBoxSummary";
            this.textBoxSummary.Size = new System.Drawing.Size(460, 320);
            // 
            // UltraGridLayoutWizard
            // 
            this.saveFileDialog1.Filter = "Layout files (*.lay)|*.lay|All files (*.*)|*.*";
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.FileDialogOk);
            this.openFileDialog1.Filter = "Layout files (*.lay)|*.lay|All files (*.*)|*.*";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.FileDialogOk);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ClientSize = new System.Drawing.Size(640, 460);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UltraGridLayoutWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UltraGrid Layout Wizard";
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Load += new System.EventHandler(this.UltraGridLayoutWizard_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
