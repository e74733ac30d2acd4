/*
 * Collects contact details on a page where the postal-code box drives two combo boxes. When the
 * box's TextChanged fires, mask1_TextChanged builds the database path from the application base
 * directory and asks Yuubin.GetCitys for matching records over a Jet OLE DB connection. It then
 * refills the prefecture and city lists from those records. Every other field is a plain text box
 * read from outside through its internal field, and validation accepts anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ELDAVEL.Yuubin;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// 問い合わせ先 (mdContact): the person, the organisation and how to reach them. A complete postal
	/// code fills the prefecture and city from the postal-code database beside the program.
	/// </summary>
	public class CtlWiz0030 : System.Windows.Forms.UserControl, ICtlWizForm
	{
		/// <summary>
		/// The postal-code database, read through ELDAVEL.Yuubin from the program's folder (the
		/// application base, where the exe is).
		/// </summary>
		private const string YUUBIN_FILE = "Yuubin.mdb";
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		internal System.Windows.Forms.TextBox textBox1;
		internal System.Windows.Forms.TextBox textBox2;
		internal System.Windows.Forms.TextBox textBox4;
		/// <summary>
		/// Input is restricted by the 000-0000 mask, and each change to its text runs the postal
		/// lookup.
		/// </summary>
		internal GrapeCity.Win.Input.Mask mask1;
		internal System.Windows.Forms.ComboBox comboBox1;
		internal System.Windows.Forms.ComboBox comboBox2;
		internal System.Windows.Forms.TextBox textBox5;
		internal System.Windows.Forms.TextBox textBox6;
		internal System.Windows.Forms.TextBox textBox8;
		internal System.Windows.Forms.TextBox textBox7;
		internal System.Windows.Forms.TextBox textBox10;
		internal System.Windows.Forms.TextBox textBox11;
		internal System.Windows.Forms.TextBox textBox9;
		internal System.Windows.Forms.TextBox textBox12;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtlWiz0030()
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
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.mask1 = new GrapeCity.Win.Input.Mask();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.textBox8 = new System.Windows.Forms.TextBox();
			this.textBox7 = new System.Windows.Forms.TextBox();
			this.textBox10 = new System.Windows.Forms.TextBox();
			this.textBox11 = new System.Windows.Forms.TextBox();
			this.textBox9 = new System.Windows.Forms.TextBox();
			this.textBox12 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(616, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "問い合わせ先";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(616, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "郵便番号を入力すると、都道府県と市区町村が設定されます。";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "担当者名";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(168, 72);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(472, 22);
			this.textBox1.TabIndex = 3;
			this.textBox1.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 98);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "組織名";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(168, 98);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(472, 22);
			this.textBox2.TabIndex = 5;
			this.textBox2.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 124);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 23);
			this.label5.TabIndex = 6;
			this.label5.Text = "役職";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox4
			// 
			this.textBox4.Location = new System.Drawing.Point(168, 124);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(472, 22);
			this.textBox4.TabIndex = 7;
			this.textBox4.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(24, 150);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(136, 23);
			this.label6.TabIndex = 8;
			this.label6.Text = "郵便番号";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mask1
			// 
			this.mask1.Location = new System.Drawing.Point(168, 150);
			this.mask1.Mask = "000-0000";
			this.mask1.Name = "mask1";
			this.mask1.Size = new System.Drawing.Size(88, 22);
			this.mask1.TabIndex = 9;
			this.mask1.TextChanged += new System.EventHandler(this.mask1_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(24, 176);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 23);
			this.label7.TabIndex = 10;
			this.label7.Text = "都道府県";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(168, 176);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 22);
			this.comboBox1.TabIndex = 11;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(24, 202);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(136, 23);
			this.label8.TabIndex = 12;
			this.label8.Text = "市区町村";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox2
			// 
			this.comboBox2.Location = new System.Drawing.Point(168, 202);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(304, 22);
			this.comboBox2.TabIndex = 13;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(24, 228);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(136, 23);
			this.label9.TabIndex = 14;
			this.label9.Text = "住所";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox5
			// 
			this.textBox5.Location = new System.Drawing.Point(168, 228);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(472, 22);
			this.textBox5.TabIndex = 15;
			this.textBox5.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(24, 254);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(136, 23);
			this.label10.TabIndex = 16;
			this.label10.Text = "電話番号";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox6
			// 
			this.textBox6.Location = new System.Drawing.Point(168, 254);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(208, 22);
			this.textBox6.TabIndex = 17;
			this.textBox6.Text = "";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(24, 280);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(136, 23);
			this.label11.TabIndex = 18;
			this.label11.Text = "FAX番号";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox8
			// 
			this.textBox8.Location = new System.Drawing.Point(168, 280);
			this.textBox8.Name = "textBox8";
			this.textBox8.Size = new System.Drawing.Size(208, 22);
			this.textBox8.TabIndex = 19;
			this.textBox8.Text = "";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(24, 306);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(136, 23);
			this.label12.TabIndex = 20;
			this.label12.Text = "電子メールアドレス";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox7
			// 
			this.textBox7.Location = new System.Drawing.Point(168, 306);
			this.textBox7.Name = "textBox7";
			this.textBox7.Size = new System.Drawing.Size(472, 22);
			this.textBox7.TabIndex = 21;
			this.textBox7.Text = "";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(24, 332);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(136, 23);
			this.label13.TabIndex = 22;
			this.label13.Text = "URL";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox10
			// 
			this.textBox10.Location = new System.Drawing.Point(168, 332);
			this.textBox10.Name = "textBox10";
			this.textBox10.Size = new System.Drawing.Size(472, 22);
			this.textBox10.TabIndex = 23;
			this.textBox10.Text = "";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(24, 358);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(136, 23);
			this.label14.TabIndex = 24;
			this.label14.Text = "URLの説明";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox11
			// 
			this.textBox11.Location = new System.Drawing.Point(168, 358);
			this.textBox11.Name = "textBox11";
			this.textBox11.Size = new System.Drawing.Size(472, 22);
			this.textBox11.TabIndex = 25;
			this.textBox11.Text = "";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(24, 384);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(136, 23);
			this.label15.TabIndex = 26;
			this.label15.Text = "問い合わせ時間";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox9
			// 
			this.textBox9.Location = new System.Drawing.Point(168, 384);
			this.textBox9.Name = "textBox9";
			this.textBox9.Size = new System.Drawing.Size(472, 22);
			this.textBox9.TabIndex = 27;
			this.textBox9.Text = "";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(24, 410);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(136, 23);
			this.label16.TabIndex = 28;
			this.label16.Text = "問い合わせ方法";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox12
			// 
			this.textBox12.Location = new System.Drawing.Point(168, 410);
			this.textBox12.Name = "textBox12";
			this.textBox12.Size = new System.Drawing.Size(472, 22);
			this.textBox12.TabIndex = 29;
			this.textBox12.Text = "";
			// 
			// CtlWiz0030
			// 
			this.Controls.Add(this.textBox12);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.textBox9);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.textBox11);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.textBox10);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.textBox7);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.textBox8);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.textBox6);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.textBox5);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.mask1);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.textBox4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CtlWiz0030";
			this.Size = new System.Drawing.Size(664, 459);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// No contact field is required; XmlWrite leaves out what is empty.
		/// </summary>
		public bool IsInputDataOK()
		{
			return true;
		}

		/// <summary>
		/// Looks the code up once all seven digits are typed. Each match adds its prefecture and
		/// city to the lists and the first one is shown; the user may still pick or type another.
		/// With no database beside the program, or no match, the boxes stay as they are.
		/// </summary>
		private void mask1_TextChanged(object sender, System.EventArgs e)
		{
			string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, YUUBIN_FILE);
			// This runs on every keystroke; until Value has exactly 7 characters, or while the
			// database file is absent, nothing is looked up and the combo boxes keep their
			// contents.
			if(mask1.Value.Length != 7 || File.Exists(sFile) == false)
			{
				return;
			}
			// The connection string uses the full path built above, so the lookup does not depend
			// on the current directory.
			Yuubin.Record[] recs = Yuubin.GetCitys("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sFile, mask1.Value);
			// On null the previous lists and text are left untouched.
			if(recs == null)
			{
				return;
			}
			// The lists are cleared only after a result arrives, so an early return keeps the
			// previous choices.
			comboBox1.Items.Clear();
			comboBox2.Items.Clear();
			foreach(Yuubin.Record rec in recs)
			{
				// Several records can share one prefecture, so each prefecture is added once,
				// while cities are added per record; e.g. three records in one prefecture give one
				// prefecture item and three city items.
				if(comboBox1.Items.Contains(rec.Ken) == false)
				{
					comboBox1.Items.Add(rec.Ken);
				}
				comboBox2.Items.Add(rec.Shi);
			}
			// Setting Text shows the first record's values while the default DropDown style leaves
			// both boxes editable.
			comboBox1.Text = recs[0].Ken;
			comboBox2.Text = recs[0].Shi;
		}
	}
}
