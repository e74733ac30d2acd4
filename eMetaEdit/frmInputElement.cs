/*
 * Modal dialog that asks for an element name in an editable combo box. The OK and Cancel buttons
 * carry DialogResult values, so ShowDialog returns which one closed the form; Enter and Escape
 * trigger them through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit
{
	public class frmInputElement : System.Windows.Forms.Form 
	{
        private System.Windows.Forms.Label label1;
		/// <summary>
		/// Internal, so code in the same assembly can fill the list and read the entered text once
		/// the dialog returns.
		/// </summary>
		internal System.Windows.Forms.ComboBox _cbx;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Button _btnCancel;
		
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmInputElement()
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
			this._cbx = new System.Windows.Forms.ComboBox();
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
			this.label1.Text = "エレメント名";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _cbx
			// 
			this._cbx.Location = new System.Drawing.Point(8, 32);
			this._cbx.Name = "_cbx";
			this._cbx.Size = new System.Drawing.Size(464, 23);
			this._cbx.TabIndex = 1;
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(288, 128);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(88, 23);
			this._btnOk.TabIndex = 4;
			this._btnOk.Text = "OK";
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(384, 128);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(88, 23);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// frmInputElement
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 160);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._btnCancel,
																		  this._btnOk,
																		  this._cbx,
																		  this.label1});
			this.MaximizeBox = false;
			this.Name = "frmInputElement";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "エレメント名の入力";
			this.ResumeLayout(false);

		}
		#endregion

		
		
		

		/// <summary>
		/// The result the caller sees comes from the button's DialogResult; closing just ends the
		/// modal loop.
		/// </summary>
		private void _btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
