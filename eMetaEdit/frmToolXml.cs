/*
 * Tool dialog that checks an XML file with XML Schema validation. Check drives a validating reader
 * over the whole file. Schema messages reach a shared EmeXmlLog through ValidationCallbackOne, and
 * any exception is added to it as one error. The log is cleared at the start of every check, so
 * each run shows only its own messages, and an empty log shows a fixed no-errors text instead.
 * Close returns Cancel and the form hands no result to its caller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace eMetaEdit
{
	/// <summary>
	/// XMLチェック: validates an XML file against a chosen schema (or, with no schema given, the
	/// schema named in the file) and lists the messages.
	/// </summary>
	public class frmToolXml : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _txtXml;
		private System.Windows.Forms.Button _btnBrowseXml;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _txtXsd;
		private System.Windows.Forms.Button _btnBrowseXsd;
		private System.Windows.Forms.Button _btnCheck;
		private System.Windows.Forms.TextBox _txtLog;
		private System.Windows.Forms.Button _btnClose;

		/// <summary>
		/// Kept for the form's lifetime and reused by every check; the callback writes into it
		/// while Read runs.
		/// </summary>
		private EmeXmlLog _log = new EmeXmlLog();

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmToolXml()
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
			this._txtXml = new System.Windows.Forms.TextBox();
			this._btnBrowseXml = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this._txtXsd = new System.Windows.Forms.TextBox();
			this._btnBrowseXsd = new System.Windows.Forms.Button();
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
			this.label1.Text = "XMLファイル";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _txtXml
			// 
			this._txtXml.Location = new System.Drawing.Point(8, 32);
			this._txtXml.Name = "_txtXml";
			this._txtXml.Size = new System.Drawing.Size(400, 22);
			this._txtXml.TabIndex = 1;
			this._txtXml.Text = "";
			// 
			// _btnBrowseXml
			// 
			this._btnBrowseXml.Location = new System.Drawing.Point(416, 32);
			this._btnBrowseXml.Name = "_btnBrowseXml";
			this._btnBrowseXml.Size = new System.Drawing.Size(56, 23);
			this._btnBrowseXml.TabIndex = 2;
			this._btnBrowseXml.Text = "参照...";
			this._btnBrowseXml.Click += new System.EventHandler(this._btnBrowseXml_Click);
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "スキーマファイル";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _txtXsd
			// 
			this._txtXsd.Location = new System.Drawing.Point(8, 88);
			this._txtXsd.Name = "_txtXsd";
			this._txtXsd.Size = new System.Drawing.Size(400, 22);
			this._txtXsd.TabIndex = 4;
			this._txtXsd.Text = "";
			// 
			// _btnBrowseXsd
			// 
			this._btnBrowseXsd.Location = new System.Drawing.Point(416, 88);
			this._btnBrowseXsd.Name = "_btnBrowseXsd";
			this._btnBrowseXsd.Size = new System.Drawing.Size(56, 23);
			this._btnBrowseXsd.TabIndex = 5;
			this._btnBrowseXsd.Text = "参照...";
			this._btnBrowseXsd.Click += new System.EventHandler(this._btnBrowseXsd_Click);
			// 
			// _btnCheck
			// 
			this._btnCheck.Location = new System.Drawing.Point(384, 120);
			this._btnCheck.Name = "_btnCheck";
			this._btnCheck.Size = new System.Drawing.Size(88, 23);
			this._btnCheck.TabIndex = 6;
			this._btnCheck.Text = "チェック";
			this._btnCheck.Click += new System.EventHandler(this._btnCheck_Click);
			// 
			// _txtLog
			// 
			this._txtLog.Location = new System.Drawing.Point(8, 152);
			this._txtLog.Multiline = true;
			this._txtLog.Name = "_txtLog";
			this._txtLog.ReadOnly = true;
			this._txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._txtLog.Size = new System.Drawing.Size(464, 160);
			this._txtLog.TabIndex = 7;
			this._txtLog.Text = "";
			this._txtLog.WordWrap = false;
			// 
			// _btnClose
			// 
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.Location = new System.Drawing.Point(384, 320);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(88, 23);
			this._btnClose.TabIndex = 8;
			this._btnClose.Text = "閉じる";
			// 
			// frmToolXml
			// 
			this.AcceptButton = this._btnCheck;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(480, 352);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._btnClose,
																		  this._txtLog,
																		  this._btnCheck,
																		  this._btnBrowseXsd,
																		  this._txtXsd,
																		  this.label2,
																		  this._btnBrowseXml,
																		  this._txtXml,
																		  this.label1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmToolXml";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "XMLチェック";
			this.ResumeLayout(false);

		}
		#endregion

		private void _btnBrowseXml_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fo = new OpenFileDialog();
			fo.Filter = "xml(*.xml)|*.xml|すべてのファイル|*.*";
			if( fo.ShowDialog(this) == DialogResult.OK )
			{
				_txtXml.Text = fo.FileName;
			}
		}

		private void _btnBrowseXsd_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fo = new OpenFileDialog();
			fo.Filter = "xsd(*.xsd)|*.xsd|すべてのファイル|*.*";
			if( fo.ShowDialog(this) == DialogResult.OK )
			{
				_txtXsd.Text = fo.FileName;
			}
		}

		/// <summary>
		/// Reads the whole file through a validating reader. A file that is not well formed or
		/// cannot be read is listed as one error at the point where reading stopped.
		/// </summary>
		private void _btnCheck_Click(object sender, System.EventArgs e)
		{
			_log.Clear();
			// Declared outside the try so that finally can close the file even when reading
			// throws.
			XmlTextReader r = null;
			try
			{
				r = new XmlTextReader(_txtXml.Text);
				XmlValidatingReader v = new XmlValidatingReader(r);
				v.ValidationEventHandler += new ValidationEventHandler(ValidationCallbackOne);
				v.ValidationType = ValidationType.Schema;
				// An empty schema box adds nothing to the schema set.
				if( _txtXsd.Text != "" )
				{
					// A null namespace argument makes the schema's own declared target namespace
					// apply.
					v.Schemas.Add(null, _txtXsd.Text);
				}
				// Read performs the validation, and the empty loop only drives it to the end.
				// Validation problems arrive through the callback without stopping the loop.
				while( v.Read() )
				{
				}
			}
			catch( Exception x )
			{
				// A missing file, XML that is not well formed, or a schema that cannot be loaded
				// ends the read here; messages logged before that point stay in the log.
				_log.AddLog(x.Message, EmeXmlLog.Level.Error);
			}
			finally
			{
				if( r != null )
				{
					r.Close();
				}
			}
			if( _log.IsLog() )
			{
				_txtLog.Lines = _log.GetLogStrings();
			}
			else
			{
				_txtLog.Text = "エラーはありません。";
			}
		}

		private void ValidationCallbackOne(object sender, ValidationEventArgs args)
		{
			// Every severity other than Error is logged as a warning.
			EmeXmlLog.Level type = EmeXmlLog.Level.Warning;
			if( args.Severity == XmlSeverityType.Error )
			{
				type = EmeXmlLog.Level.Error;
			}
			_log.AddLog(args.Message, type);
		}
	}
}
