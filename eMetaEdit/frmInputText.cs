/*
 * Builds a small dialog with a multiline text box and OK and Cancel buttons. Their DialogResult
 * values end a modal showing with OK or Cancel, and InputText gives direct access to the box's
 * text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit
{
	/// <summary>
	/// Modal prompt for the text of a new child text node. Esc acts as Cancel; the text box takes
	/// Enter as a new line.
	/// </summary>
	public class frmInputText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _txt;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Button _btnCancel;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 入力されたテキスト
		/// </summary>
		public string InputText
		{
			// No copy is kept: the property reads the box itself. Line breaks typed with Enter
			// therefore come back as CR LF pairs inside one string.
			get{ return _txt.Text; }
			set{ _txt.Text = value; }
		}

		public frmInputText()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.label1 = new System.Windows.Forms.Label();
			this._txt = new System.Windows.Forms.TextBox();
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "テキスト";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _txt
			// 
			this._txt.AcceptsReturn = true;
			this._txt.Location = new System.Drawing.Point(8, 32);
			this._txt.Multiline = true;
			this._txt.Name = "_txt";
			this._txt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._txt.Size = new System.Drawing.Size(464, 88);
			this._txt.TabIndex = 1;
			this._txt.Text = "";
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(288, 128);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(88, 23);
			this._btnOk.TabIndex = 2;
			this._btnOk.Text = "OK";
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(384, 128);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(88, 23);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			// 
			// frmInputText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 160);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._btnCancel,
																		  this._btnOk,
																		  this._txt,
																		  this.label1});
			this.MaximizeBox = false;
			this.Name = "frmInputText";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "テキストの作成";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
