/*
 * Lays out the page for the metadata's basic information: two free text boxes and a short-format
 * date picker. They are held in internal fields so other classes in the assembly can read the
 * entered values directly. The validation method accepts any input.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// メタデータの基本情報: file identifier (mdFileID, also the default file name), parent identifier
	/// (mdParentID) and the metadata date (mdDateSt).
	/// </summary>
	public class CtlWiz0020 : System.Windows.Forms.UserControl, ICtlWizForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Its label tells the user that this value is also used as the saved file's name.
		/// </summary>
		internal System.Windows.Forms.TextBox textBox1;
		internal System.Windows.Forms.TextBox textBox2;
		/// <summary>
		/// Only the date part is displayed; the picker always holds some value, so there is no
		/// empty state to check.
		/// </summary>
		internal System.Windows.Forms.DateTimePicker dateTimePicker1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtlWiz0020()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only when disposing is true, so a finalizer call touches
			// nothing but the base class.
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(616, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "メタデータの基本情報";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(616, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "メタデータを識別する情報を入力してください。ファイル識別子は保存するファイルの名前にもなります。";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "ファイル識別子";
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
			this.label4.Text = "親識別子";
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
			this.label5.Text = "メタデータの作成日";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(168, 124);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(120, 22);
			this.dateTimePicker1.TabIndex = 7;
			// 
			// CtlWiz0020
			// 
			this.Controls.Add(this.dateTimePicker1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CtlWiz0020";
			this.Size = new System.Drawing.Size(664, 459);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// No field is required: mdFileID and mdParentID are left out when empty and the date always
		/// has a value.
		/// </summary>
		public bool IsInputDataOK()
		{
			return true;
		}
	}
}
