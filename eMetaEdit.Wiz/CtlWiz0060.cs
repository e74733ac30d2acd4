/*
 * Builds a wizard page that only shows information: a heading, an explanation, and eight rows that
 * each pair an item name with a fixed value. It has no input controls, so IsInputDataOK has
 * nothing to test.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// The page before the end. It lists the items that FrmWizStart.XmlWrite writes with fixed values,
	/// since no page asks for them; nothing on it is read.
	/// </summary>
	public class CtlWiz0060 : System.Windows.Forms.UserControl, ICtlWizForm
	{
		/// <summary>
		/// From label3 on, the labels come in pairs. The odd one names the item at x 40, and the
		/// next even one shows its value at x 256. Rows step 24 pixels, from y 96 to 264. The value
		/// texts are private and nothing here reads them, so editing them changes only what is
		/// displayed.
		/// </summary>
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
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtlWiz0060()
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
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(616, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "自動的に設定される項目";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(616, 40);
			this.label2.TabIndex = 1;
			this.label2.Text = "次の項目は、このウィザードで作成するメタデータに決まった値で設定されます。変更するときは、作成したファイルをエディタで編集してください。";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(40, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(208, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "メタデータの言語";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(256, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(368, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "ja";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(40, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(208, 23);
			this.label5.TabIndex = 4;
			this.label5.Text = "メタデータの文字コード";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(256, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(368, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "shiftJIS";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(40, 144);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(208, 23);
			this.label7.TabIndex = 6;
			this.label7.Text = "階層レベル";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(256, 144);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(368, 23);
			this.label8.TabIndex = 7;
			this.label8.Text = "dataset";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(40, 168);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(208, 23);
			this.label9.TabIndex = 8;
			this.label9.Text = "問い合わせ先の役割";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(256, 168);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(368, 23);
			this.label10.TabIndex = 9;
			this.label10.Text = "resourceProvider";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(40, 192);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(208, 23);
			this.label11.TabIndex = 10;
			this.label11.Text = "メタデータ規格の名称";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(256, 192);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(368, 23);
			this.label12.TabIndex = 11;
			this.label12.Text = "Japan Metadata Profile";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(40, 216);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(208, 23);
			this.label13.TabIndex = 12;
			this.label13.Text = "メタデータ規格のバージョン";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(256, 216);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(368, 23);
			this.label14.TabIndex = 13;
			this.label14.Text = "2.0";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(40, 240);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(208, 23);
			this.label15.TabIndex = 14;
			this.label15.Text = "データの言語";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(256, 240);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(368, 23);
			this.label16.TabIndex = 15;
			this.label16.Text = "ja";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(40, 264);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(208, 23);
			this.label17.TabIndex = 16;
			this.label17.Text = "データの文字コード";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(256, 264);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(368, 23);
			this.label18.TabIndex = 17;
			this.label18.Text = "shiftJIS";
			// 
			// CtlWiz0060
			// 
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CtlWiz0060";
			this.Size = new System.Drawing.Size(664, 459);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Always true, because the page holds no input.
		/// </summary>
		public bool IsInputDataOK()
		{
			return true;
		}
	}
}
