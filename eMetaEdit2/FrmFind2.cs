/*
 * A find-and-replace dialog over an XML document that visits elements whose first child is a text
 * node and tests their text by substring, whole-text equality or regular expression. DoFind builds
 * a FindOption from the dialog, Find walks from the current element with NextFindElement until a
 * match, and the match's node is passed to ChangeNodeFromOther. The replace button edits the
 * current element and then searches on. Static fields carry the last search settings from one
 * dialog to the next: they are written on close and read back in the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GrapeCity.Win.ElTabelle;

namespace eMetaEdit2
{
	public class FrmFind2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbxFind;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textFind;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdUp;
		private System.Windows.Forms.RadioButton rdDown;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textRep;
		private System.Windows.Forms.Button btnRep;
		MainDoc _doc = null;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Static, so they outlive each dialog instance and are shared by all of them in the
		/// process.
		/// </summary>
		private static string s_sFindLast = "";
		private static string s_sRepLast = "";
		private static int s_iFindOption = 0;
		private static bool s_bDown = true;

		public FrmFind2(MainDoc doc)
		{
			InitializeComponent();

			_doc = doc;

			cbxFind.SelectedIndex = s_iFindOption;
			textFind.Text = s_sFindLast;
			textRep.Text = s_sRepLast;

			// Restored empty text leaves the buttons disabled, because no TextChanged event has
			// fired yet to set them.
			if (textFind.Text.Length < 1)
			{  btnNext.Enabled = false;  }
			if (textRep.Text.Length < 1)
			{  btnRep.Enabled = false;  }
			if (s_bDown == true) {  rdDown.Checked = true; rdUp.Checked=false;  }
			else
			{  rdDown.Checked = false; rdUp.Checked=true;  }
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.cbxFind = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textFind = new System.Windows.Forms.TextBox();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdUp = new System.Windows.Forms.RadioButton();
			this.rdDown = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.textRep = new System.Windows.Forms.TextBox();
			this.btnRep = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbxFind
			// 
			this.cbxFind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFind.Items.AddRange(new object[] {
														 "部分一致",
														 "完全一致",
														 "正規表現"});
			this.cbxFind.Location = new System.Drawing.Point(152, 16);
			this.cbxFind.Name = "cbxFind";
			this.cbxFind.Size = new System.Drawing.Size(136, 20);
			this.cbxFind.TabIndex = 9;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 24);
			this.label1.TabIndex = 8;
			this.label1.Text = "検索方法:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.TabIndex = 0;
			this.label2.Text = "検索する文字列:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textFind
			// 
			this.textFind.Location = new System.Drawing.Point(152, 40);
			this.textFind.Name = "textFind";
			this.textFind.Size = new System.Drawing.Size(136, 19);
			this.textFind.TabIndex = 1;
			this.textFind.Text = "";
			this.textFind.TextChanged += new System.EventHandler(this.textFind_TextChanged);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(208, 112);
			this.btnNext.Name = "btnNext";
			this.btnNext.TabIndex = 6;
			this.btnNext.Text = "次を検索";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(208, 144);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "キャンセル";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rdDown);
			this.groupBox1.Controls.Add(this.rdUp);
			this.groupBox1.Location = new System.Drawing.Point(16, 96);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(104, 72);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "検索方向";
			// 
			// rdUp
			// 
			this.rdUp.Location = new System.Drawing.Point(16, 16);
			this.rdUp.Name = "rdUp";
			this.rdUp.Size = new System.Drawing.Size(80, 24);
			this.rdUp.TabIndex = 0;
			this.rdUp.Text = "上方向";
			// 
			// rdDown
			// 
			this.rdDown.Checked = true;
			this.rdDown.Location = new System.Drawing.Point(16, 40);
			this.rdDown.Name = "rdDown";
			this.rdDown.Size = new System.Drawing.Size(80, 24);
			this.rdDown.TabIndex = 1;
			this.rdDown.TabStop = true;
			this.rdDown.Text = "下方向";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "置き換え後の文字列:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textRep
			// 
			this.textRep.Location = new System.Drawing.Point(152, 64);
			this.textRep.Name = "textRep";
			this.textRep.Size = new System.Drawing.Size(136, 19);
			this.textRep.TabIndex = 3;
			this.textRep.Text = "";
			this.textRep.TextChanged += new System.EventHandler(this.textRep_TextChanged);
			// 
			// btnRep
			// 
			this.btnRep.Location = new System.Drawing.Point(128, 112);
			this.btnRep.Name = "btnRep";
			this.btnRep.TabIndex = 5;
			this.btnRep.Text = "置き換え";
			this.btnRep.Click += new System.EventHandler(this.btnRep_Click);
			// 
			// FrmFind2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(304, 186);
			this.Controls.Add(this.btnRep);
			this.Controls.Add(this.textRep);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.textFind);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbxFind);
			this.Name = "FrmFind2";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "検索/置き換え";
			this.Closed += new System.EventHandler(this.FrmFind2_Closed);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void textFind_TextChanged(object sender, System.EventArgs e)
		{
			if (textFind.Text.Length > 0)
			{  btnNext.Enabled = true;  }
			else
			{  btnNext.Enabled = false;  }
			// Also refreshes the replace button, whose state depends on both boxes.
			textRep_TextChanged(sender, e);
		}

		private void textRep_TextChanged(object sender, System.EventArgs e)
		{
			if (textRep.Text.Length > 0 && textFind.Text.Length > 0)
			{  btnRep.Enabled = true;  }
			else
			{  btnRep.Enabled = false;  }		
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				DoFind();
			}
			catch(Exception ex)
			{
				AppX.ExceptMessage(ex);
			}
		}

		private FindOption GetFindOption()
		{
			FindOption op = null;

			// Index 1 is full match and 2 is regex; every other index, including 0 and -1 when
			// nothing is selected, falls back to partial match.
			switch (cbxFind.SelectedIndex)
			{
				case(1):
				{
					op = new FindOption(FindOption.EOption.Full, textFind.Text);
				}
					break;
				case(2):
				{
					// An invalid pattern makes the Regex constructor throw, which the caller's
					// catch reports.
					op = new FindOption(FindOption.EOption.Regex, textFind.Text);
				}
					break;
				default:
				{
					op = new FindOption(FindOption.EOption.Partial, textFind.Text);
				}
					break;
			}
			return op;
		}

		//次を検索
		void DoFind()
		{
			FindOption op = GetFindOption();

			bool bDown = true;
			if (rdDown.Checked == true)
			{  bDown = true;  }
			else
			{  bDown = false;  }

			XmlElement e = Find(textFind.Text, op, bDown);
			// A null result needs no message here, because Find has already shown the
			// end-of-document one.
			if (e != null)
			{
				TreeXmlNodeInfo info = _doc.f.TreeXml.GetInfo(e);
				if (info == null)
				{
					MessageBox.Show(this, "見つかりません。", 
						Application.ProductName, 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				_doc.f.ChangeNodeFromOther(info.Node);
			}
		}

		XmlElement Find(string sFind, FindOption option, bool bDown)
		{	
			// The first step leaves the current element, so it is never reported again and
			// repeated clicks advance; there is no wrap-around at either end.
			XmlElement e = _doc.f.TreeXml.CurTreeXmlElement;
			do 
			{
				e = NextFindElement(e, bDown);
				if (e == null) 
				{  
					string sWork = "";
					if (bDown == true) {  sWork = "XMLの最後まで検索しました。"; }
					else
					{  sWork = "XMLの始まりまで検索しました。";  }
					
					MessageBox.Show(sWork, 
						Application.ProductName, 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
					return null;
				}			
			} while( !((e.InnerText != null) && e.InnerText.Length > 0 && option.Find(e.InnerText)) );
			return e;
		}

		/// <summary>
		/// Only elements whose first child is a text node are returned. Example, going down from b
		/// in &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;c&gt;y&lt;/c&gt;&lt;/a&gt;: b's first child is text,
		/// not an element, so the call recurses on it. That text node has no child or sibling, so
		/// the loop climbs to b, whose next sibling c starts with text, and c is returned.
		/// </summary>
		XmlElement NextFindElement(XmlNode e, bool bDown)
		{	
			XmlNode next = null;
			if (bDown == true)
			{
				next = e.FirstChild;
				if (next != null)
				{
					if ((next is XmlElement) && (next.FirstChild is XmlText)) {  return (XmlElement)next;  }
					return NextFindElement(next, bDown);
				}
				next = e.NextSibling;
				if (next != null)
				{
					if ((next is XmlElement) && (next.FirstChild is XmlText)) {  return (XmlElement)next;  }
					return NextFindElement(next, bDown);
				}
				
				// With no child and no sibling left, ancestors are climbed until one has a
				// following sibling; passing the document node ends the walk with null.
				next = e;
				do
				{
					next = next.ParentNode;
					if (next == null) {  return null;  }
					if(next.NextSibling is XmlElement && 
						next.NextSibling.FirstChild is XmlText){
						return (XmlElement)next.NextSibling;
					}
				} while(next.NextSibling == null);
				
				return NextFindElement(next.NextSibling, bDown);
			}
			else
			{
				// Mirror of the downward walk, taking last children and previous siblings in place
				// of first children and next siblings.
				next = e.LastChild;
				if (next != null)
				{
					if ((next is XmlElement) && (next.FirstChild is XmlText)) {  return (XmlElement)next;  }
					return NextFindElement(next, bDown);
				}
				next = e.PreviousSibling;
				if (next != null)
				{
					if ((next is XmlElement) && (next.FirstChild is XmlText)) {  return (XmlElement)next;  }
					return NextFindElement(next, bDown);
				}
				
				next = e;
				do
				{
					next = next.ParentNode;
					if (next == null) {  return null;  }
					if(next.PreviousSibling is XmlElement && 
						next.PreviousSibling.FirstChild is XmlText){
						return (XmlElement)next.PreviousSibling;
					}
				} while(next.PreviousSibling == null);
				
				return NextFindElement(next.PreviousSibling, bDown);
			}
		}

		private void FrmFind2_Closed(object sender, System.EventArgs e)
		{
			s_iFindOption = cbxFind.SelectedIndex;
			s_sFindLast = textFind.Text;
			s_sRepLast = textRep.Text;
			if (rdDown.Checked == true) {  s_bDown = true; }
			else
			{  s_bDown = false;  }
		}

		class FindOption
		{
			public enum EOption
			{
				Partial,
				Full,
				Regex,
			}
			public EOption eOption;
			public string sFind;
			System.Text.RegularExpressions.Regex regex;

			public FindOption(EOption eOption_, string sFind_)
			{
				eOption = eOption_;
				sFind = sFind_;
				if (eOption_ == EOption.Regex)
				{  regex = new System.Text.RegularExpressions.Regex(sFind_);  }
			}

			/// <summary>
			/// Matching is case-sensitive in every mode.
			/// </summary>
			public bool Find(string sText)
			{
				bool bResult = false;
				switch (eOption)
				{
					case(EOption.Full):
					{  bResult = FindFull(sText);  }
						break;
					case(EOption.Regex):
					{  bResult = FindRegex(sText);  }
						break;
					default:
					{  bResult = FindPartial(sText);  }
						break;
				}
				return bResult;
			}

			bool FindPartial(string sText)
			{
				if (sText.IndexOf(sFind) != (-1))
				{  return true;  }
				return false;
			}
			bool FindFull(string sText)
			{
				if (sText == sFind)
				{  return true;  }
				return false;
			}
			bool FindRegex(string sText)
			{
				return(regex.IsMatch(sText));
			}
		}

		private void btnRep_Click(object sender, System.EventArgs e)
		{
			try
			{
				_doc.f.UndoAddSavePoint();
				
				//現在の値を置き換え
				TreeXmlNodeInfo info = _doc.f.TreeXml.CurInfo;
				if (info.GetReadOnly())
				{
					MessageBox.Show(this, "ReadOnlyです。", 
						Application.ProductName, 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
				}
				else
				{
					FindOption op = GetFindOption();
					// The element must begin with a text node and its whole InnerText must match,
					// so the current selection is replaced only when it is itself a hit.
					if ((info.Element.FirstChild != null) && (info.Element.FirstChild is XmlText) && op.Find(info.Element.InnerText))
					{
						_doc.f.UndoAddSavePoint();
						
						// In pattern mode the pattern's matches are replaced, otherwise the search
						// text literally. In full-match mode it swaps the whole text. Only the first
						// text node is changed, so child elements of mixed content stay.
						if (op.eOption == FindOption.EOption.Regex)
						{
							info.Element.FirstChild.Value = System.Text.RegularExpressions.Regex.Replace(info.Element.FirstChild.Value, textFind.Text, textRep.Text);
						}
						else
						{
							info.Element.FirstChild.Value = info.Element.FirstChild.Value.Replace(textFind.Text, textRep.Text);
						}
						_doc.f.ChangeSelectTab(false);
					}

					//次を検索
					DoFind();
				}


				// Save points are added before the edit, after a confirmed match and again here,
				// also on the read-only path.
				_doc.f.UndoAddSavePoint();
			}
			catch(Exception ex)
			{
				AppX.ExceptMessage(ex);
			}		
		}
	}
}
