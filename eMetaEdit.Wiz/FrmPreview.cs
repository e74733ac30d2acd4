/*
 * Builds a dialog in which a read-only multiline box fills the space above a bottom panel that
 * holds a close button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// Shows the XML that the wizard would write. The caller fills textBox1.Lines; the text is read-only.
	/// </summary>
	public class FrmPreview : System.Windows.Forms.Form
	{
		/// <summary>
		/// Added to Controls before panel1, so it is docked last and Fill takes only the space the
		/// panel leaves. Word wrap is off, so long lines scroll sideways.
		/// </summary>
		internal System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Its DialogResult, together with the form's CancelButton, lets a click or Esc end a modal
		/// showing with Cancel, with no Click handler.
		/// </summary>
		private System.Windows.Forms.Button _btnClose;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmPreview()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnClose = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(632, 433);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			this.textBox1.WordWrap = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnClose);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 433);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(632, 47);
			this.panel1.TabIndex = 1;
			// 
			// _btnClose
			// 
			this._btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.Location = new System.Drawing.Point(520, 10);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(98, 27);
			this._btnClose.TabIndex = 0;
			this._btnClose.Text = "閉じる";
			// 
			// FrmPreview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(632, 480);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.panel1);
			this.Name = "FrmPreview";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "プレビュー";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
