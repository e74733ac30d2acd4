/*
 * Shows an Option built from the document in a property grid and calls its UpdateData only when OK
 * is pressed.
 */
using System;
using System.Windows.Forms;

namespace eMetaEdit2
{
	/// <summary>
	/// オプション(Option)をプロパティグリッドで編集するダイアログ。
	/// </summary>
	public class FrmOption : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PropertyGrid pg;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private Option _option = null;

		public FrmOption( MainDoc doc )
		{
			InitializeComponent();
			_option = new Option( doc );
			pg.SelectedObject = _option;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.pg = new System.Windows.Forms.PropertyGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pg
			// 
			this.pg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pg.Name = "pg";
			this.pg.TabIndex = 0;
			this.pg.ToolbarVisible = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnOK);
			this.panel1.Controls.Add(this._btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(360, 40);
			// 
			// _btnOK
			// 
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(184, 8);
			this._btnOK.Name = "_btnOK";
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(272, 8);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "キャンセル";
			// 
			// FrmOption
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 240);
			this.Controls.Add(this.pg);
			this.Controls.Add(this.panel1);
			this.Name = "FrmOption";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void _btnOK_Click( object sender, System.EventArgs e )
		{
			// The OK button's DialogResult closes the form after this handler, so Cancel or
			// closing the window never reaches UpdateData.
			_option.UpdateData();
		}
	}
}
