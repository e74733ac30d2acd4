/*
 * Builds a wizard page of three text boxes and one combo box, each with a label on its left, under
 * a heading and an instruction line. All of the controls are made in InitializeComponent, which
 * the constructor calls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// メタデータの補足情報 (mdExtInfo/extOnRes: URL and description) and the distribution format
	/// (distInfo/distFormat: name and version).
	/// </summary>
	public class CtlWiz0050 : System.Windows.Forms.UserControl, ICtlWizForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Internal so other types in the assembly can read the values. The names do not follow
		/// screen order: from top to bottom the controls are textBox5, textBox7, comboBox2 and
		/// textBox1.
		/// </summary>
		internal System.Windows.Forms.TextBox textBox5;
		internal System.Windows.Forms.TextBox textBox7;
		/// <summary>
		/// The default DropDownStyle lets the user type a format name that is not among the six
		/// listed. For such a typed name SelectedItem stays null, and only Text holds the entry.
		/// </summary>
		internal System.Windows.Forms.ComboBox comboBox2;
		internal System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtlWiz0050()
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
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.textBox7 = new System.Windows.Forms.TextBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(616, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "メタデータの補足情報と配布書式";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(616, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "メタデータの補足情報がある場所（URL）と、データの配布書式を入力してください。";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "補足情報のURL";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox5
			// 
			this.textBox5.Location = new System.Drawing.Point(168, 72);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(472, 22);
			this.textBox5.TabIndex = 3;
			this.textBox5.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 98);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "補足情報の説明";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox7
			// 
			this.textBox7.Location = new System.Drawing.Point(168, 98);
			this.textBox7.Name = "textBox7";
			this.textBox7.Size = new System.Drawing.Size(472, 22);
			this.textBox7.TabIndex = 5;
			this.textBox7.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 124);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 23);
			this.label5.TabIndex = 6;
			this.label5.Text = "配布書式の名称";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox2
			// 
			this.comboBox2.Items.AddRange(new object[] {
													"GML",
													"Shapefile",
													"DXF",
													"GeoTIFF",
													"CSV",
													"XML"});
			this.comboBox2.Location = new System.Drawing.Point(168, 124);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(208, 22);
			this.comboBox2.TabIndex = 7;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(24, 150);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(136, 23);
			this.label6.TabIndex = 8;
			this.label6.Text = "配布書式のバージョン";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(168, 150);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(120, 22);
			this.textBox1.TabIndex = 9;
			this.textBox1.Text = "";
			// 
			// CtlWiz0050
			// 
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBox7);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox5);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CtlWiz0050";
			this.Size = new System.Drawing.Size(664, 459);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// No field is required; XmlWrite leaves out what is empty.
		/// </summary>
		public bool IsInputDataOK()
		{
			return true;
		}
	}
}
