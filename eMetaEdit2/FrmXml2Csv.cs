/*
 * Collects an XML input path and a CSV output path, each with its own browse button. On 変換 it
 * passes both texts to Xml2Csv.Run and reports either success or the exception message in a
 * message box, while the dialog stays open.
 */
using System;
using System.Windows.Forms;

namespace eMetaEdit2
{
	/// <summary>
	/// XML(JMP2.0)ファイルをCSVファイルへ変換するダイアログ。変換はXml2Csvが行う。
	/// </summary>
	public class FrmXml2Csv : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.TextBox _txtXml;
		internal System.Windows.Forms.TextBox _txtCsv;
		private System.Windows.Forms.Button _btnXml;
		private System.Windows.Forms.Button _btnCsv;
		private System.Windows.Forms.Button _btnRun;
		private System.Windows.Forms.Button _btnClose;

		public FrmXml2Csv()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._txtXml = new System.Windows.Forms.TextBox();
			this._txtCsv = new System.Windows.Forms.TextBox();
			this._btnXml = new System.Windows.Forms.Button();
			this._btnCsv = new System.Windows.Forms.Button();
			this._btnRun = new System.Windows.Forms.Button();
			this._btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 20);
			this.label1.Text = "XMLファイル";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 20);
			this.label2.Text = "CSVファイル";
			// 
			// _txtXml
			// 
			this._txtXml.Location = new System.Drawing.Point(104, 16);
			this._txtXml.Name = "_txtXml";
			this._txtXml.Size = new System.Drawing.Size(320, 20);
			this._txtXml.TabIndex = 0;
			// 
			// _txtCsv
			// 
			this._txtCsv.Location = new System.Drawing.Point(104, 48);
			this._txtCsv.Name = "_txtCsv";
			this._txtCsv.Size = new System.Drawing.Size(320, 20);
			this._txtCsv.TabIndex = 2;
			// 
			// _btnXml
			// 
			this._btnXml.Location = new System.Drawing.Point(432, 14);
			this._btnXml.Name = "_btnXml";
			this._btnXml.TabIndex = 1;
			this._btnXml.Text = "参照...";
			this._btnXml.Click += new System.EventHandler(this._btnXml_Click);
			// 
			// _btnCsv
			// 
			this._btnCsv.Location = new System.Drawing.Point(432, 46);
			this._btnCsv.Name = "_btnCsv";
			this._btnCsv.TabIndex = 3;
			this._btnCsv.Text = "参照...";
			this._btnCsv.Click += new System.EventHandler(this._btnCsv_Click);
			// 
			// _btnRun
			// 
			this._btnRun.Location = new System.Drawing.Point(344, 88);
			this._btnRun.Name = "_btnRun";
			this._btnRun.TabIndex = 4;
			this._btnRun.Text = "変換";
			this._btnRun.Click += new System.EventHandler(this._btnRun_Click);
			// 
			// _btnClose
			// 
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.Location = new System.Drawing.Point(432, 88);
			this._btnClose.Name = "_btnClose";
			this._btnClose.TabIndex = 5;
			this._btnClose.Text = "閉じる";
			// 
			// FrmXml2Csv
			// 
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(520, 128);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.label2, this._txtXml, this._txtCsv, this._btnXml, this._btnCsv, this._btnRun, this._btnClose });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FrmXml2Csv";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "XML(JMP2.0)からCSVへ変換";
			this.ResumeLayout(false);
		}
		#endregion

		private void _btnXml_Click( object sender, System.EventArgs e )
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "XMLファイル(*.xml)|*.xml|すべてのファイル(*.*)|*.*";
			if( dlg.ShowDialog( this ) == DialogResult.OK )
			{
				_txtXml.Text = dlg.FileName;
				// The CSV path is suggested only while its box is empty, by swapping the
				// extension, so data.xml yields data.csv.
				if( _txtCsv.Text.Length < 1 )
				{
					_txtCsv.Text = System.IO.Path.ChangeExtension( dlg.FileName, ".csv" );
				}
			}
		}

		private void _btnCsv_Click( object sender, System.EventArgs e )
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "CSVファイル(*.csv)|*.csv";
			// Starting the save dialog from the current text keeps a suggested or typed path.
			dlg.FileName = _txtCsv.Text;
			if( dlg.ShowDialog( this ) == DialogResult.OK )
			{
				_txtCsv.Text = dlg.FileName;
			}
		}

		private void _btnRun_Click( object sender, System.EventArgs e )
		{
			try
			{
				// The using block ends the wait cursor before any message box appears, including
				// when Run throws.
				using( new BZ.Tool.XWaitCursor() )
				{
					new Xml2Csv( _txtXml.Text, _txtCsv.Text ).Run();
				}
				MessageBox.Show( this, "CSVファイルに変換しました。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
	}
}
