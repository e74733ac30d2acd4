// The designer half of UltraGridInitializationWizard (UltraGridInitializationWizard.cs declares the controls):
// the seven option pages of the setup wizard, its title, picture and navigation buttons.
namespace Infragistics.Win.UltraWinGrid.Design
{
    public partial class UltraGridInitializationWizard
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelOuter = new System.Windows.Forms.Panel();
            this.panelMainInner = new System.Windows.Forms.Panel();
            this.panelInner = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelSpacer = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.pictureBoxControlName = new System.Windows.Forms.PictureBox();
            this.panelNavigation = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.splitterLineLight = new System.Windows.Forms.Splitter();
            this.splitterLineDark = new System.Windows.Forms.Splitter();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.panelOptionViewStyle = new System.Windows.Forms.Panel();
            this.labelViewStyle = new System.Windows.Forms.Label();
            this.radioButtonViewStyleSingle = new System.Windows.Forms.RadioButton();
            this.radioButtonViewStyleMulti = new System.Windows.Forms.RadioButton();
            this.panelOptionViewStyleBand = new System.Windows.Forms.Panel();
            this.labelViewStyleBand = new System.Windows.Forms.Label();
            this.radioButtonVSBVertical = new System.Windows.Forms.RadioButton();
            this.radioButtonVSBHorizontal = new System.Windows.Forms.RadioButton();
            this.radioButtonVSBGroupBy = new System.Windows.Forms.RadioButton();
            this.panelOptionArea = new System.Windows.Forms.Panel();
            this.labelOtherDisplaySettings = new System.Windows.Forms.Label();
            this.checkBoxAddNewBox = new System.Windows.Forms.CheckBox();
            this.labelAddNewBoxPrompt = new System.Windows.Forms.Label();
            this.textBoxAddNewBoxPrompt = new System.Windows.Forms.TextBox();
            this.labelAddNewBoxStyle = new System.Windows.Forms.Label();
            this.comboBoxAddNewBoxStyle = new System.Windows.Forms.ComboBox();
            this.checkBoxFlatMode = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableAlphaBlending = new System.Windows.Forms.CheckBox();
            this.labelCaption = new System.Windows.Forms.Label();
            this.textBoxCaption = new System.Windows.Forms.TextBox();
            this.labelNullText = new System.Windows.Forms.Label();
            this.textBoxNullText = new System.Windows.Forms.TextBox();
            this.labelTabNavigation = new System.Windows.Forms.Label();
            this.comboBoxTabNavigation = new System.Windows.Forms.ComboBox();
            this.labelUpdateMode = new System.Windows.Forms.Label();
            this.comboBoxUpdateMode = new System.Windows.Forms.ComboBox();
            this.labelInterBandSpacing = new System.Windows.Forms.Label();
            this.upDownInterBandSpacing = new System.Windows.Forms.NumericUpDown();
            this.labelMaxScrollRegions = new System.Windows.Forms.Label();
            this.labelMaxRowScrollRegions = new System.Windows.Forms.Label();
            this.upDownMaxRowScrollRegions = new System.Windows.Forms.NumericUpDown();
            this.labelMaxColScrollRegions = new System.Windows.Forms.Label();
            this.upDownMaxColScrollRegions = new System.Windows.Forms.NumericUpDown();
            this.labelSelectionType = new System.Windows.Forms.Label();
            this.labelSelectTypeGroupByRow = new System.Windows.Forms.Label();
            this.comboBoxSelectTypeGroupByRow = new System.Windows.Forms.ComboBox();
            this.labelSelectTypeRow = new System.Windows.Forms.Label();
            this.comboBoxSelectTypeRow = new System.Windows.Forms.ComboBox();
            this.labelSelectTypeColumn = new System.Windows.Forms.Label();
            this.comboBoxSelectTypeColumn = new System.Windows.Forms.ComboBox();
            this.labelSelectTypeCell = new System.Windows.Forms.Label();
            this.comboBoxSelectTypeCell = new System.Windows.Forms.ComboBox();
            this.labelModifications = new System.Windows.Forms.Label();
            this.checkBoxAllowUpdate = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowDelete = new System.Windows.Forms.CheckBox();
            this.labelAddNew = new System.Windows.Forms.Label();
            this.comboAddNew = new System.Windows.Forms.ComboBox();
            this.labelToolTips = new System.Windows.Forms.Label();
            this.checkBoxTipStyleRowConnector = new System.Windows.Forms.CheckBox();
            this.checkBoxTipStyleScroll = new System.Windows.Forms.CheckBox();
            this.checkBoxTipStyleCell = new System.Windows.Forms.CheckBox();
            this.labelGroupByBoxPrompt = new System.Windows.Forms.Label();
            this.textBoxGroupByBoxPrompt = new System.Windows.Forms.TextBox();
            this.labelGroupByShowBandLabels = new System.Windows.Forms.Label();
            this.comboBoxShowGroupByBandLabels = new System.Windows.Forms.ComboBox();
            this.labelGroupByColumnsDescriptionMask = new System.Windows.Forms.Label();
            this.comboBoxGroupByColumnsDescMask = new System.Windows.Forms.ComboBox();
            this.labelGroupByRowPadding = new System.Windows.Forms.Label();
            this.upDownGroupByRowPadding = new System.Windows.Forms.NumericUpDown();
            this.checkBoxGroupByColumnsHidden = new System.Windows.Forms.CheckBox();
            this.labelRowSpacing = new System.Windows.Forms.Label();
            this.labelRowSpacingBefore = new System.Windows.Forms.Label();
            this.upDownRowSpacingBefore = new System.Windows.Forms.NumericUpDown();
            this.labelRowSpacingAfter = new System.Windows.Forms.Label();
            this.upDownRowSpacingAfter = new System.Windows.Forms.NumericUpDown();
            this.labelRowSizing = new System.Windows.Forms.Label();
            this.comboBoxRowSizing = new System.Windows.Forms.ComboBox();
            this.labelRowSizingArea = new System.Windows.Forms.Label();
            this.comboBoxRowSizingArea = new System.Windows.Forms.ComboBox();
            this.labelRowSizingAutoMaxLines = new System.Windows.Forms.Label();
            this.upDownRowSizingAutoMaxLines = new System.Windows.Forms.NumericUpDown();
            this.labelDefaultRowHeight = new System.Windows.Forms.Label();
            this.upDownDefaultRowHeight = new System.Windows.Forms.NumericUpDown();
            this.labelMaxSelectedRows = new System.Windows.Forms.Label();
            this.upDownMaxSelectedRows = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRowSelectors = new System.Windows.Forms.CheckBox();
            this.labelHeaderClickAction = new System.Windows.Forms.Label();
            this.comboBoxHeaderClickAction = new System.Windows.Forms.ComboBox();
            this.labelAllowColumnMoving = new System.Windows.Forms.Label();
            this.comboBoxAllowColumnMoving = new System.Windows.Forms.ComboBox();
            this.labelAllowColSizing = new System.Windows.Forms.Label();
            this.comboBoxAllowColSizing = new System.Windows.Forms.ComboBox();
            this.labelAllowColSwapping = new System.Windows.Forms.Label();
            this.comboBoxAllowColSwapping = new System.Windows.Forms.ComboBox();
            this.labelDefaultColWidth = new System.Windows.Forms.Label();
            this.upDownDefaultColWidth = new System.Windows.Forms.NumericUpDown();
            this.labelGroupMoving = new System.Windows.Forms.Label();
            this.comboBoxAllowGroupMoving = new System.Windows.Forms.ComboBox();
            this.labelGroupSwapping = new System.Windows.Forms.Label();
            this.comboBoxAllowGroupSwapping = new System.Windows.Forms.ComboBox();
            this.labelCellClickAction = new System.Windows.Forms.Label();
            this.comboBoxCellClickAction = new System.Windows.Forms.ComboBox();
            this.labelCellPadding = new System.Windows.Forms.Label();
            this.upDownCellPadding = new System.Windows.Forms.NumericUpDown();
            this.labelCellSpacing = new System.Windows.Forms.Label();
            this.upDownCellSpacing = new System.Windows.Forms.NumericUpDown();
            this.labelMaxSelectedCells = new System.Windows.Forms.Label();
            this.upDownMaxSelectedCells = new System.Windows.Forms.NumericUpDown();
            this.checkBoxCellMultiline = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // panelOuter
            // 
            this.panelOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOuter.Name = "panelOuter";
            this.panelOuter.Controls.Add(this.panelMainInner);
            this.panelOuter.Controls.Add(this.panelSpacer);
            this.panelOuter.Controls.Add(this.panelMain);
            // 
            // panelMainInner
            // 
            this.panelMainInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainInner.Name = "panelMainInner";
            this.panelMainInner.Controls.Add(this.panelInner);
            this.panelMainInner.Controls.Add(this.labelTitle);
            // 
            // panelInner
            // 
            this.panelInner.Padding = new System.Windows.Forms.Padding(0, 0, 8, 8);
            this.panelInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInner.Name = "panelInner";
            this.panelInner.Controls.Add(this.tabControl1);
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font(this.Font.FontFamily, 11F, System.Drawing.FontStyle.Bold);
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(492, 36);
            // 
            // panelSpacer
            // 
            this.panelSpacer.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSpacer.Name = "panelSpacer";
            this.panelSpacer.Size = new System.Drawing.Size(8, 416);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.SystemColors.Window;
            this.panelMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(140, 416);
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
            // panelNavigation
            // 
            this.panelNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelNavigation.Name = "panelNavigation";
            this.panelNavigation.Size = new System.Drawing.Size(640, 44);
            this.panelNavigation.Controls.Add(this.buttonCancel);
            this.panelNavigation.Controls.Add(this.buttonFinish);
            this.panelNavigation.Controls.Add(this.buttonNext);
            this.panelNavigation.Controls.Add(this.buttonBack);
            this.panelNavigation.Controls.Add(this.splitterLineLight);
            this.panelNavigation.Controls.Add(this.splitterLineDark);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(553, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFinish.Location = new System.Drawing.Point(466, 12);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.Text = "&Finish";
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(379, 12);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.Text = "&Next >";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Location = new System.Drawing.Point(298, 12);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.Text = "< &Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // splitterLineLight
            // 
            this.splitterLineLight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitterLineLight.Enabled = false;
            this.splitterLineLight.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterLineLight.Name = "splitterLineLight";
            this.splitterLineLight.Size = new System.Drawing.Size(640, 1);
            // 
            // splitterLineDark
            // 
            this.splitterLineDark.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitterLineDark.Enabled = false;
            this.splitterLineDark.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterLineDark.Name = "splitterLineDark";
            this.splitterLineDark.Size = new System.Drawing.Size(640, 1);
            // 
            // tabPage1
            // 
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "View style";
            this.tabPage1.Controls.Add(this.panelOptionViewStyle);
            this.tabPage1.Controls.Add(this.panelOptionViewStyleBand);
            this.tabPage1.Controls.Add(this.panelOptionArea);
            // 
            // tabPage2
            // 
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Layout";
            this.tabPage2.Controls.Add(this.labelCaption);
            this.tabPage2.Controls.Add(this.textBoxCaption);
            this.tabPage2.Controls.Add(this.labelNullText);
            this.tabPage2.Controls.Add(this.textBoxNullText);
            this.tabPage2.Controls.Add(this.labelTabNavigation);
            this.tabPage2.Controls.Add(this.comboBoxTabNavigation);
            this.tabPage2.Controls.Add(this.labelUpdateMode);
            this.tabPage2.Controls.Add(this.comboBoxUpdateMode);
            this.tabPage2.Controls.Add(this.labelInterBandSpacing);
            this.tabPage2.Controls.Add(this.upDownInterBandSpacing);
            this.tabPage2.Controls.Add(this.labelMaxScrollRegions);
            this.tabPage2.Controls.Add(this.labelMaxRowScrollRegions);
            this.tabPage2.Controls.Add(this.upDownMaxRowScrollRegions);
            this.tabPage2.Controls.Add(this.labelMaxColScrollRegions);
            this.tabPage2.Controls.Add(this.upDownMaxColScrollRegions);
            // 
            // tabPage3
            // 
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Selection and editing";
            this.tabPage3.Controls.Add(this.labelSelectionType);
            this.tabPage3.Controls.Add(this.labelSelectTypeGroupByRow);
            this.tabPage3.Controls.Add(this.comboBoxSelectTypeGroupByRow);
            this.tabPage3.Controls.Add(this.labelSelectTypeRow);
            this.tabPage3.Controls.Add(this.comboBoxSelectTypeRow);
            this.tabPage3.Controls.Add(this.labelSelectTypeColumn);
            this.tabPage3.Controls.Add(this.comboBoxSelectTypeColumn);
            this.tabPage3.Controls.Add(this.labelSelectTypeCell);
            this.tabPage3.Controls.Add(this.comboBoxSelectTypeCell);
            this.tabPage3.Controls.Add(this.labelModifications);
            this.tabPage3.Controls.Add(this.checkBoxAllowUpdate);
            this.tabPage3.Controls.Add(this.checkBoxAllowDelete);
            this.tabPage3.Controls.Add(this.labelAddNew);
            this.tabPage3.Controls.Add(this.comboAddNew);
            this.tabPage3.Controls.Add(this.labelToolTips);
            this.tabPage3.Controls.Add(this.checkBoxTipStyleRowConnector);
            this.tabPage3.Controls.Add(this.checkBoxTipStyleScroll);
            this.tabPage3.Controls.Add(this.checkBoxTipStyleCell);
            // 
            // tabPage4
            // 
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Group-by";
            this.tabPage4.Controls.Add(this.labelGroupByBoxPrompt);
            this.tabPage4.Controls.Add(this.textBoxGroupByBoxPrompt);
            this.tabPage4.Controls.Add(this.labelGroupByShowBandLabels);
            this.tabPage4.Controls.Add(this.comboBoxShowGroupByBandLabels);
            this.tabPage4.Controls.Add(this.labelGroupByColumnsDescriptionMask);
            this.tabPage4.Controls.Add(this.comboBoxGroupByColumnsDescMask);
            this.tabPage4.Controls.Add(this.labelGroupByRowPadding);
            this.tabPage4.Controls.Add(this.upDownGroupByRowPadding);
            this.tabPage4.Controls.Add(this.checkBoxGroupByColumnsHidden);
            // 
            // tabPage5
            // 
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Rows";
            this.tabPage5.Controls.Add(this.labelRowSpacing);
            this.tabPage5.Controls.Add(this.labelRowSpacingBefore);
            this.tabPage5.Controls.Add(this.upDownRowSpacingBefore);
            this.tabPage5.Controls.Add(this.labelRowSpacingAfter);
            this.tabPage5.Controls.Add(this.upDownRowSpacingAfter);
            this.tabPage5.Controls.Add(this.labelRowSizing);
            this.tabPage5.Controls.Add(this.comboBoxRowSizing);
            this.tabPage5.Controls.Add(this.labelRowSizingArea);
            this.tabPage5.Controls.Add(this.comboBoxRowSizingArea);
            this.tabPage5.Controls.Add(this.labelRowSizingAutoMaxLines);
            this.tabPage5.Controls.Add(this.upDownRowSizingAutoMaxLines);
            this.tabPage5.Controls.Add(this.labelDefaultRowHeight);
            this.tabPage5.Controls.Add(this.upDownDefaultRowHeight);
            this.tabPage5.Controls.Add(this.labelMaxSelectedRows);
            this.tabPage5.Controls.Add(this.upDownMaxSelectedRows);
            this.tabPage5.Controls.Add(this.checkBoxRowSelectors);
            // 
            // tabPage6
            // 
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "Columns";
            this.tabPage6.Controls.Add(this.labelHeaderClickAction);
            this.tabPage6.Controls.Add(this.comboBoxHeaderClickAction);
            this.tabPage6.Controls.Add(this.labelAllowColumnMoving);
            this.tabPage6.Controls.Add(this.comboBoxAllowColumnMoving);
            this.tabPage6.Controls.Add(this.labelAllowColSizing);
            this.tabPage6.Controls.Add(this.comboBoxAllowColSizing);
            this.tabPage6.Controls.Add(this.labelAllowColSwapping);
            this.tabPage6.Controls.Add(this.comboBoxAllowColSwapping);
            this.tabPage6.Controls.Add(this.labelDefaultColWidth);
            this.tabPage6.Controls.Add(this.upDownDefaultColWidth);
            this.tabPage6.Controls.Add(this.labelGroupMoving);
            this.tabPage6.Controls.Add(this.comboBoxAllowGroupMoving);
            this.tabPage6.Controls.Add(this.labelGroupSwapping);
            this.tabPage6.Controls.Add(this.comboBoxAllowGroupSwapping);
            // 
            // tabPage7
            // 
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Text = "Cells";
            this.tabPage7.Controls.Add(this.labelCellClickAction);
            this.tabPage7.Controls.Add(this.comboBoxCellClickAction);
            this.tabPage7.Controls.Add(this.labelCellPadding);
            this.tabPage7.Controls.Add(this.upDownCellPadding);
            this.tabPage7.Controls.Add(this.labelCellSpacing);
            this.tabPage7.Controls.Add(this.upDownCellSpacing);
            this.tabPage7.Controls.Add(this.labelMaxSelectedCells);
            this.tabPage7.Controls.Add(this.upDownMaxSelectedCells);
            this.tabPage7.Controls.Add(this.checkBoxCellMultiline);
            // 
            // panelOptionViewStyle
            // 
            this.panelOptionViewStyle.Location = new System.Drawing.Point(8, 8);
            this.panelOptionViewStyle.Name = "panelOptionViewStyle";
            this.panelOptionViewStyle.Size = new System.Drawing.Size(440, 52);
            this.panelOptionViewStyle.Controls.Add(this.labelViewStyle);
            this.panelOptionViewStyle.Controls.Add(this.radioButtonViewStyleSingle);
            this.panelOptionViewStyle.Controls.Add(this.radioButtonViewStyleMulti);
            // 
            // labelViewStyle
            // 
            this.labelViewStyle.Location = new System.Drawing.Point(0, 0);
            this.labelViewStyle.Name = "labelViewStyle";
            this.labelViewStyle.Size = new System.Drawing.Size(400, 18);
            this.labelViewStyle.Text = "View style:";
            // 
            // radioButtonViewStyleSingle
            // 
            this.radioButtonViewStyleSingle.Location = new System.Drawing.Point(16, 22);
            this.radioButtonViewStyleSingle.Name = "radioButtonViewStyleSingle";
            this.radioButtonViewStyleSingle.Size = new System.Drawing.Size(140, 24);
            this.radioButtonViewStyleSingle.Text = "Single band";
            // 
            // radioButtonViewStyleMulti
            // 
            this.radioButtonViewStyleMulti.Location = new System.Drawing.Point(160, 22);
            this.radioButtonViewStyleMulti.Name = "radioButtonViewStyleMulti";
            this.radioButtonViewStyleMulti.Size = new System.Drawing.Size(140, 24);
            this.radioButtonViewStyleMulti.Text = "Multiple bands";
            // 
            // panelOptionViewStyleBand
            // 
            this.panelOptionViewStyleBand.Location = new System.Drawing.Point(8, 64);
            this.panelOptionViewStyleBand.Name = "panelOptionViewStyleBand";
            this.panelOptionViewStyleBand.Size = new System.Drawing.Size(440, 52);
            this.panelOptionViewStyleBand.Controls.Add(this.labelViewStyleBand);
            this.panelOptionViewStyleBand.Controls.Add(this.radioButtonVSBVertical);
            this.panelOptionViewStyleBand.Controls.Add(this.radioButtonVSBHorizontal);
            this.panelOptionViewStyleBand.Controls.Add(this.radioButtonVSBGroupBy);
            // 
            // labelViewStyleBand
            // 
            this.labelViewStyleBand.Location = new System.Drawing.Point(0, 0);
            this.labelViewStyleBand.Name = "labelViewStyleBand";
            this.labelViewStyleBand.Size = new System.Drawing.Size(400, 18);
            this.labelViewStyleBand.Text = "Band style:";
            // 
            // radioButtonVSBVertical
            // 
            this.radioButtonVSBVertical.Location = new System.Drawing.Point(16, 22);
            this.radioButtonVSBVertical.Name = "radioButtonVSBVertical";
            this.radioButtonVSBVertical.Size = new System.Drawing.Size(100, 24);
            this.radioButtonVSBVertical.Text = "Vertical";
            // 
            // radioButtonVSBHorizontal
            // 
            this.radioButtonVSBHorizontal.Location = new System.Drawing.Point(120, 22);
            this.radioButtonVSBHorizontal.Name = "radioButtonVSBHorizontal";
            this.radioButtonVSBHorizontal.Size = new System.Drawing.Size(100, 24);
            this.radioButtonVSBHorizontal.Text = "Horizontal";
            // 
            // radioButtonVSBGroupBy
            // 
            this.radioButtonVSBGroupBy.Location = new System.Drawing.Point(224, 22);
            this.radioButtonVSBGroupBy.Name = "radioButtonVSBGroupBy";
            this.radioButtonVSBGroupBy.Size = new System.Drawing.Size(160, 24);
            this.radioButtonVSBGroupBy.Text = "Outlook group-by";
            // 
            // panelOptionArea
            // 
            this.panelOptionArea.Location = new System.Drawing.Point(8, 120);
            this.panelOptionArea.Name = "panelOptionArea";
            this.panelOptionArea.Size = new System.Drawing.Size(440, 160);
            this.panelOptionArea.Controls.Add(this.labelOtherDisplaySettings);
            this.panelOptionArea.Controls.Add(this.checkBoxAddNewBox);
            this.panelOptionArea.Controls.Add(this.labelAddNewBoxPrompt);
            this.panelOptionArea.Controls.Add(this.textBoxAddNewBoxPrompt);
            this.panelOptionArea.Controls.Add(this.labelAddNewBoxStyle);
            this.panelOptionArea.Controls.Add(this.comboBoxAddNewBoxStyle);
            this.panelOptionArea.Controls.Add(this.checkBoxFlatMode);
            this.panelOptionArea.Controls.Add(this.checkBoxEnableAlphaBlending);
            // 
            // labelOtherDisplaySettings
            // 
            this.labelOtherDisplaySettings.Location = new System.Drawing.Point(0, 0);
            this.labelOtherDisplaySettings.Name = "labelOtherDisplaySettings";
            this.labelOtherDisplaySettings.Size = new System.Drawing.Size(400, 18);
            this.labelOtherDisplaySettings.Text = "Other display settings:";
            // 
            // checkBoxAddNewBox
            // 
            this.checkBoxAddNewBox.Location = new System.Drawing.Point(16, 22);
            this.checkBoxAddNewBox.Name = "checkBoxAddNewBox";
            this.checkBoxAddNewBox.Size = new System.Drawing.Size(300, 24);
            this.checkBoxAddNewBox.Text = "Show the add-new box";
            this.checkBoxAddNewBox.CheckedChanged += new System.EventHandler(this.checkBoxAddNewBox_CheckedChanged);
            // 
            // labelAddNewBoxPrompt
            // 
            this.labelAddNewBoxPrompt.Location = new System.Drawing.Point(36, 54);
            this.labelAddNewBoxPrompt.Name = "labelAddNewBoxPrompt";
            this.labelAddNewBoxPrompt.Size = new System.Drawing.Size(100, 18);
            this.labelAddNewBoxPrompt.Text = "Prompt:";
            // 
            // textBoxAddNewBoxPrompt
            // 
            this.textBoxAddNewBoxPrompt.Location = new System.Drawing.Point(140, 50);
            this.textBoxAddNewBoxPrompt.Name = "textBoxAddNewBoxPrompt";
            this.textBoxAddNewBoxPrompt.Size = new System.Drawing.Size(260, 22);
            // 
            // labelAddNewBoxStyle
            // 
            this.labelAddNewBoxStyle.Location = new System.Drawing.Point(36, 82);
            this.labelAddNewBoxStyle.Name = "labelAddNewBoxStyle";
            this.labelAddNewBoxStyle.Size = new System.Drawing.Size(100, 18);
            this.labelAddNewBoxStyle.Text = "Style:";
            // 
            // comboBoxAddNewBoxStyle
            // 
            this.comboBoxAddNewBoxStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddNewBoxStyle.Location = new System.Drawing.Point(140, 78);
            this.comboBoxAddNewBoxStyle.Name = "comboBoxAddNewBoxStyle";
            this.comboBoxAddNewBoxStyle.Size = new System.Drawing.Size(160, 22);
            // 
            // checkBoxFlatMode
            // 
            this.checkBoxFlatMode.Location = new System.Drawing.Point(16, 106);
            this.checkBoxFlatMode.Name = "checkBoxFlatMode";
            this.checkBoxFlatMode.Size = new System.Drawing.Size(300, 24);
            this.checkBoxFlatMode.Text = "Flat mode";
            // 
            // checkBoxEnableAlphaBlending
            // 
            this.checkBoxEnableAlphaBlending.Location = new System.Drawing.Point(16, 130);
            this.checkBoxEnableAlphaBlending.Name = "checkBoxEnableAlphaBlending";
            this.checkBoxEnableAlphaBlending.Size = new System.Drawing.Size(300, 24);
            this.checkBoxEnableAlphaBlending.Text = "Alpha blending";
            // 
            // labelCaption
            // 
            this.labelCaption.Location = new System.Drawing.Point(20, 14);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(168, 18);
            this.labelCaption.Text = "Caption:";
            // 
            // textBoxCaption
            // 
            this.textBoxCaption.Location = new System.Drawing.Point(188, 10);
            this.textBoxCaption.Name = "textBoxCaption";
            this.textBoxCaption.Size = new System.Drawing.Size(200, 22);
            // 
            // labelNullText
            // 
            this.labelNullText.Location = new System.Drawing.Point(20, 40);
            this.labelNullText.Name = "labelNullText";
            this.labelNullText.Size = new System.Drawing.Size(168, 18);
            this.labelNullText.Text = "Text of empty cells:";
            // 
            // textBoxNullText
            // 
            this.textBoxNullText.Location = new System.Drawing.Point(188, 36);
            this.textBoxNullText.Name = "textBoxNullText";
            this.textBoxNullText.Size = new System.Drawing.Size(200, 22);
            // 
            // labelTabNavigation
            // 
            this.labelTabNavigation.Location = new System.Drawing.Point(20, 66);
            this.labelTabNavigation.Name = "labelTabNavigation";
            this.labelTabNavigation.Size = new System.Drawing.Size(168, 18);
            this.labelTabNavigation.Text = "Tab key moves to:";
            // 
            // comboBoxTabNavigation
            // 
            this.comboBoxTabNavigation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTabNavigation.Location = new System.Drawing.Point(188, 62);
            this.comboBoxTabNavigation.Name = "comboBoxTabNavigation";
            this.comboBoxTabNavigation.Size = new System.Drawing.Size(200, 22);
            // 
            // labelUpdateMode
            // 
            this.labelUpdateMode.Location = new System.Drawing.Point(20, 92);
            this.labelUpdateMode.Name = "labelUpdateMode";
            this.labelUpdateMode.Size = new System.Drawing.Size(168, 18);
            this.labelUpdateMode.Text = "Update mode:";
            // 
            // comboBoxUpdateMode
            // 
            this.comboBoxUpdateMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUpdateMode.Location = new System.Drawing.Point(188, 88);
            this.comboBoxUpdateMode.Name = "comboBoxUpdateMode";
            this.comboBoxUpdateMode.Size = new System.Drawing.Size(200, 22);
            // 
            // labelInterBandSpacing
            // 
            this.labelInterBandSpacing.Location = new System.Drawing.Point(20, 118);
            this.labelInterBandSpacing.Name = "labelInterBandSpacing";
            this.labelInterBandSpacing.Size = new System.Drawing.Size(168, 18);
            this.labelInterBandSpacing.Text = "Space between bands:";
            // 
            // upDownInterBandSpacing
            // 
            this.upDownInterBandSpacing.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownInterBandSpacing.Location = new System.Drawing.Point(188, 114);
            this.upDownInterBandSpacing.Name = "upDownInterBandSpacing";
            this.upDownInterBandSpacing.Size = new System.Drawing.Size(80, 22);
            // 
            // labelMaxScrollRegions
            // 
            this.labelMaxScrollRegions.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelMaxScrollRegions.Location = new System.Drawing.Point(8, 144);
            this.labelMaxScrollRegions.Name = "labelMaxScrollRegions";
            this.labelMaxScrollRegions.Size = new System.Drawing.Size(380, 18);
            this.labelMaxScrollRegions.Text = "Maximum scroll regions:";
            // 
            // labelMaxRowScrollRegions
            // 
            this.labelMaxRowScrollRegions.Location = new System.Drawing.Point(20, 170);
            this.labelMaxRowScrollRegions.Name = "labelMaxRowScrollRegions";
            this.labelMaxRowScrollRegions.Size = new System.Drawing.Size(168, 18);
            this.labelMaxRowScrollRegions.Text = "Row regions:";
            // 
            // upDownMaxRowScrollRegions
            // 
            this.upDownMaxRowScrollRegions.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownMaxRowScrollRegions.Location = new System.Drawing.Point(188, 166);
            this.upDownMaxRowScrollRegions.Name = "upDownMaxRowScrollRegions";
            this.upDownMaxRowScrollRegions.Size = new System.Drawing.Size(80, 22);
            // 
            // labelMaxColScrollRegions
            // 
            this.labelMaxColScrollRegions.Location = new System.Drawing.Point(20, 196);
            this.labelMaxColScrollRegions.Name = "labelMaxColScrollRegions";
            this.labelMaxColScrollRegions.Size = new System.Drawing.Size(168, 18);
            this.labelMaxColScrollRegions.Text = "Column regions:";
            // 
            // upDownMaxColScrollRegions
            // 
            this.upDownMaxColScrollRegions.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownMaxColScrollRegions.Location = new System.Drawing.Point(188, 192);
            this.upDownMaxColScrollRegions.Name = "upDownMaxColScrollRegions";
            this.upDownMaxColScrollRegions.Size = new System.Drawing.Size(80, 22);
            this.upDownMaxColScrollRegions.ValueChanged += new System.EventHandler(this.upDownMaxColScrollRegions_ValueChanged);
            // 
            // labelSelectionType
            // 
            this.labelSelectionType.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelSelectionType.Location = new System.Drawing.Point(8, 8);
            this.labelSelectionType.Name = "labelSelectionType";
            this.labelSelectionType.Size = new System.Drawing.Size(380, 18);
            this.labelSelectionType.Text = "Selection:";
            // 
            // labelSelectTypeGroupByRow
            // 
            this.labelSelectTypeGroupByRow.Location = new System.Drawing.Point(20, 32);
            this.labelSelectTypeGroupByRow.Name = "labelSelectTypeGroupByRow";
            this.labelSelectTypeGroupByRow.Size = new System.Drawing.Size(168, 18);
            this.labelSelectTypeGroupByRow.Text = "Group-by rows:";
            // 
            // comboBoxSelectTypeGroupByRow
            // 
            this.comboBoxSelectTypeGroupByRow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectTypeGroupByRow.Location = new System.Drawing.Point(188, 28);
            this.comboBoxSelectTypeGroupByRow.Name = "comboBoxSelectTypeGroupByRow";
            this.comboBoxSelectTypeGroupByRow.Size = new System.Drawing.Size(200, 22);
            // 
            // labelSelectTypeRow
            // 
            this.labelSelectTypeRow.Location = new System.Drawing.Point(20, 56);
            this.labelSelectTypeRow.Name = "labelSelectTypeRow";
            this.labelSelectTypeRow.Size = new System.Drawing.Size(168, 18);
            this.labelSelectTypeRow.Text = "Rows:";
            // 
            // comboBoxSelectTypeRow
            // 
            this.comboBoxSelectTypeRow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectTypeRow.Location = new System.Drawing.Point(188, 52);
            this.comboBoxSelectTypeRow.Name = "comboBoxSelectTypeRow";
            this.comboBoxSelectTypeRow.Size = new System.Drawing.Size(200, 22);
            // 
            // labelSelectTypeColumn
            // 
            this.labelSelectTypeColumn.Location = new System.Drawing.Point(20, 80);
            this.labelSelectTypeColumn.Name = "labelSelectTypeColumn";
            this.labelSelectTypeColumn.Size = new System.Drawing.Size(168, 18);
            this.labelSelectTypeColumn.Text = "Columns:";
            // 
            // comboBoxSelectTypeColumn
            // 
            this.comboBoxSelectTypeColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectTypeColumn.Location = new System.Drawing.Point(188, 76);
            this.comboBoxSelectTypeColumn.Name = "comboBoxSelectTypeColumn";
            this.comboBoxSelectTypeColumn.Size = new System.Drawing.Size(200, 22);
            // 
            // labelSelectTypeCell
            // 
            this.labelSelectTypeCell.Location = new System.Drawing.Point(20, 104);
            this.labelSelectTypeCell.Name = "labelSelectTypeCell";
            this.labelSelectTypeCell.Size = new System.Drawing.Size(168, 18);
            this.labelSelectTypeCell.Text = "Cells:";
            // 
            // comboBoxSelectTypeCell
            // 
            this.comboBoxSelectTypeCell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectTypeCell.Location = new System.Drawing.Point(188, 100);
            this.comboBoxSelectTypeCell.Name = "comboBoxSelectTypeCell";
            this.comboBoxSelectTypeCell.Size = new System.Drawing.Size(200, 22);
            // 
            // labelModifications
            // 
            this.labelModifications.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelModifications.Location = new System.Drawing.Point(8, 128);
            this.labelModifications.Name = "labelModifications";
            this.labelModifications.Size = new System.Drawing.Size(380, 18);
            this.labelModifications.Text = "Editing:";
            // 
            // checkBoxAllowUpdate
            // 
            this.checkBoxAllowUpdate.ThreeState = true;
            this.checkBoxAllowUpdate.Location = new System.Drawing.Point(20, 148);
            this.checkBoxAllowUpdate.Name = "checkBoxAllowUpdate";
            this.checkBoxAllowUpdate.Size = new System.Drawing.Size(368, 22);
            this.checkBoxAllowUpdate.Text = "Allow changes";
            // 
            // checkBoxAllowDelete
            // 
            this.checkBoxAllowDelete.ThreeState = true;
            this.checkBoxAllowDelete.Location = new System.Drawing.Point(20, 172);
            this.checkBoxAllowDelete.Name = "checkBoxAllowDelete";
            this.checkBoxAllowDelete.Size = new System.Drawing.Size(368, 22);
            this.checkBoxAllowDelete.Text = "Allow deleting rows";
            // 
            // labelAddNew
            // 
            this.labelAddNew.Location = new System.Drawing.Point(20, 200);
            this.labelAddNew.Name = "labelAddNew";
            this.labelAddNew.Size = new System.Drawing.Size(168, 18);
            this.labelAddNew.Text = "Adding rows:";
            // 
            // comboAddNew
            // 
            this.comboAddNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAddNew.Location = new System.Drawing.Point(188, 196);
            this.comboAddNew.Name = "comboAddNew";
            this.comboAddNew.Size = new System.Drawing.Size(200, 22);
            // 
            // labelToolTips
            // 
            this.labelToolTips.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelToolTips.Location = new System.Drawing.Point(8, 224);
            this.labelToolTips.Name = "labelToolTips";
            this.labelToolTips.Size = new System.Drawing.Size(380, 18);
            this.labelToolTips.Text = "Tool tips:";
            // 
            // checkBoxTipStyleRowConnector
            // 
            this.checkBoxTipStyleRowConnector.ThreeState = true;
            this.checkBoxTipStyleRowConnector.Location = new System.Drawing.Point(20, 244);
            this.checkBoxTipStyleRowConnector.Name = "checkBoxTipStyleRowConnector";
            this.checkBoxTipStyleRowConnector.Size = new System.Drawing.Size(368, 22);
            this.checkBoxTipStyleRowConnector.Text = "Row connectors";
            // 
            // checkBoxTipStyleScroll
            // 
            this.checkBoxTipStyleScroll.ThreeState = true;
            this.checkBoxTipStyleScroll.Location = new System.Drawing.Point(20, 268);
            this.checkBoxTipStyleScroll.Name = "checkBoxTipStyleScroll";
            this.checkBoxTipStyleScroll.Size = new System.Drawing.Size(368, 22);
            this.checkBoxTipStyleScroll.Text = "Scrolling";
            // 
            // checkBoxTipStyleCell
            // 
            this.checkBoxTipStyleCell.ThreeState = true;
            this.checkBoxTipStyleCell.Location = new System.Drawing.Point(20, 292);
            this.checkBoxTipStyleCell.Name = "checkBoxTipStyleCell";
            this.checkBoxTipStyleCell.Size = new System.Drawing.Size(368, 22);
            this.checkBoxTipStyleCell.Text = "Cells";
            // 
            // labelGroupByBoxPrompt
            // 
            this.labelGroupByBoxPrompt.Location = new System.Drawing.Point(20, 14);
            this.labelGroupByBoxPrompt.Name = "labelGroupByBoxPrompt";
            this.labelGroupByBoxPrompt.Size = new System.Drawing.Size(168, 18);
            this.labelGroupByBoxPrompt.Text = "Group-by box prompt:";
            // 
            // textBoxGroupByBoxPrompt
            // 
            this.textBoxGroupByBoxPrompt.Location = new System.Drawing.Point(188, 10);
            this.textBoxGroupByBoxPrompt.Name = "textBoxGroupByBoxPrompt";
            this.textBoxGroupByBoxPrompt.Size = new System.Drawing.Size(200, 22);
            // 
            // labelGroupByShowBandLabels
            // 
            this.labelGroupByShowBandLabels.Location = new System.Drawing.Point(20, 40);
            this.labelGroupByShowBandLabels.Name = "labelGroupByShowBandLabels";
            this.labelGroupByShowBandLabels.Size = new System.Drawing.Size(168, 18);
            this.labelGroupByShowBandLabels.Text = "Band labels:";
            // 
            // comboBoxShowGroupByBandLabels
            // 
            this.comboBoxShowGroupByBandLabels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxShowGroupByBandLabels.Location = new System.Drawing.Point(188, 36);
            this.comboBoxShowGroupByBandLabels.Name = "comboBoxShowGroupByBandLabels";
            this.comboBoxShowGroupByBandLabels.Size = new System.Drawing.Size(200, 22);
            // 
            // labelGroupByColumnsDescriptionMask
            // 
            this.labelGroupByColumnsDescriptionMask.Location = new System.Drawing.Point(20, 66);
            this.labelGroupByColumnsDescriptionMask.Name = "labelGroupByColumnsDescriptionMask";
            this.labelGroupByColumnsDescriptionMask.Size = new System.Drawing.Size(168, 18);
            this.labelGroupByColumnsDescriptionMask.Text = "Group-by row text:";
            // 
            // comboBoxGroupByColumnsDescMask
            // 
            this.comboBoxGroupByColumnsDescMask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBoxGroupByColumnsDescMask.Location = new System.Drawing.Point(188, 62);
            this.comboBoxGroupByColumnsDescMask.Name = "comboBoxGroupByColumnsDescMask";
            this.comboBoxGroupByColumnsDescMask.Size = new System.Drawing.Size(200, 22);
            // 
            // labelGroupByRowPadding
            // 
            this.labelGroupByRowPadding.Location = new System.Drawing.Point(20, 92);
            this.labelGroupByRowPadding.Name = "labelGroupByRowPadding";
            this.labelGroupByRowPadding.Size = new System.Drawing.Size(168, 18);
            this.labelGroupByRowPadding.Text = "Group-by row padding:";
            // 
            // upDownGroupByRowPadding
            // 
            this.upDownGroupByRowPadding.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownGroupByRowPadding.Location = new System.Drawing.Point(188, 88);
            this.upDownGroupByRowPadding.Name = "upDownGroupByRowPadding";
            this.upDownGroupByRowPadding.Size = new System.Drawing.Size(80, 22);
            // 
            // checkBoxGroupByColumnsHidden
            // 
            this.checkBoxGroupByColumnsHidden.ThreeState = true;
            this.checkBoxGroupByColumnsHidden.Location = new System.Drawing.Point(20, 114);
            this.checkBoxGroupByColumnsHidden.Name = "checkBoxGroupByColumnsHidden";
            this.checkBoxGroupByColumnsHidden.Size = new System.Drawing.Size(368, 22);
            this.checkBoxGroupByColumnsHidden.Text = "Hide grouped columns";
            // 
            // labelRowSpacing
            // 
            this.labelRowSpacing.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelRowSpacing.Location = new System.Drawing.Point(8, 14);
            this.labelRowSpacing.Name = "labelRowSpacing";
            this.labelRowSpacing.Size = new System.Drawing.Size(380, 18);
            this.labelRowSpacing.Text = "Row spacing:";
            // 
            // labelRowSpacingBefore
            // 
            this.labelRowSpacingBefore.Location = new System.Drawing.Point(20, 40);
            this.labelRowSpacingBefore.Name = "labelRowSpacingBefore";
            this.labelRowSpacingBefore.Size = new System.Drawing.Size(168, 18);
            this.labelRowSpacingBefore.Text = "Before a row:";
            // 
            // upDownRowSpacingBefore
            // 
            this.upDownRowSpacingBefore.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownRowSpacingBefore.Location = new System.Drawing.Point(188, 36);
            this.upDownRowSpacingBefore.Name = "upDownRowSpacingBefore";
            this.upDownRowSpacingBefore.Size = new System.Drawing.Size(80, 22);
            // 
            // labelRowSpacingAfter
            // 
            this.labelRowSpacingAfter.Location = new System.Drawing.Point(20, 66);
            this.labelRowSpacingAfter.Name = "labelRowSpacingAfter";
            this.labelRowSpacingAfter.Size = new System.Drawing.Size(168, 18);
            this.labelRowSpacingAfter.Text = "After a row:";
            // 
            // upDownRowSpacingAfter
            // 
            this.upDownRowSpacingAfter.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownRowSpacingAfter.Location = new System.Drawing.Point(188, 62);
            this.upDownRowSpacingAfter.Name = "upDownRowSpacingAfter";
            this.upDownRowSpacingAfter.Size = new System.Drawing.Size(80, 22);
            // 
            // labelRowSizing
            // 
            this.labelRowSizing.Location = new System.Drawing.Point(20, 92);
            this.labelRowSizing.Name = "labelRowSizing";
            this.labelRowSizing.Size = new System.Drawing.Size(168, 18);
            this.labelRowSizing.Text = "Row sizing:";
            // 
            // comboBoxRowSizing
            // 
            this.comboBoxRowSizing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRowSizing.Location = new System.Drawing.Point(188, 88);
            this.comboBoxRowSizing.Name = "comboBoxRowSizing";
            this.comboBoxRowSizing.Size = new System.Drawing.Size(200, 22);
            // 
            // labelRowSizingArea
            // 
            this.labelRowSizingArea.Location = new System.Drawing.Point(20, 118);
            this.labelRowSizingArea.Name = "labelRowSizingArea";
            this.labelRowSizingArea.Size = new System.Drawing.Size(168, 18);
            this.labelRowSizingArea.Text = "Sizing area:";
            // 
            // comboBoxRowSizingArea
            // 
            this.comboBoxRowSizingArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRowSizingArea.Location = new System.Drawing.Point(188, 114);
            this.comboBoxRowSizingArea.Name = "comboBoxRowSizingArea";
            this.comboBoxRowSizingArea.Size = new System.Drawing.Size(200, 22);
            // 
            // labelRowSizingAutoMaxLines
            // 
            this.labelRowSizingAutoMaxLines.Location = new System.Drawing.Point(20, 144);
            this.labelRowSizingAutoMaxLines.Name = "labelRowSizingAutoMaxLines";
            this.labelRowSizingAutoMaxLines.Size = new System.Drawing.Size(168, 18);
            this.labelRowSizingAutoMaxLines.Text = "Most lines when auto-sized:";
            // 
            // upDownRowSizingAutoMaxLines
            // 
            this.upDownRowSizingAutoMaxLines.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownRowSizingAutoMaxLines.Location = new System.Drawing.Point(188, 140);
            this.upDownRowSizingAutoMaxLines.Name = "upDownRowSizingAutoMaxLines";
            this.upDownRowSizingAutoMaxLines.Size = new System.Drawing.Size(80, 22);
            // 
            // labelDefaultRowHeight
            // 
            this.labelDefaultRowHeight.Location = new System.Drawing.Point(20, 170);
            this.labelDefaultRowHeight.Name = "labelDefaultRowHeight";
            this.labelDefaultRowHeight.Size = new System.Drawing.Size(168, 18);
            this.labelDefaultRowHeight.Text = "Row height:";
            // 
            // upDownDefaultRowHeight
            // 
            this.upDownDefaultRowHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownDefaultRowHeight.Location = new System.Drawing.Point(188, 166);
            this.upDownDefaultRowHeight.Name = "upDownDefaultRowHeight";
            this.upDownDefaultRowHeight.Size = new System.Drawing.Size(80, 22);
            // 
            // labelMaxSelectedRows
            // 
            this.labelMaxSelectedRows.Location = new System.Drawing.Point(20, 196);
            this.labelMaxSelectedRows.Name = "labelMaxSelectedRows";
            this.labelMaxSelectedRows.Size = new System.Drawing.Size(168, 18);
            this.labelMaxSelectedRows.Text = "Most selected rows:";
            // 
            // upDownMaxSelectedRows
            // 
            this.upDownMaxSelectedRows.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownMaxSelectedRows.Location = new System.Drawing.Point(188, 192);
            this.upDownMaxSelectedRows.Name = "upDownMaxSelectedRows";
            this.upDownMaxSelectedRows.Size = new System.Drawing.Size(80, 22);
            // 
            // checkBoxRowSelectors
            // 
            this.checkBoxRowSelectors.ThreeState = true;
            this.checkBoxRowSelectors.Location = new System.Drawing.Point(20, 218);
            this.checkBoxRowSelectors.Name = "checkBoxRowSelectors";
            this.checkBoxRowSelectors.Size = new System.Drawing.Size(368, 22);
            this.checkBoxRowSelectors.Text = "Row selectors";
            // 
            // labelHeaderClickAction
            // 
            this.labelHeaderClickAction.Location = new System.Drawing.Point(20, 14);
            this.labelHeaderClickAction.Name = "labelHeaderClickAction";
            this.labelHeaderClickAction.Size = new System.Drawing.Size(168, 18);
            this.labelHeaderClickAction.Text = "Header click:";
            // 
            // comboBoxHeaderClickAction
            // 
            this.comboBoxHeaderClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHeaderClickAction.Location = new System.Drawing.Point(188, 10);
            this.comboBoxHeaderClickAction.Name = "comboBoxHeaderClickAction";
            this.comboBoxHeaderClickAction.Size = new System.Drawing.Size(200, 22);
            // 
            // labelAllowColumnMoving
            // 
            this.labelAllowColumnMoving.Location = new System.Drawing.Point(20, 40);
            this.labelAllowColumnMoving.Name = "labelAllowColumnMoving";
            this.labelAllowColumnMoving.Size = new System.Drawing.Size(168, 18);
            this.labelAllowColumnMoving.Text = "Moving columns:";
            // 
            // comboBoxAllowColumnMoving
            // 
            this.comboBoxAllowColumnMoving.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAllowColumnMoving.Location = new System.Drawing.Point(188, 36);
            this.comboBoxAllowColumnMoving.Name = "comboBoxAllowColumnMoving";
            this.comboBoxAllowColumnMoving.Size = new System.Drawing.Size(200, 22);
            // 
            // labelAllowColSizing
            // 
            this.labelAllowColSizing.Location = new System.Drawing.Point(20, 66);
            this.labelAllowColSizing.Name = "labelAllowColSizing";
            this.labelAllowColSizing.Size = new System.Drawing.Size(168, 18);
            this.labelAllowColSizing.Text = "Sizing columns:";
            // 
            // comboBoxAllowColSizing
            // 
            this.comboBoxAllowColSizing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAllowColSizing.Location = new System.Drawing.Point(188, 62);
            this.comboBoxAllowColSizing.Name = "comboBoxAllowColSizing";
            this.comboBoxAllowColSizing.Size = new System.Drawing.Size(200, 22);
            // 
            // labelAllowColSwapping
            // 
            this.labelAllowColSwapping.Location = new System.Drawing.Point(20, 92);
            this.labelAllowColSwapping.Name = "labelAllowColSwapping";
            this.labelAllowColSwapping.Size = new System.Drawing.Size(168, 18);
            this.labelAllowColSwapping.Text = "Swapping columns:";
            // 
            // comboBoxAllowColSwapping
            // 
            this.comboBoxAllowColSwapping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAllowColSwapping.Location = new System.Drawing.Point(188, 88);
            this.comboBoxAllowColSwapping.Name = "comboBoxAllowColSwapping";
            this.comboBoxAllowColSwapping.Size = new System.Drawing.Size(200, 22);
            // 
            // labelDefaultColWidth
            // 
            this.labelDefaultColWidth.Location = new System.Drawing.Point(20, 118);
            this.labelDefaultColWidth.Name = "labelDefaultColWidth";
            this.labelDefaultColWidth.Size = new System.Drawing.Size(168, 18);
            this.labelDefaultColWidth.Text = "Column width:";
            // 
            // upDownDefaultColWidth
            // 
            this.upDownDefaultColWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownDefaultColWidth.Location = new System.Drawing.Point(188, 114);
            this.upDownDefaultColWidth.Name = "upDownDefaultColWidth";
            this.upDownDefaultColWidth.Size = new System.Drawing.Size(80, 22);
            // 
            // labelGroupMoving
            // 
            this.labelGroupMoving.Location = new System.Drawing.Point(20, 144);
            this.labelGroupMoving.Name = "labelGroupMoving";
            this.labelGroupMoving.Size = new System.Drawing.Size(168, 18);
            this.labelGroupMoving.Text = "Moving groups:";
            // 
            // comboBoxAllowGroupMoving
            // 
            this.comboBoxAllowGroupMoving.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAllowGroupMoving.Location = new System.Drawing.Point(188, 140);
            this.comboBoxAllowGroupMoving.Name = "comboBoxAllowGroupMoving";
            this.comboBoxAllowGroupMoving.Size = new System.Drawing.Size(200, 22);
            // 
            // labelGroupSwapping
            // 
            this.labelGroupSwapping.Location = new System.Drawing.Point(20, 170);
            this.labelGroupSwapping.Name = "labelGroupSwapping";
            this.labelGroupSwapping.Size = new System.Drawing.Size(168, 18);
            this.labelGroupSwapping.Text = "Swapping groups:";
            // 
            // comboBoxAllowGroupSwapping
            // 
            this.comboBoxAllowGroupSwapping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAllowGroupSwapping.Location = new System.Drawing.Point(188, 166);
            this.comboBoxAllowGroupSwapping.Name = "comboBoxAllowGroupSwapping";
            this.comboBoxAllowGroupSwapping.Size = new System.Drawing.Size(200, 22);
            // 
            // labelCellClickAction
            // 
            this.labelCellClickAction.Location = new System.Drawing.Point(20, 14);
            this.labelCellClickAction.Name = "labelCellClickAction";
            this.labelCellClickAction.Size = new System.Drawing.Size(168, 18);
            this.labelCellClickAction.Text = "Cell click:";
            // 
            // comboBoxCellClickAction
            // 
            this.comboBoxCellClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCellClickAction.Location = new System.Drawing.Point(188, 10);
            this.comboBoxCellClickAction.Name = "comboBoxCellClickAction";
            this.comboBoxCellClickAction.Size = new System.Drawing.Size(200, 22);
            // 
            // labelCellPadding
            // 
            this.labelCellPadding.Location = new System.Drawing.Point(20, 40);
            this.labelCellPadding.Name = "labelCellPadding";
            this.labelCellPadding.Size = new System.Drawing.Size(168, 18);
            this.labelCellPadding.Text = "Cell padding:";
            // 
            // upDownCellPadding
            // 
            this.upDownCellPadding.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownCellPadding.Location = new System.Drawing.Point(188, 36);
            this.upDownCellPadding.Name = "upDownCellPadding";
            this.upDownCellPadding.Size = new System.Drawing.Size(80, 22);
            // 
            // labelCellSpacing
            // 
            this.labelCellSpacing.Location = new System.Drawing.Point(20, 66);
            this.labelCellSpacing.Name = "labelCellSpacing";
            this.labelCellSpacing.Size = new System.Drawing.Size(168, 18);
            this.labelCellSpacing.Text = "Cell spacing:";
            // 
            // upDownCellSpacing
            // 
            this.upDownCellSpacing.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownCellSpacing.Location = new System.Drawing.Point(188, 62);
            this.upDownCellSpacing.Name = "upDownCellSpacing";
            this.upDownCellSpacing.Size = new System.Drawing.Size(80, 22);
            // 
            // labelMaxSelectedCells
            // 
            this.labelMaxSelectedCells.Location = new System.Drawing.Point(20, 92);
            this.labelMaxSelectedCells.Name = "labelMaxSelectedCells";
            this.labelMaxSelectedCells.Size = new System.Drawing.Size(168, 18);
            this.labelMaxSelectedCells.Text = "Most selected cells:";
            // 
            // upDownMaxSelectedCells
            // 
            this.upDownMaxSelectedCells.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.upDownMaxSelectedCells.Location = new System.Drawing.Point(188, 88);
            this.upDownMaxSelectedCells.Name = "upDownMaxSelectedCells";
            this.upDownMaxSelectedCells.Size = new System.Drawing.Size(80, 22);
            // 
            // checkBoxCellMultiline
            // 
            this.checkBoxCellMultiline.ThreeState = true;
            this.checkBoxCellMultiline.Location = new System.Drawing.Point(20, 114);
            this.checkBoxCellMultiline.Name = "checkBoxCellMultiline";
            this.checkBoxCellMultiline.Size = new System.Drawing.Size(368, 22);
            this.checkBoxCellMultiline.Text = "Multi-line cells";
            // 
            // UltraGridInitializationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(640, 460);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UltraGridInitializationWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UltraGrid Setup Wizard";
            this.Controls.Add(this.panelOuter);
            this.Controls.Add(this.panelNavigation);
            this.Load += new System.EventHandler(this.UltraGridInitializationWizard_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
