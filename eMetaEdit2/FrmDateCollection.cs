/*
 * Lets the user edit a list of dates, each with an optional type code, in a grid bound to a typed
 * data table. Load copies InputDatas into the table and numbers the rows 1..n. The key handlers
 * add blank rows and start editing on the first typed character. The two delete handlers share
 * _iNextCur so that, after renumbering, focus lands on the row above the deleted block. The OK
 * click commits pending edits and rebuilds InputDatas from the table, turning nulls back into
 * MainDoc.NullDate and "". Cancel has no handler, so InputDatas keeps whatever the caller set.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace eMetaEdit2
{
    /// <summary>
    /// Dialog that edits a list of typed dates. The caller sets InputDatas before showing it and
    /// reads it back after OK.
    /// </summary>
    public class FrmDateCollection : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;

        #region InputDatas[]プロパティ

        /// <summary>
        /// Typed dataset behind the grid. Its 日付入力 table is where Load writes, where the key and
        /// delete handlers add and renumber rows, and where OK reads.
        /// </summary>
        private DsFrmDateCollection dsFrmDateCollection1;

        /// <summary>
        /// 入力日付を受け渡しするプロパティ
        /// </summary>
        public InputType[] InputDatas
        {
            get
            {
                return _InputDatas;
            }
            set
            {
                _InputDatas = value;
            }
        }
        /// <summary>
        /// Stays null until the caller sets it; Load treats null the same as an empty array.
        /// </summary>
        private InputType[] _InputDatas = null;
        #endregion
        /// <summary>
        /// 個々の日付情報
        /// </summary>
        public class InputType
        {
            /// <summary>
            /// MainDoc.NullDate marks a row with no date. _sType holds a value-list code ("001" to
            /// "003"), or "" when no type was chosen.
            /// </summary>
            public DateTime _dt;
            public string _sType;
        }

        private System.ComponentModel.Container components = null;

        // グリッドで削除した後のアクティブにすべき行
        private int _iNextCur = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FrmDateCollection()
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("日付入力", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("順番号");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("日付");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("日付タイプ", -1, 20571938);
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(20571938);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this._grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsFrmDateCollection1 = new eMetaEdit2.DsFrmDateCollection();
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFrmDateCollection1)).BeginInit();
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
            this._grid.DataMember = "日付入力";
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            appearance1.TextHAlign = Infragistics.Win.HAlign.Center;
            ultraGridColumn1.CellAppearance = appearance1;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn1.AutoEdit = false;
            ultraGridColumn1.TabStop = false;
            ultraGridColumn1.Width = 150;
            ultraGridColumn2.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownCalendar;
            ultraGridColumn2.Width = 166;
            ultraGridColumn3.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridColumn3.Width = 203;
            ultraGridColumn3.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            ultraGridBand1.AddButtonCaption = "文字列入力";
            this._grid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this._grid.DataSource = this.dsFrmDateCollection1;
            this._grid.DisplayLayout.AutoFitColumns = true;
            valueListItem1.DataValue = "001";
            valueListItem1.DisplayText = "作成日";
            valueListItem2.DataValue = "002";
            valueListItem2.DisplayText = "刊行日";
            valueListItem3.DataValue = "003";
            valueListItem3.DisplayText = "改訂日";
            valueList1.ValueListItems.Add(valueListItem1);
            valueList1.ValueListItems.Add(valueListItem2);
            valueList1.ValueListItems.Add(valueListItem3);
            this._grid.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueList1});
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
            // dsFrmDateCollection1
            // 
            this.dsFrmDateCollection1.DataSetName = "DsFrmDateCollection";
            this.dsFrmDateCollection1.Locale = new System.Globalization.CultureInfo("en-US");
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
            // FrmDateCollection
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(560, 430);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "FrmDateCollection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "日付情報コレクション編集";
            this.Load += new System.EventHandler(this.FrmDateCollection_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFrmDateCollection1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
#endregion

        /// <summary>
        /// 新規行追加
        /// </summary>
        private void AddNewRow()
        {
            DsFrmDateCollection.日付入力DataTable dt;

            dt = this.dsFrmDateCollection1.日付入力;
            // New日付入力Row only creates a detached row. The row joins the table, and so appears in
            // the grid, only when Add日付入力Row runs at the end.
            DsFrmDateCollection.日付入力Row dr = dt.New日付入力Row();
            if (dt.Rows.Count > 0)
            {
                // Uses the last row's number plus one, so it relies on the numbers staying 1..n,
                // which the renumbering after deletion keeps. With rows 1 to 3, the new row gets
                // 4.
                dr.順番号 = dt[dt.Rows.Count - 1].順番号 + 1;
            }
            else
            {
                dr.順番号 = 1;
            }
            dt.Add日付入力Row(dr);
        }

        /// <summary>
        /// Only Tab or Enter with no Shift, Ctrl or Alt held can add a row, so Shift+Tab on the
        /// last row never grows the list.
        /// </summary>
        private void _grid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Shift、Ctrl、Alt押下時は処理しない
            if (e.Shift)
                return;
            if (e.Control)
                return;
            if (e.Alt)
                return;

            if ((e.KeyCode == System.Windows.Forms.Keys.Tab) || (e.KeyCode == System.Windows.Forms.Keys.Enter))
            {
                // アクティブセルが最終行の場合
                if (_grid.ActiveCell != null)
                {
                    // Tab or Enter on the last row appends a blank row so the cursor can move on
                    // into it.
                    if (_grid.ActiveCell.Row.HasNextSibling() == false)
                    {
                        AddNewRow();
                    }
                }
            }
        }

        /// <summary>
        /// Enter while editing ends edit mode and keeps the same cell active. A letter or digit
        /// outside edit mode starts editing. Other characters, and every key while no cell is
        /// active, are left to the grid.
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
                        // cell, so that keystroke is not lost.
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
        /// Reads the target row that _grid_BeforeRowsDeleted stored in _iNextCur for this same
        /// deletion. The renumbering, the optional blank row and the activation below all depend on
        /// that pairing.
        /// </summary>
        private void _grid_AfterRowsDeleted(object sender, System.EventArgs e)
        {
            int iRow = _grid.Rows.Count;

            // Renumbers the remaining rows 1..n so AddNewRow keeps producing the next number.
            for (int i = 0; i < iRow; i++)
            {
                // Writes go through the grid cells. For example, deleting row 2 of rows 1 to 4
                // leaves 1, 3, 4, which becomes 1, 2, 3.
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
                // Clamps to the last row, e.g. with 4 rows left a target of 5 becomes 3.
                if (_iNextCur >= _grid.Rows.Count)
                {
                    _iNextCur = _grid.Rows.Count - 1;
                }
                // Cells[1] is the date column, because the number column is disabled and cannot
                // take focus.
                _grid.ActiveCell = _grid.Rows[_iNextCur].Cells[1];
            }

            // The grid's UpdateMode is OnUpdate, so this call commits the renumbered cells and any
            // new row to the data table instead of holding them in the grid.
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
            // Takes the lowest deleted index and steps one up, so focus lands on the row above the
            // deleted block. Deleting indexes 3 and 5 gives 2; deleting index 0 gives -1, and then
            // no row is activated.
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
        private void FrmDateCollection_Load(object sender, System.EventArgs e)
        {
            // Brings the dialog to the front before the grid is filled and takes focus.
            Activate();

            // A null or empty list still gets one blank row, which the activation of Rows[0] below
            // needs.
            if (this.InputDatas == null || this.InputDatas.Length == 0)
            {
                // 新規行追加
                AddNewRow();
            }
            else
            {
                DsFrmDateCollection.日付入力DataTable dt = this.dsFrmDateCollection1.日付入力;

                int iInput = this.InputDatas.Length;
                for (int i = 0; i < iInput; i++)
                {
                    DsFrmDateCollection.日付入力Row dr = dt.New日付入力Row();
                    // Numbers follow the input order from 1, the same 1..n sequence that AddNewRow
                    // extends.
                    dr.順番号 = i + 1;

                    // MainDoc.NullDate becomes a DB null so the cell shows empty.
                    if (this.InputDatas[i]._dt == MainDoc.NullDate)
                    {
                        dr.Set日付Null();
                    }
                    else
                    {
                        dr.日付 = this.InputDatas[i]._dt;
                    }
                    // _sType is copied as given, so "" stays "" and is not a DB null. A loaded
                    // last row with no date and type "" is therefore kept by OK, while a blank row
                    // added by Tab or Enter is dropped.
                    dr.日付タイプ = this.InputDatas[i]._sType;
                    dt.Add日付入力Row(dr);
                }
            }

            // Selecting the grid gives it keyboard focus, so typing goes straight to the key
            // handlers above. The user starts in the date cell of the first row.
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
            // Commits any cell still being edited before the table is read.
            _grid.UpdateData();

            // The OK button's DialogResult is OK, so the form closes once this handler returns,
            // and InputDatas then holds the rebuilt list.
            DsFrmDateCollection.日付入力DataTable dt = dsFrmDateCollection1.日付入力;

            int iInput = dt.Rows.Count;

            // An empty table yields an empty array, never null.
            if (iInput <= 0)
            {
                this._InputDatas = new InputType[0];
                return;
            }

            // A last row with neither date nor type is the blank row added by Tab or Enter and is
            // dropped. Blank rows earlier in the list are kept.
            if (dt[iInput - 1].Is日付タイプNull() && dt[iInput - 1].Is日付Null())
            {
                // For example, with rows 1 to 3 where row 3 was added by Tab and left untouched,
                // iInput becomes 2 and two entries are returned.
                iInput--;
            }

            ArrayList oList = new ArrayList();

            for (int i = 0; i < iInput; i++)
            {
                InputType dsWork = new InputType();

                if (dt[i].Is日付Null())
                {
                    // A missing date goes back as MainDoc.NullDate and a missing type as "",
                    // matching how Load reads them.
                    dsWork._dt = MainDoc.NullDate;
                }
                else
                {
                    // The date is copied without its type, so date and type stay independent. A
                    // row with a date and no type returns a real date with "".
                    dsWork._dt = dt[i].日付;
                }
                if (dt[i].Is日付タイプNull())
                {
                    dsWork._sType = "";
                }
                else
                {
                    dsWork._sType = dt[i].日付タイプ;
                }
                oList.Add(dsWork);
            }

            // The list holds exactly iInput entries in grid order, so the result has one entry per
            // kept row.
            int iCount = oList.Count;

            // A new array replaces the reference; the array the caller passed in is not modified,
            // so the caller must read InputDatas again after OK.
            this._InputDatas = new InputType[iCount];

            for (int i = 0; i < iCount; i++)
            {
                _InputDatas[i] = (InputType)oList[i];
            }
        }
    }
}
