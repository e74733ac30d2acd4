/*
 * Lets the user edit a list of decimal values in a grid bound to a typed data table. Load fills
 * numbered rows 1..n from InputDecimals. The key handlers add blank rows on Tab or Enter and start
 * editing on the first typed character. The two delete handlers share _iNextCur to move focus to
 * the row above a deletion. The OK click rebuilds InputDecimals from the table, dropping an empty
 * last row and turning other empty cells into 0. When the table has no rows, or the user cancels,
 * InputDecimals keeps what the caller set.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace eMetaEdit2
{
    /// <summary>
    /// Dialog that edits a list of decimals. The caller sets InputDecimals before showing it and
    /// reads it back after OK.
    /// </summary>
    public class FrmDecimalCollection : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        /// <summary>
        /// Typed dataset behind the grid. Its Decimals table is where Load writes, where the key
        /// and delete handlers add and renumber rows, and where OK reads.
        /// </summary>
        private DsFrmDecimalCollection dsFrmDecimalCollection1;

        #region InputDecimals[]プロパティ

        /// <summary>
        /// 入力値を受け渡しするプロパティ
        /// </summary>
        public decimal[] InputDecimals
        {
            get
            {
                return _InputDecimals;
            }
            set
            {
                _InputDecimals = value;
            }
        }
        /// <summary>
        /// Stays null until the caller sets it; Load treats null the same as an empty array.
        /// </summary>
        private decimal[] _InputDecimals = null;
        #endregion

        private System.ComponentModel.Container components = null;

        // グリッドで削除した後のアクティブにすべき行
        private int _iNextCur = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FrmDecimalCollection()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Decimals", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("順番号");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("値");
            this.panel2 = new System.Windows.Forms.Panel();
            this._grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsFrmDecimalCollection1 = new eMetaEdit2.DsFrmDecimalCollection();
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFrmDecimalCollection1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this._grid);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(560, 430);
            this.panel2.TabIndex = 4;
            // 
            // _grid
            // 
            this._grid.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this._grid.DataMember = "Decimals";
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            appearance1.TextHAlign = Infragistics.Win.HAlign.Center;
            ultraGridColumn1.CellAppearance = appearance1;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn1.AutoEdit = false;
            ultraGridColumn1.TabStop = false;
            ultraGridColumn1.Width = 217;
            ultraGridColumn2.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn2.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn2.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridColumn2.Width = 302;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            ultraGridBand1.AddButtonCaption = "文字列入力";
            this._grid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this._grid.DataSource = this.dsFrmDecimalCollection1;
            this._grid.DisplayLayout.AutoFitColumns = true;
            this._grid.DisplayLayout.GroupByBox.Prompt = "グループ分けしたい列ヘッダをここにドラッグしてください。";
            this._grid.DisplayLayout.AddNewBox.Prompt = "追加...";
            this._grid.DisplayLayout.Override.NullText = "";
            this._grid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
            this._grid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grid.ExitEditModeOnLeave = false;
            this._grid.Location = new System.Drawing.Point(0, 0);
            this._grid.Name = "_grid";
            this._grid.Size = new System.Drawing.Size(556, 426);
            this._grid.TabIndex = 0;
            this._grid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
            this._grid.AfterRowsDeleted += new System.EventHandler(this._grid_AfterRowsDeleted);
            this._grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this._grid_KeyDown);
            this._grid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._grid_KeyPress);
            this._grid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this._grid_BeforeRowsDeleted);
            this._grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this._grid_KeyUp);
            // 
            // dsFrmDecimalCollection1
            // 
            this.dsFrmDecimalCollection1.DataSetName = "DsFrmDecimalCollection";
            this.dsFrmDecimalCollection1.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._btnCancel);
            this.panel1.Controls.Add(this._btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 390);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(560, 40);
            this.panel1.TabIndex = 3;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(476, 8);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(388, 8);
            this._btnOK.Name = "_btnOK";
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // FrmDecimalCollection
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(560, 430);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "FrmDecimalCollection";
            this.Text = "Decimalコレクション編集";
            this.Load += new System.EventHandler(this.FrmDecimalCollection_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFrmDecimalCollection1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 新規行追加
        /// </summary>
        private void AddNewRow()
        {
            DsFrmDecimalCollection.DecimalsDataTable dt;

            dt = this.dsFrmDecimalCollection1.Decimals;
            // NewDecimalsRow only creates a detached row. It appears in the table and grid once
            // AddDecimalsRow runs at the end.
            DsFrmDecimalCollection.DecimalsRow dr = dt.NewDecimalsRow();
            if (dt.Rows.Count > 0)
            {
                // Uses the last row's number plus one and relies on the renumbering after deletion
                // keeping numbers 1..n. With rows 1 to 3, the new row gets 4.
                dr.順番号 = dt[dt.Rows.Count - 1].順番号 + 1;
            }
            else
            {
                dr.順番号 = 1;
            }
            dt.AddDecimalsRow(dr);
        }

        private void _grid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Shift、Ctrl、Alt押下時は処理しない
            if (e.Shift)
                return;
            if (e.Control)
                return;
            if (e.Alt)
                return;

            // Only Tab or Enter with no modifier key can add a row, so Shift+Tab on the last row
            // leaves the list unchanged.
            if ((e.KeyCode == System.Windows.Forms.Keys.Tab) || (e.KeyCode == System.Windows.Forms.Keys.Enter))
            {
                // アクティブセルが最終行の場合
                if (_grid.ActiveCell != null)
                {
                    // Tab or Enter on the last row appends a blank row for the cursor to move
                    // into.
                    if (_grid.ActiveCell.Row.HasNextSibling() == false)
                    {
                        AddNewRow();
                    }
                }
            }
        }

        /// <summary>
        /// Enter while editing ends edit mode and keeps the cell active. A letter or digit outside
        /// edit mode starts editing. Other characters, and every key while no cell is active, are
        /// left to the grid.
        /// </summary>
        private void _grid_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (_grid.ActiveCell == null)
            {
                return;
            }
            if (_grid.ActiveCell.IsInEditMode)
            {
				// 編集状態の場合
                if (e.KeyChar == Convert.ToChar(13))
                {
                    // Convert.ToChar(13) is the carriage return that Enter produces.
                    _grid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
                    return;
                }
            }
            else
            {
				// 編集状態ではない場合
				if (Char.IsLetterOrDigit(e.KeyChar))
				{
                    if (_grid.ActiveCell.IsInEditMode == false)
                    {
                        // The first letter or digit typed opens the editor and is written into the
                        // cell, so the keystroke is not lost.
                        _grid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
                        string s = "";
                        s += e.KeyChar;
                        // SelText puts the typed character in place of the editor's current
                        // selection, so the cell starts with that one character.
                        _grid.ActiveCell.SelText = s;
                    }
				}
            }
        }

        private void _grid_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Depends on _grid_BeforeRowsDeleted having stored the target row in _iNextCur for this
        /// same deletion.
        /// </summary>
        private void _grid_AfterRowsDeleted(object sender, System.EventArgs e)
        {
            int iRow = _grid.Rows.Count;

            // Keeps the numbers 1..n after a deletion, which AddNewRow depends on.
            for (int i = 0; i < iRow; i++)
            {
                // For example, deleting row 3 of rows 1 to 5 leaves 1, 2, 4, 5, which becomes 1,
                // 2, 3, 4.
                _grid.Rows[i].Cells[0].Value = i + 1;
            }

            // The grid is never left empty. A blank row is added and becomes the row to activate.
            if (iRow < 1)
            {
                AddNewRow();
                _iNextCur = 0;
            }

            if (_iNextCur > -1)
            {
                // Clamps to the last row when the target lies past the end.
                if (_iNextCur >= _grid.Rows.Count)
                {
                    _iNextCur = _grid.Rows.Count - 1;
                }
                // Cells[1] is the value column, because the number column is disabled.
                _grid.ActiveCell = _grid.Rows[_iNextCur].Cells[1];
            }

            // The grid's UpdateMode is OnUpdate, so this call commits the renumbered cells and any
            // new row to the data table.
            _grid.UpdateData();

            // Lets pending window messages run before the repaint calls below.
            Application.DoEvents();

            // Refresh, Invalidate(true) and Update together repaint the grid and its child
            // controls immediately.
            _grid.Refresh();
            _grid.Invalidate(true);
            _grid.Update();
        }

        /// <summary>
        /// 行削除前に動く処理
        /// </summary>
        private void _grid_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {
            _iNextCur = -1; // -1は次にアクティブとなる行がないことを意味する
            // Takes the lowest deleted index minus one, the row above the deleted block. Deleting
            // indexes 2 and 4 gives 1; deleting index 0 gives -1, and then no row is activated.
            if (e.Rows.Length > 0)
            {
                _iNextCur = e.Rows[0].Index;
                for (int i = 1; i < e.Rows.Length; i++)
                {
                    if (_iNextCur > e.Rows[i].Index)
                    {
                        _iNextCur = e.Rows[i].Index;
                    }
                }
                _iNextCur--;
            }
        }

        /// <summary>
        /// 初期データをセルに表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmDecimalCollection_Load(object sender, System.EventArgs e)
        {
            // Brings the dialog to the front before the grid is filled and takes focus.
            Activate();

            // Null or empty input still gets one blank row, which activating Rows[0] below needs.
            if (this.InputDecimals == null || this.InputDecimals.Length == 0)
            {
                // 新規行追加
                AddNewRow();
            }
            else
            {
                DsFrmDecimalCollection.DecimalsDataTable dt = this.dsFrmDecimalCollection1.Decimals;

                int iInput = this.InputDecimals.Length;
                for (int i = 0; i < iInput; i++)
                {
                    DsFrmDecimalCollection.DecimalsRow dr = dt.NewDecimalsRow();
                    dr.順番号 = i + 1;
                    // Every loaded row gets a value, so OK never mistakes a loaded last row for a
                    // blank one.
                    dr.値 = this.InputDecimals[i];
                    dt.AddDecimalsRow(dr);
                }
            }

            // Selecting the grid gives it keyboard focus, so typing goes to the key handlers. The
            // user starts in the value cell of the first row.
            _grid.Select();
            _grid.Refresh();
            _grid.Rows[0].Cells[1].Activate();
        }

        /// <summary>
        /// ＯＫボタン処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnOK_Click(object sender, System.EventArgs e)
        {
            // Commits a cell still being edited before the table is read.
            _grid.UpdateData();
            // The OK button's DialogResult is OK, so the form closes once this handler returns,
            // with InputDecimals rebuilt.
            DsFrmDecimalCollection.DecimalsDataTable dt = dsFrmDecimalCollection1.Decimals;

            int iInput = dt.Rows.Count;
            if (iInput <= 0)
            {
                // Returning here skips the assignment, so InputDecimals keeps the array the caller
                // set, or null.
                return;
            }
            // A null last row is the blank row added by Tab or Enter and is dropped.
            if (dt[iInput - 1].Is値Null())
            {
                // For example, values 1.5 and 2 followed by an untouched row added by Tab give
                // iInput 2 and the result {1.5, 2}. Only one trailing empty row is dropped; an
                // empty row before it becomes 0.
                iInput--;
            }

            ArrayList oList = new ArrayList();
            for (int i = 0; i < iInput; i++)
            {
                // Empty values before the last row are returned as 0 rather than dropped.
                if (dt[i].Is値Null())
                {
                    oList.Add(new decimal(0));
                }
                else
                {
                    oList.Add(dt[i].値);
                }
            }
            // ToArray with typeof(decimal) builds a decimal array with one entry per kept row, in
            // grid order. It replaces the reference rather than changing the caller's array.
            this._InputDecimals = (decimal[])oList.ToArray(typeof(decimal));
        }
    }
}
