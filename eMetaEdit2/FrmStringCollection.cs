/*
 * Edits strings one per line in a multiline text box exposed as the public textBox field. OK and
 * Cancel close the form through their DialogResult values.
 */
using System;
using System.Windows.Forms;

namespace eMetaEdit2
{
	/// <summary>
	/// 繰り返しの文字列要素を1行1件で編集するダイアログ。textBox.Linesで受け渡しする。
	/// </summary>
	public class FrmStringCollection : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;

		public FrmStringCollection()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.AcceptsReturn = true;
			this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox.TabIndex = 0;
			this.textBox.WordWrap = false;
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
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(224, 8);
			this._btnOK.Name = "_btnOK";
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(312, 8);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "キャンセル";
			// 
			// FrmStringCollection
			// 
			this.AcceptButton = null;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 300);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.panel1);
			this.Name = "FrmStringCollection";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "文字列コレクション編集";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
