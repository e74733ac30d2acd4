/*
 * Builds the wizard's closing page: a heading, a note on previewing and finishing, and a preview
 * button. A click on the button raises OnPreview with this page as sender. The page itself neither
 * builds nor saves anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// The last page. Its preview button raises OnPreview, which the host answers by showing the XML;
	/// the host's Finish (「終了」) then saves it.
	/// </summary>
	public class CtlWiz9990 : System.Windows.Forms.UserControl, ICtlWizForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public event PreviewEventHandler OnPreview;

		public CtlWiz9990()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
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

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(616, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "メタデータの作成";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(616, 80);
			this.label2.TabIndex = 1;
			this.label2.Text = "入力は以上です。\r\n\r\n" +
				"「プレビュー」をクリックすると、作成されるメタデータ（XML）を確認できます。\r\n" +
				"「終了」をクリックすると、保存するファイルを指定してメタデータを保存します。";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(24, 136);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(112, 27);
			this.button1.TabIndex = 2;
			this.button1.Text = "プレビュー(&P)";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// CtlWiz9990
			// 
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CtlWiz9990";
			this.Size = new System.Drawing.Size(664, 459);
			this.ResumeLayout(false);

		}
		#endregion

		public bool IsInputDataOK()
		{
			// True in every state, since the page has no input.
			return true;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// With no subscriber the event is null, so this check keeps a click from throwing
			// NullReferenceException. In that case the click does nothing.
			if(OnPreview != null)
			{
				OnPreview(this, EventArgs.Empty);
			}
		}
	}
}
