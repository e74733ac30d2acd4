/*
 * Gathers the first set of data identification fields: title, reference date, a multiline
 * abstract, use limitation, spatial representation type, scale denominator and topic category. The
 * values stay in internal fields for other classes to read. IsInputDataOK checks the three
 * required fields in screen order and stops at the first missing one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// データの識別情報 (1): title, reference date, abstract, use limitation, spatial representation
	/// type, scale denominator and topic category (dataIdInfo). The code lists hold the ISO 19115 codes.
	/// </summary>
	public class CtlWiz0041 : System.Windows.Forms.UserControl, ICtlWizForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		internal System.Windows.Forms.TextBox textBox4;
		internal System.Windows.Forms.DateTimePicker dateTimePicker1;
		internal System.Windows.Forms.TextBox textBox2;
		internal System.Windows.Forms.TextBox textBox3;
		/// <summary>
		/// With the default DropDown style, a value outside the six listed codes can also be typed
		/// in.
		/// </summary>
		internal System.Windows.Forms.ComboBox comboBox2;
		internal System.Windows.Forms.TextBox textBox1;
		internal System.Windows.Forms.ComboBox comboBox1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtlWiz0041()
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
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(616, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "データの識別情報 (1)";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(616, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "データの名称と内容を入力してください。「*」の付いた項目は必須です。";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "タイトル *";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox4
			// 
			this.textBox4.Location = new System.Drawing.Point(168, 72);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(472, 22);
			this.textBox4.TabIndex = 3;
			this.textBox4.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 98);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "参照日";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(168, 98);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(120, 22);
			this.dateTimePicker1.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 124);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 23);
			this.label5.TabIndex = 6;
			this.label5.Text = "要約 *";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox2
			// 
			this.textBox2.AcceptsReturn = true;
			this.textBox2.Location = new System.Drawing.Point(168, 124);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(472, 96);
			this.textBox2.TabIndex = 7;
			this.textBox2.Text = "";
			this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(24, 224);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(136, 23);
			this.label6.TabIndex = 8;
			this.label6.Text = "利用制限";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(168, 224);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(472, 22);
			this.textBox3.TabIndex = 9;
			this.textBox3.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(24, 250);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 23);
			this.label7.TabIndex = 10;
			this.label7.Text = "空間表現型";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox2
			// 
			this.comboBox2.Items.AddRange(new object[] {
													"vector",
													"grid",
													"textTable",
													"tin",
													"stereoModel",
													"video"});
			this.comboBox2.Location = new System.Drawing.Point(168, 250);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(208, 22);
			this.comboBox2.TabIndex = 11;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(24, 276);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(136, 23);
			this.label8.TabIndex = 12;
			this.label8.Text = "縮尺の分母";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(168, 276);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(120, 22);
			this.textBox1.TabIndex = 13;
			this.textBox1.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(24, 302);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(136, 23);
			this.label9.TabIndex = 14;
			this.label9.Text = "主題分類 *";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {
													"farming",
													"biota",
													"boundaries",
													"climatologyMeteorologyAtmosphere",
													"economy",
													"elevation",
													"environment",
													"geoscientificInformation",
													"health",
													"imageryBaseMapsEarthCover",
													"intelligenceMilitary",
													"inlandWaters",
													"location",
													"oceans",
													"planningCadastre",
													"society",
													"structure",
													"transportation",
													"utilitiesCommunication"});
			this.comboBox1.Location = new System.Drawing.Point(168, 302);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(304, 22);
			this.comboBox1.TabIndex = 15;
			// 
			// CtlWiz0041
			// 
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.dateTimePicker1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CtlWiz0041";
			this.Size = new System.Drawing.Size(664, 459);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Title, abstract and topic category are always written (resTitle, idAbs, tpCat), so the page
		/// is left only when all three are given; otherwise the first empty one is named and focused.
		/// </summary>
		public bool IsInputDataOK()
		{
			Control ctlEmpty = null;
			string sName = null;
			// Trim makes a title of only spaces count as empty; e.g. "   " has length 0 after
			// trimming.
			if(textBox4.Text.Trim().Length == 0)
			{
				ctlEmpty = textBox4;
				sName = "タイトル";
			}
			else if(textBox2.Text.Trim().Length == 0)
			{
				ctlEmpty = textBox2;
				sName = "要約";
			}
			else if(comboBox1.Text.Length == 0)
			{
				// This point is reached only when title and abstract are filled; comboBox1 is a
				// DropDownList, so its Text stays empty only until an item is picked.
				ctlEmpty = comboBox1;
				sName = "主題分類";
			}
			if(ctlEmpty == null)
			{
				return true;
			}
			// Only the first missing field is named and focused, so the user can type straight
			// away; any later missing field is reported on the next call.
			MessageBox.Show(this, "「" + sName + "」を入力してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			ctlEmpty.Focus();
			return false;
		}
	}
}
