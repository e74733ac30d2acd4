/*
 * Shows the wizard's welcome page: InitializeComponent lays out a bold heading and a longer label
 * describing the steps ahead, with no input controls at all.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// The opening page. It only explains the wizard; nothing on it is written to the XML.
	/// </summary>
	public class CtlWiz0010 : System.Windows.Forms.UserControl, ICtlWizForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtlWiz0010()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-owned components are released only on an explicit dispose, not from a
			// finalizer, before the base control disposes its child labels.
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
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(616, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "メタデータ簡易入力ウィザードへようこそ";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(616, 160);
			this.label2.TabIndex = 1;
			this.label2.Text = "このウィザードでは、JMP2.0（地理情報メタデータ）の主な項目を順に入力して、新しいメタデータファイル（XML）を作成します。\r\n\r\n" +
				"入力する内容は、メタデータの基本情報、問い合わせ先、データの識別情報、メタデータの補足情報と配布書式です。" +
				"「*」の付いた項目は必ず入力してください。\r\n\r\n" +
				"最後のページでは作成されるXMLをプレビューで確認でき、「終了」で保存先を指定してファイルを保存します。\r\n\r\n" +
				"「次へ >」をクリックして開始してください。";
			// 
			// CtlWiz0010
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CtlWiz0010";
			this.Size = new System.Drawing.Size(664, 459);
			this.ResumeLayout(false);

		}
		#endregion

		public bool IsInputDataOK()
		{
			// With nothing to enter, the check returns true unconditionally.
			return true;
		}
	}
}
