/*
 * Tool dialog that checks a schema file with EmeToolXsd. Check runs ReadCheck and, only when it
 * returns non-null, CompileCheck. The tool's log lines from both steps are gathered into one
 * collection that becomes the text box's lines. An exception adds one line starting with "Error:
 * ", and an empty result shows a fixed no-errors text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace eMetaEdit
{
	/// <summary>
	/// スキーマチェック: reads and compiles a chosen schema with EmeToolXsd and lists its messages.
	/// </summary>
	public class frmToolXsd : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _txtFile;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.Button _btnCheck;
		private System.Windows.Forms.TextBox _txtLog;
		private System.Windows.Forms.Button _btnClose;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmToolXsd()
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
			this._txtFile = new System.Windows.Forms.TextBox();
			this._btnBrowse = new System.Windows.Forms.Button();
			this._btnCheck = new System.Windows.Forms.Button();
			this._txtLog = new System.Windows.Forms.TextBox();
			this._btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "スキーマファイル";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _txtFile
			// 
			this._txtFile.Location = new System.Drawing.Point(8, 32);
			this._txtFile.Name = "_txtFile";
			this._txtFile.Size = new System.Drawing.Size(400, 22);
			this._txtFile.TabIndex = 1;
			this._txtFile.Text = "";
			// 
			// _btnBrowse
			// 
			this._btnBrowse.Location = new System.Drawing.Point(416, 32);
			this._btnBrowse.Name = "_btnBrowse";
			this._btnBrowse.Size = new System.Drawing.Size(56, 23);
			this._btnBrowse.TabIndex = 2;
			this._btnBrowse.Text = "参照...";
			this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
			// 
			// _btnCheck
			// 
			this._btnCheck.Location = new System.Drawing.Point(384, 64);
			this._btnCheck.Name = "_btnCheck";
			this._btnCheck.Size = new System.Drawing.Size(88, 23);
			this._btnCheck.TabIndex = 3;
			this._btnCheck.Text = "チェック";
			this._btnCheck.Click += new System.EventHandler(this._btnCheck_Click);
			// 
			// _txtLog
			// 
			this._txtLog.Location = new System.Drawing.Point(8, 96);
			this._txtLog.Multiline = true;
			this._txtLog.Name = "_txtLog";
			this._txtLog.ReadOnly = true;
			this._txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._txtLog.Size = new System.Drawing.Size(464, 160);
			this._txtLog.TabIndex = 4;
			this._txtLog.Text = "";
			this._txtLog.WordWrap = false;
			// 
			// _btnClose
			// 
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.Location = new System.Drawing.Point(384, 264);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(88, 23);
			this._btnClose.TabIndex = 5;
			this._btnClose.Text = "閉じる";
			// 
			// frmToolXsd
			// 
			this.AcceptButton = this._btnCheck;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(480, 296);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._btnClose,
																		  this._txtLog,
																		  this._btnCheck,
																		  this._btnBrowse,
																		  this._txtFile,
																		  this.label1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmToolXsd";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "スキーマチェック";
			this.ResumeLayout(false);

		}
		#endregion

		private void _btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fo = new OpenFileDialog();
			fo.Filter = "xsd(*.xsd)|*.xsd|すべてのファイル|*.*";
			if( fo.ShowDialog(this) == DialogResult.OK )
			{
				_txtFile.Text = fo.FileName;
			}
		}

		/// <summary>
		/// A file that cannot be read at all is listed as one error.
		/// </summary>
		private void _btnCheck_Click(object sender, System.EventArgs e)
		{
			EmeToolXsd tool = new EmeToolXsd();
			StringCollection ss = new StringCollection();
			try
			{
				tool.XsdFileName = _txtFile.Text;
				// A null result stops after the read, so the read messages are shown without a
				// compile step.
				if( tool.ReadCheck() != null )
				{
					// CompileCheck clears the log, so the messages of the read are kept first.
					foreach( string s in tool.Log )
						ss.Add(s);
					tool.CompileCheck();
				}
				// After a null read result these are the read messages; after a compile they are
				// the compile messages, placed after the read lines kept above.
				foreach( string s in tool.Log )
					ss.Add(s);
			}
			catch( Exception x )
			{
				// Lines gathered before the exception stay ahead of this error line.
				ss.Add("Error: " + x.Message);
			}
			if( ss.Count < 1 )
			{
				ss.Add("エラーはありません。");
			}
			// The collection is copied into an array because TextBox.Lines takes a string array.
			string[] lines = new string[ss.Count];
			ss.CopyTo(lines, 0);
			_txtLog.Lines = lines;
		}
	}
}
