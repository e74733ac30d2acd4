/*
 * Transforms the open document with AppX.DefaultXslt during construction and shows the result
 * read-only. Preview and print each wrap the current text in a new EmXmlPrintDocument.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Xsl;

namespace eMetaEdit2
{
	/// <summary>
	/// レイアウト印刷。編集中の文書を起動フォルダのprint.xslで変換し、その結果を表示・印刷する。
	/// </summary>
	public class FrmXsltPrint2 : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.TextBox _text;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnPreview;
		private System.Windows.Forms.Button _btnPrint;
		private System.Windows.Forms.Button _btnClose;

		/// <summary>
		/// print.xslが無いか変換に失敗したときは例外を投げる。
		/// </summary>
		public FrmXsltPrint2()
		{
			InitializeComponent();

			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load( AppX.DefaultXslt );
			StringWriter sw = new StringWriter();
			xslt.Transform( MainDoc.Doc.Xml, null, sw );
			// Line ends are first reduced to \n and then all widened to \r\n, which the multiline
			// TextBox needs to break lines. For example, a\nb\r\nc becomes a\r\nb\r\nc, whereas
			// skipping the first step would turn \r\n into \r\r\n.
			_text.Text = sw.ToString().Replace( "\r\n", "\n" ).Replace( "\n", "\r\n" );
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this._text = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnPreview = new System.Windows.Forms.Button();
			this._btnPrint = new System.Windows.Forms.Button();
			this._btnClose = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _text
			// 
			this._text.Dock = System.Windows.Forms.DockStyle.Fill;
			this._text.Multiline = true;
			this._text.Name = "_text";
			this._text.ReadOnly = true;
			this._text.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._text.TabIndex = 0;
			this._text.WordWrap = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnPreview);
			this.panel1.Controls.Add(this._btnPrint);
			this.panel1.Controls.Add(this._btnClose);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 40);
			// 
			// _btnPreview
			// 
			this._btnPreview.Location = new System.Drawing.Point(336, 8);
			this._btnPreview.Name = "_btnPreview";
			this._btnPreview.TabIndex = 1;
			this._btnPreview.Text = "印刷プレビュー";
			this._btnPreview.Click += new System.EventHandler(this._btnPreview_Click);
			// 
			// _btnPrint
			// 
			this._btnPrint.Location = new System.Drawing.Point(424, 8);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.TabIndex = 2;
			this._btnPrint.Text = "印刷...";
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// _btnClose
			// 
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.Location = new System.Drawing.Point(512, 8);
			this._btnClose.Name = "_btnClose";
			this._btnClose.TabIndex = 3;
			this._btnClose.Text = "閉じる";
			// 
			// FrmXsltPrint2
			// 
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(600, 480);
			this.Controls.Add(this._text);
			this.Controls.Add(this.panel1);
			this.Name = "FrmXsltPrint2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "レイアウト印刷";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void _btnPreview_Click( object sender, System.EventArgs e )
		{
			PrintPreviewDialog dlg = new PrintPreviewDialog();
			dlg.Document = new EmXmlPrintDocument( _text.Text );
			dlg.ShowDialog( this );
		}

		private void _btnPrint_Click( object sender, System.EventArgs e )
		{
			EmXmlPrintDocument prn = new EmXmlPrintDocument( _text.Text );
			PrintDialog pdlg = new PrintDialog();
			pdlg.Document = prn;
			if( pdlg.ShowDialog( this ) == DialogResult.OK )
			{
				// Printing happens only after the print dialog returns OK.
				prn.Print();
			}
		}
	}
}
