/*
 * Edits polygon vertices in a grid of unbound decimal X and Y columns. Callers set InputDatas
 * before showing the form. Load copies it into grid rows, and OK rebuilds it from the rows,
 * setting DialogResult only when every complete row converts.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace eMetaEdit2
{
	/// <summary>
	/// 境界ポリゴンの頂点(x,y)の一覧を編集するダイアログ。InputDatasで受け渡しする。
	/// </summary>
	public class FrmPolygon : System.Windows.Forms.Form
	{
		/// <summary>
		/// 1頂点の座標
		/// </summary>
		public class InputType
		{
			public decimal _x;
			public decimal _y;
		}

		private System.Windows.Forms.DataGridView _grid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;

		/// <summary>
		/// 入力値を受け渡しするプロパティ
		/// </summary>
		public InputType[] InputDatas
		{
			get { return _InputDatas; }
			set { _InputDatas = value; }
		}
		private InputType[] _InputDatas = new InputType[0];

		/// <summary>
		/// infoは編集する境界ポリゴンの要素。
		/// </summary>
		public FrmPolygon( TreeXmlNodeInfo info )
		{
			InitializeComponent();
			// 表に結び付けない行で持つ(Monoでは表に結び付けると新規行の入力が別の行に入る)
			foreach( string s in new string[] { "X", "Y" } )
			{
				// Columns.Add returns the new column's index, and that index is used to set the
				// column's value type to decimal.
				_grid.Columns[ _grid.Columns.Add( s, s ) ].ValueType = typeof(decimal);
			}
			if( info != null && info.Element != null )
			{
				this.Text = info.GetJName() + " - " + this.Text;
			}
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this._grid = new System.Windows.Forms.DataGridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _grid
			// 
			this._grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grid.Name = "_grid";
			this._grid.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnOK);
			this.panel1.Controls.Add(this._btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 40);
			// 
			// _btnOK
			// 
			this._btnOK.Location = new System.Drawing.Point(224, 8);
			this._btnOK.Name = "_btnOK";
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(312, 8);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "キャンセル";
			// 
			// FrmPolygon
			// 
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 300);
			this.Controls.Add(this._grid);
			this.Controls.Add(this.panel1);
			this.Name = "FrmPolygon";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "座標入力";
			this.Load += new System.EventHandler(this.FrmPolygon_Load);
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void FrmPolygon_Load( object sender, System.EventArgs e )
		{
			// Load runs when the form is first shown, so InputDatas assigned after that does not
			// reach the grid. A null value just leaves the grid empty.
			if( _InputDatas != null )
			{
				foreach( InputType o in _InputDatas )
				{
					_grid.Rows.Add( o._x, o._y );
				}
			}
		}

		/// <summary>
		/// XとYの両方が入力された行を頂点にする。数値でない座標があればメッセージを出して閉じない。
		/// </summary>
		private void _btnOK_Click( object sender, System.EventArgs e )
		{
			// Commits a cell that is still being edited, so the loop sees its value.
			_grid.EndEdit();
			ArrayList al = new ArrayList();
			foreach( DataGridViewRow r in _grid.Rows )
			{
				// The new-row placeholder and any row missing X or Y are skipped. For example,
				// rows (1,2) and (3,blank) give a single vertex.
				if( r.IsNewRow || IsNull( r.Cells[ 0 ].Value ) || IsNull( r.Cells[ 1 ].Value ) )
				{
					continue;
				}
				InputType o = new InputType();
				try
				{
					o._x = Convert.ToDecimal( r.Cells[ 0 ].Value );
					o._y = Convert.ToDecimal( r.Cells[ 1 ].Value );
				}
				catch( FormatException )
				{
					// _btnOK has no DialogResult, so returning here leaves the form open with the
					// bad row's X cell selected.
					_grid.CurrentCell = r.Cells[ 0 ];
					MessageBox.Show( this, "座標には数値を入力してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				al.Add( o );
			}
			_InputDatas = (InputType[])al.ToArray( typeof(InputType) );
			this.DialogResult = DialogResult.OK;
		}

		private static bool IsNull( object o )
		{
			return o == null || o is DBNull;
		}
	}
}
