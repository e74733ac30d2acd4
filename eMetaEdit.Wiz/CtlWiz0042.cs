/*
 * Builds a wizard page of four single-line text boxes, each with a label on its left, under a bold
 * heading and an instruction line. The constructor's InitializeComponent call creates the whole
 * layout. The boxes start empty and keep whatever is typed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// データの識別情報 (2): browse graphic file name and description (graphOver), extent description
	/// (dataExt) and keyword (descKeys).
	/// </summary>
	public class CtlWiz0042 : System.Windows.Forms.UserControl, ICtlWizForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Internal rather than private, so other types in the assembly can read these boxes. From
		/// top to bottom they run textBox1 to textBox4, at y 72, 98, 124 and 150.
		/// </summary>
		internal System.Windows.Forms.TextBox textBox1;
		internal System.Windows.Forms.TextBox textBox2;
		internal System.Windows.Forms.TextBox textBox3;
		internal System.Windows.Forms.TextBox textBox4;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtlWiz0042()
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
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(616, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "データの識別情報 (2)";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(616, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "データの概観図、地理的範囲の説明、キーワードを入力してください。";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(216, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "ブラウズグラフィックのファイル名";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(248, 72);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(392, 22);
			this.textBox1.TabIndex = 3;
			this.textBox1.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 98);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(216, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "ブラウズグラフィックの説明";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(248, 98);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(392, 22);
			this.textBox2.TabIndex = 5;
			this.textBox2.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 124);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(216, 23);
			this.label5.TabIndex = 6;
			this.label5.Text = "範囲の説明";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(248, 124);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(392, 22);
			this.textBox3.TabIndex = 7;
			this.textBox3.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(24, 150);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(216, 23);
			this.label6.TabIndex = 8;
			this.label6.Text = "キーワード";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox4
			// 
			this.textBox4.Location = new System.Drawing.Point(248, 150);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(392, 22);
			this.textBox4.TabIndex = 9;
			this.textBox4.Text = "";
			// 
			// CtlWiz0042
			// 
			this.Controls.Add(this.textBox4);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CtlWiz0042";
			this.Size = new System.Drawing.Size(664, 459);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// No field is required; XmlWrite leaves out what is empty.
		/// </summary>
		public bool IsInputDataOK()
		{
			// Empty boxes pass as well.
			return true;
		}
	}
}
