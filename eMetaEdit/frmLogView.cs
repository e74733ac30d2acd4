/*
 * Shows an EmeXmlLog in a read-only, unwrapped text box. The lines are copied once in the
 * constructor, so later additions to the log are not shown. OK is both the accept and the cancel
 * button, so Enter and Esc both close the form with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit
{
	/// <summary>
	/// Shows the lines of an EmeXmlLog, one message a line ("Error: ..." / "Warning: ...").
	/// The caller sets the title.
	/// </summary>
	public class frmLogView : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox _txtLog;
		private System.Windows.Forms.Button _btnOk;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmLogView( EmeXmlLog log )
		{
			InitializeComponent();
			// The log must not be null; the form copies its lines and keeps no reference to it.
			_txtLog.Lines = log.GetLogStrings();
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
			this._txtLog = new System.Windows.Forms.TextBox();
			this._btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _txtLog
			// 
			this._txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtLog.Location = new System.Drawing.Point(8, 8);
			this._txtLog.Multiline = true;
			this._txtLog.Name = "_txtLog";
			this._txtLog.ReadOnly = true;
			this._txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._txtLog.Size = new System.Drawing.Size(528, 248);
			this._txtLog.TabIndex = 0;
			this._txtLog.Text = "";
			this._txtLog.WordWrap = false;
			// 
			// _btnOk
			// 
			this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(448, 264);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(88, 23);
			this._btnOk.TabIndex = 1;
			this._btnOk.Text = "OK";
			// 
			// frmLogView
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._btnOk;
			this.ClientSize = new System.Drawing.Size(544, 296);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._btnOk,
																		  this._txtLog});
			this.Name = "frmLogView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ログ";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
