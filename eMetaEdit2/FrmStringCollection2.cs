/*
 * Dialog for editing a list of strings in a grid bound to a typed dataset table, where each row
 * holds a sequence number and a value. On load it copies InputStrings into the table, or adds one
 * blank row if there are none, and pressing Tab or Enter on the last row appends another blank
 * row. When rows are deleted, the remaining rows are renumbered and the active cell moves to the
 * row just above the deleted block; _iNextCur carries that position from BeforeRowsDeleted to
 * AfterRowsDeleted. OK commits the grid and writes the table's values back into InputStrings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using BZ;
using BZ.Text;

namespace eMetaEdit2
{
	/// <summary>
	/// FrmStringCollection2 の概要の説明です。
	/// </summary>
	public class FrmStringCollection2 : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinGrid.UltraGrid _grid;
		private Panel panel1;
		private Button _btnOK;
		private Button _btnCancel;
		private Panel panel2;
		private DsFrmStringCollection2 dsFrmStringCollection21;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Serves as both input and output: Load reads it, and the OK handler replaces it with the
		/// edited values, so after Cancel it still holds what the caller set.
		/// </summary>
		public string[] InputStrings
		{
			get
			{
				return _InputStrings;
			}
			set
			{
				_InputStrings = value;
			}
		}
		private string[] _InputStrings = null;

		/// <summary>
		/// Row index to activate after a deletion; -1 means no row is targeted. BeforeRowsDeleted
		/// sets it and AfterRowsDeleted reads it.
		/// </summary>
		private int	_iNextCur = -1;
		
		public FrmStringCollection2()
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("文字列入力", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("順番号");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("値");
			this._grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.dsFrmStringCollection21 = new eMetaEdit2.DsFrmStringCollection2();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsFrmStringCollection21)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _grid
			// 
			this._grid.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
			this._grid.DataMember = "文字列入力";
			this._grid.DataSource = this.dsFrmStringCollection21;
			// 
			// _grid.DisplayLayout
			// 
			this._grid.DisplayLayout.AddNewBox.Prompt = "追加...";
			this._grid.DisplayLayout.AutoFitColumns = true;
			ultraGridColumn3.AutoEdit = false;
			ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			appearance17.BackColor = System.Drawing.SystemColors.Control;
			appearance17.TextHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn3.CellAppearance = appearance17;
			ultraGridColumn3.TabStop = false;
			ultraGridColumn3.Width = 208;
			ultraGridColumn10.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn10.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn10.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
			ultraGridColumn10.Width = 311;
			ultraGridBand1.Columns.Add(ultraGridColumn3);
			ultraGridBand1.Columns.Add(ultraGridColumn10);
			this._grid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this._grid.DisplayLayout.GroupByBox.Prompt = "グループ分けしたい列ヘッダをここにドラッグしてください。";
			this._grid.DisplayLayout.Override.NullText = "";
			this._grid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
			this._grid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grid.ExitEditModeOnLeave = false;
			this._grid.Location = new System.Drawing.Point(0, 0);
			this._grid.Name = "_grid";
			this._grid.Size = new System.Drawing.Size(556, 386);
			this._grid.TabIndex = 0;
			this._grid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
			this._grid.AfterRowsDeleted += new System.EventHandler(this._grid_AfterRowsDeleted);
			this._grid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._grid_KeyPress);
			this._grid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this._grid_BeforeRowsDeleted);
			this._grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this._grid_KeyDown);
			this._grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this._grid_KeyUp);
			// 
			// dsFrmStringCollection21
			// 
			this.dsFrmStringCollection21.DataSetName = "DsFrmStringCollection2";
			this.dsFrmStringCollection21.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnCancel);
			this.panel1.Controls.Add(this._btnOK);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 390);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(560, 40);
			this.panel1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this._grid);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(560, 390);
			this.panel2.TabIndex = 2;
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
			// FrmStringCollection2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(560, 430);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "FrmStringCollection2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "文字列コレクション編集";
			this.Load += new System.EventHandler(this.FrmStringCollection2_Load);
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsFrmStringCollection21)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void AddNewRow()
		{
			DsFrmStringCollection2.文字列入力DataTable dataTable = dsFrmStringCollection21.文字列入力;
			DsFrmStringCollection2.文字列入力Row newRow = dataTable.New文字列入力Row();

			//順序番号の付与
			if (dataTable.Rows.Count > 0)
			{
				// The new number is the last row's number plus one, so rows numbered 1 to 3 give
				// 4. This relies on the contiguous numbering that AfterRowsDeleted restores.
				newRow.順番号 = dataTable[dataTable.Rows.Count-1].順番号 + 1;
			}
			else
			{
				newRow.順番号 = 1;
			}
			
			dataTable.Add文字列入力Row(newRow);
		}

		private void _grid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (_grid.ActiveCell == null)
			{
				return;
			}
			if (_grid.ActiveCell.IsInEditMode)
			{
				//改行は編集の終了
				if (e.KeyChar == '\r')
				{
					// While a cell is being edited, Enter commits the edit instead of leaving the
					// cell in edit mode.
					_grid.PerformAction( Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode );
				}
			}
			else
			{
				//英数字が入れば編集モードへ
				if (Char.IsLetterOrDigit(e.KeyChar))
				{
					// On a cell that is not being edited, typing a letter or digit enters edit
					// mode and puts that character at the selection, so the user can start typing
					// without clicking first.
					_grid.PerformAction( Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode );
					//入力された文字を入力
					string ch = "";
					ch += e.KeyChar;
					_grid.ActiveCell.SelText = ch;
				}
			}
		}

		private void _grid_KeyUp(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Acts only on plain Tab or Enter; if Shift, Control or Alt is held, the handler returns
		/// at once. A new blank row is added only when the active cell's row has no next sibling.
		/// </summary>
		private void _grid_KeyDown(object sender, KeyEventArgs e)
		{
			//シフトキーが押されていたら無視
			if (e.Shift)
			{
				return;
			}
			//コントロールキーが押されていたら無視
			if (e.Control)
			{
				return;
			}
			//アルトキーが押されていたら無視
			if (e.Alt)
			{
				return;
			}
			//Tabキー、または、Enterキーが押されているなら
			if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
			{
				//最終行なら
				if (_grid.ActiveCell != null && !_grid.ActiveCell.Row.HasNextSibling())
				{
					//空の新規レコードを追加する
					AddNewRow();
				}
			}
		}


		/// <summary>
		/// Renumbers the rows from 1 in grid order, so deleting the middle row of 1, 2, 3 leaves 1,
		/// 2. If _iNextCur is past the end, it is clamped to the last row before that row's value
		/// cell is activated.
		/// </summary>
		private void _grid_AfterRowsDeleted(object sender, System.EventArgs e)
		{
			int iRows = _grid.Rows.Count;
			for(int i=0; i<iRows; i++)
			{
				//順序番号の付与
				_grid.Rows[i].Cells[0].Value = i+1;
			}

			//1つも行が残ってない場合なら
			if (iRows < 1)
			{
				//新規空行を加える
				AddNewRow();
				// With the table emptied, the fresh blank row at index 0 becomes the target.
				_iNextCur = 0;
			}

			//次に移動する行がある場合なら
			if (_iNextCur > -1)
			{
				//次に移動すべきカリントが行数以上になった場合は
				if (_iNextCur >= _grid.Rows.Count)
				{
					//最終行を指すようにする
					_iNextCur = _grid.Rows.Count - 1;
				}
				//指定の行へ移動する
				_grid.ActiveCell = _grid.Rows[_iNextCur].Cells[1];
			}
			//グリッドの内容を確定しておく
			_grid.UpdateData();

			// Lets pending window messages run so the redraw calls below see the updated rows.
			Application.DoEvents();		//グリッドが更新されるのを待つ
			_grid.Refresh();
			_grid.Invalidate(true);
			_grid.Update();
		}

		/// <summary>
		/// Records the smallest deleted index minus one. Deleting indexes 2 and 4 gives 1, the row
		/// just above. Deleting index 0 gives -1, so no row is activated afterwards unless the
		/// table ends up empty.
		/// </summary>
		private void _grid_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
		{
			//次の遷移位置を覚えておく
			_iNextCur = -1;
			if (e.Rows.Length > 0)
			{
				//最小位置の取得
				_iNextCur = e.Rows[0].Index;
				for(int i=1; i<e.Rows.Length; i++)
				{
					if (_iNextCur > e.Rows[i].Index)
					{
						_iNextCur = e.Rows[i].Index;
					}
				}
				//ひとつ前に移動する
				_iNextCur --;
			}
		}

		private void FrmStringCollection2_Load(object sender, System.EventArgs e)
		{
			this.Activate();
			if (InputStrings == null || InputStrings.Length == 0)
			{
				AddNewRow();
			}
			else
			{
				DsFrmStringCollection2.文字列入力DataTable dataTable = dsFrmStringCollection21.文字列入力;

				int iLen = InputStrings.Length;
				for(int i=0; i<iLen; i++)
				{
					DsFrmStringCollection2.文字列入力Row newRow = dataTable.New文字列入力Row();

					//順序番号の付与
					newRow.順番号 = i + 1;
					newRow.値 = InputStrings[i];
			
					dataTable.Add文字列入力Row(newRow);
				}

			}

			_grid.Select();
			_grid.Refresh();
			// Row 0 always exists here, because empty input adds a blank row.
			_grid.Rows[0].Cells[1].Activate();


		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// Pushes any pending cell edit into the table before the table is read.
			_grid.UpdateData();
			DsFrmStringCollection2.文字列入力DataTable dataTable = dsFrmStringCollection21.文字列入力;

			int iRows = dataTable.Rows.Count;
			if (iRows <= 0)
			{
				// An empty table leaves InputStrings unchanged.
				return;
			}

			//最終行は空行であることがあるので、そのときはスキップ
			if (dataTable[iRows-1].Is値Null())
			{
				// Only a null value in the last row drops that row; null values in earlier rows
				// become empty strings below.
				iRows --;
			}

			//確定したテーブルデータを、配列に詰め直す
			StringCollection sc = new StringCollection();
			for(int i=0; i<iRows; i++)
			{
				if (dataTable[i].Is値Null())
				{
					sc.Add("");
				}
				else
				{
					sc.Add(dataTable[i].値);
				}
			}
			//結果を配列で戻す
			this._InputStrings = XString.ToArray( sc );
		}

	}
}
