/*
 * Shows an XML document as an UltraTree in which each tree node's Tag holds an EmeElement or
 * EmeText and its key is that object's Key, so the tree and the model are matched through
 * GetNodeByKey. LoadXmlFile builds the tree from an XmlReader with a stack of open elements.
 * SaveXmlFile walks the tree depth-first back out through an XmlTextWriter. The ByCur methods add
 * nodes under or beside the selected node. ResetTree always calls Edit.Edit(), and selecting a
 * node calls it while Doc is set, so Edit must be assigned before either happens.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
// 追加
using System.Xml;
using Infragistics.Win.UltraWinTree;
// 追加

namespace eMetaEdit
{
	/// <summary>
	/// XMLを表示するツリー
	/// </summary>
	public class EmeUcXmlTree : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Passed to every new EmeElement and EmeText; while it is null, selecting a node does not
		/// call the editor.
		/// </summary>
		private EmeDoc _Doc = null;
		public EmeDoc Doc
		{
			get{ return _Doc; }
			set{ _Doc = value; }
		}
		/// <summary>
		/// ResetTree and the AfterSelect handler call Edit.Edit() without a null check.
		/// </summary>
		private EmeUcElementEdit _Edit = null;
		/// <summary>
		/// 要素編集用ユーザーコントロールを設定
		/// </summary>
		public EmeUcElementEdit Edit
		{
			get{ return _Edit; }
			set{ _Edit = value; }
		}
		private UltraTree _tree;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Reading this on an empty tree first rebuilds the placeholder root through ResetTree,
		/// which also calls Edit.Edit(); most internal methods use _tree directly and so skip that
		/// side effect.
		/// </summary>
		public UltraTree UltraTree
		{
			get
			{
				if (_tree != null)
				{
					if( _tree.Nodes.Count < 1 )
					{
						ResetTree();
					}
				}
				return _tree;
			}
		}

		/// <summary>
		/// 選択されているツリーのノードを得る
		/// </summary>
		public UltraTreeNode SelectNode
		{
			get
			{
				// Selection is single, so index 0 is the only selected node.
				if( UltraTree.SelectedNodes.Count < 1 )
					return null;
				return UltraTree.SelectedNodes[0];
			}
		}

		/// <summary>
		/// 選択されているメタデータを得る、nullの場合は、選択されていない
		/// </summary>
		public EmeNode SelectEmeNode
		{
			get
			{
				UltraTreeNode node = SelectNode;
				if( node == null )
					return null;
				// Also null when the selected node's Tag is not an EmeNode.
				return node.Tag as EmeNode;
			}
			set
			{
				// Selects by key; if no node has value.Key, the selection stays as it was.
				UltraTreeNode node = UltraTree.GetNodeByKey(value.Key);
				if( node != null )
				{
					node.Selected = true;
				}
			}
		}
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EmeUcXmlTree()
		{
			// この呼び出しはデザイナ用です。
			InitializeComponent();
		}

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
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
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			this._tree = new Infragistics.Win.UltraWinTree.UltraTree();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._tree)).BeginInit();
			this.SuspendLayout();
			// 
			// _tree
			// 
			this._tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._tree.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
			this._tree.HideSelection = false;
			this._tree.Location = new System.Drawing.Point(0, 24);
			this._tree.Name = "_tree";
			_override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
			this._tree.Override = _override1;
			this._tree.Size = new System.Drawing.Size(150, 128);
			this._tree.TabIndex = 0;
			this._tree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this._tree_AfterSelect);
			this._tree.BeforeSelect += new Infragistics.Win.UltraWinTree.BeforeNodeSelectEventHandler(this._tree_BeforeSelect);
			this._tree.AfterActivate += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this._tree_AfterActivate);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "XMLツリー";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// EmeUcXmlTree
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this._tree);
			this.Name = "EmeUcXmlTree";
			this.Load += new System.EventHandler(this.EmeUcXmlTree_Load);
			((System.ComponentModel.ISupportInitialize)(this._tree)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Xml Readerを引数にして、ツリーを構成する
		/// </summary>
		/// <param name="rd">XML Reader</param>
		public void LoadXmlFile( XmlReader rd )
		{
			// 要素を積むスタック
			Stack stackElement = new Stack();

			// ファイルの最後まで取り込む
			while (rd.Read()) 
			{
				if( rd.NodeType != XmlNodeType.Whitespace )
				{
					// 開始要素の場合
					if( rd.NodeType == XmlNodeType.Element )
					{
						// An empty stack means this element is the top-level one, and AddElement
						// with a null parent clears the tree, so loading replaces whatever the
						// tree held.
						bool bRoot = stackElement.Count < 1;
						EmeElement elParent = null;
						if( !bRoot )
						{
							elParent = stackElement.Peek() as EmeElement;
						}

						// 要素を作成
						string sElName = rd.Name;
						EmeElement el = new EmeElement( Doc, sElName );

						// スタックに保存
						stackElement.Push(el);

						// ノードに追加
						AddElement( elParent, el );
						
						// 属性がある場合
						if( rd.HasAttributes ) 
						{
							// All attributes are gathered in document order and applied to the
							// element in one ChangeAttribute call.
							EmeAttributeCollection attributes = new EmeAttributeCollection();

							int cnt = rd.AttributeCount;
							for( int j = 0; j < cnt; j++ ) 
							{
								rd.MoveToAttribute(j);

								attributes.Add( rd.Name, rd.Value );
							}
							el.ChangeAttribute(attributes);

							// Returns the reader from the last attribute to the element; otherwise
							// IsEmptyElement would be read on an attribute node and be false, so
							// for <a x="1"/> the element would never be popped and later siblings
							// would nest inside it.
							rd.MoveToElement();
						}
						// An empty element such as <a/> raises no EndElement, so it leaves the
						// stack here and later siblings stay beside it.
						if( rd.IsEmptyElement )
						{
							stackElement.Pop();
						}
					}
					else if( rd.NodeType == XmlNodeType.EndElement ) 
					{
						// Pops the element being closed, so the next start element becomes its
						// sibling.
						stackElement.Pop();
					}
					else if( rd.NodeType == XmlNodeType.Text || rd.NodeType == XmlNodeType.CDATA )
					{
						// スタックから要素を取り出す
						EmeElement elParent = stackElement.Peek() as EmeElement;
						// Text and CDATA only: comments and processing instructions fall through
						// and are dropped. CDATA content is kept as text and saved escaped.
						if( elParent != null )
						{
							// テキストストリングを作成
							EmeText et = new EmeText( Doc, rd.Value );

							// ノードに追加
							AddText( elParent, et );
						}
					}
				}
			}
		}

		/// <summary>
		/// XMLファイルをセーブする
		/// </summary>
		/// <param name="sXmlFile">XMLファイルパス</param>
		/// <param name="enc">XMLファイルのエンコーディング</param>
		/// <param name="sDtd">DOCTYPEのDTD</param>
		public void SaveXmlFile( string sXmlFile, System.Text.Encoding enc, string sDtd )
		{
			// XmlTextWriterを作成する
			// 第2引数にnullを指定すると、BOM無しUTF-8になる
			XmlTextWriter tw = new XmlTextWriter( sXmlFile, enc);

			// インデント設定
			tw.Formatting = Formatting.Indented;  //Formattingの初期値はNoneです。

			// If the tree is empty or its first node is not an element, only the XML declaration
			// is written.
			try
			{
				// XML宣言を書き込む
				tw.WriteStartDocument();

				// DOCTYPE宣言
				if( _tree.Nodes.Count >= 1 )
				{
					// Only the first top-level node is saved; its name becomes the DOCTYPE root
					// and sDtd the system identifier, e.g. root "meta" with "x.dtd" gives
					// <!DOCTYPE meta SYSTEM "x.dtd">.
					EmeElement el = _tree.Nodes[0].Tag as EmeElement;
					if( el != null )
					{
						string sName = el.Name;
						tw.WriteDocType(sName,null,sDtd,null);

						// 全部を出力
						SaveXml( tw, _tree.Nodes[0] );
					}
				}
			}
			finally
			{
				// The file is closed even when writing throws.
				tw.Close();
			}
		}

		/// <summary>
		/// Writes an element as start tag, then attributes in index order, then its children
		/// through the collection overload, then the end tag; a Tag that is neither element nor
		/// text is skipped together with its subtree.
		/// </summary>
		private void SaveXml( XmlTextWriter tw, UltraTreeNode n )
		{
			EmeNode nd = n.Tag as EmeNode;
			EmeElement el = nd as EmeElement;
			if( el != null )
			{
				tw.WriteStartElement(el.Name);

				// 属性
				if( el.Atrs != null && el.Atrs.Count > 0 )
				{
					for( int i = 0; i < el.Atrs.Count; i++ )
					{
						tw.WriteAttributeString( el.Atrs[i].Name, el.Atrs[i].Value );
					}
				}

				// 子ノードの保存
				SaveXml( tw, n.Nodes );
	        
				tw.WriteEndElement();
			}
			else
			{
				EmeText t = nd as EmeText;
				if( t != null )
				{
					tw.WriteString(t.Value);
				}
			}
		}

		/// <summary>
		/// Children are written in tree order, which is the order they were added.
		/// </summary>
		private void SaveXml( XmlTextWriter tw, TreeNodesCollection nodes )
		{
			if( nodes == null )
				return;
			if( nodes.Count < 1 )
				return;
			for( int i = 0; i < nodes.Count; i++ )
			{
				SaveXml( tw, nodes[i] );
			}
		}

		/// <summary>
		/// ツリーをリセットする
		/// </summary>
		public void ResetTree()
		{
			// Discards the whole tree, including any loaded document.
			_tree.Nodes.Clear();

			string sRoot = "ルートエレメント";
			EmeElement element = new EmeElement(Doc, sRoot);
			UltraTreeNode n = _tree.Nodes.Add(element.Key, "<E>" + sRoot);
			n.Expanded = true;
			n.Tag = element;
			// The placeholder root is selected before Edit.Edit() runs, so there is a current node
			// at that point.
			n.Selected = true;

			this.Edit.Edit();
		}

		/// <summary>
		/// ノードを追加する
		/// </summary>
		/// <param name="elParent">親ノード nullの場合はルートノードとして追加</param>
		/// <param name="el">指定エレメント</param>
		/// <returns>追加したノード</returns>
		private UltraTreeNode AddElement( EmeElement elParent, EmeElement el )
		{
			UltraTreeNode n = null;

			// A null parent clears the whole tree, so a second top-level element replaces the
			// first.
			if( elParent == null )
			{
				_tree.Nodes.Clear();
				n = _tree.Nodes.Add( el.Key, "<E>" + el.Name );
				n.Tag = el;
			}
			else
			{
				// The parent is found by its key, so elParent must already be in the tree.
				UltraTreeNode p = _tree.GetNodeByKey( elParent.Key );
				n = p.Nodes.Add( el.Key, "<E>" + el.Name );
				n.Tag = el;
			}

			return n;
		}

		/// <summary>
		/// 親ノードにTEXTノードを追加する
		/// </summary>
		/// <param name="elParent">親ノードエレメント</param>
		/// <param name="et">追加テキストノード</param>
		/// <returns>追加したノード</returns>
		private UltraTreeNode AddText( EmeElement elParent, EmeText et )
		{
			UltraTreeNode n = null;
			// Adds nothing and returns null when the parent key is not found; the label is always
			// "<Text>" and the text itself lives only in the Tag.
			UltraTreeNode p = _tree.GetNodeByKey( elParent.Key );
			if( p != null )
			{
				n = p.Nodes.Add( et.Key, "<Text>" );
				n.Tag = et;
			}

			return n;
		}

		/// <summary>
		/// 現在のカーソル位置のノードの下にノードを追加する
		/// </summary>
		/// <param name="sName">エレメント名</param>
		/// <returns>追加したノードのEmeElement</returns>
		public EmeElement AddElementByCur( string sName )
		{
			UltraTreeNode p = this.SelectNode;
			// Only element nodes take children; with a text node selected, this returns null and
			// adds nothing.
			EmeElement elParent = p.Tag as EmeElement;
			if( elParent != null )
			{
				EmeElement el = new EmeElement( Doc, sName );
				UltraTreeNode n = AddElement( elParent, el );
				n.Expanded = true;
				return el;
			}

			return null;
		}

		public EmeText AddTextByCur( string sText )
		{
			UltraTreeNode p = this.SelectNode;
			// Same rule as AddElementByCur: text can be added only under a selected element.
			EmeElement elParent = p.Tag as EmeElement;
			if( elParent != null )
			{
				EmeText t = new EmeText( Doc, sText );
				UltraTreeNode n = AddText( elParent, t );
				n.Expanded = true;
				return t;
			}
			return null;
		}

		/// <summary>
		/// 現在のカーソル位置の同じ階層にエレメントを追加する
		/// </summary>
		/// <param name="sName">エレメント名</param>
		/// <returns>追加したノードのKey</returns>
		public string AddSiblingElementByCur( string sName )
		{
			UltraTreeNode n = this.SelectNode;
			if( n != null )
			{
				// The root has no parent, so nothing is added beside it and null is returned; the
				// new element goes at the end of the parent's children, not directly after the
				// selection.
				UltraTreeNode p = n.Parent;
				if( p != null )
				{
					EmeElement elParent = p.Tag as EmeElement;
					EmeElement el = new EmeElement( Doc, sName );
					AddElement( elParent, el );
					p.Expanded = true;
					return el.Key;
				}
			}

			return null;
		}

		/// <summary>
		/// 親ノードElementを返す
		/// </summary>
		/// <param name="emeNode">判定用ノード</param>
		/// <returns>親のノード、親が無い場合は、null</returns>
		public EmeNode GetParentNode( EmeNode emeNode )
		{
			EmeNode e = null;
			// Returns null both when the node is not in the tree and when it is the root.
			UltraTreeNode n = _tree.GetNodeByKey( emeNode.Key );
			if( n != null && n.Parent != null )
			{
				e = n.Parent.Tag as EmeNode;
			}
			return e;
		}

		/// <summary>
		/// ルートノードかどうかを判定
		/// </summary>
		/// <param name="emeNode">判定ノード</param>
		/// <returns></returns>
		public bool IsRootNode( EmeNode emeNode )
		{
			bool b = false;
			// Returns false for a node that is not in the tree.
			UltraTreeNode n = _tree.GetNodeByKey( emeNode.Key );

			// ルートの場合は、親は無い
			if( n != null && n.Parent == null )
				b = true;

			return b;
		}

		/// <summary>
		/// ノードの削除
		/// </summary>
		/// <param name="nDelete"></param>
		public void DeleteNode( EmeNode nDelete )
		{
			if( nDelete != null )
			{
				// Remove takes the node's whole subtree with it.
				UltraTreeNode n = this.UltraTree.GetNodeByKey( nDelete.Key );
				n.Remove();
			}
		}

		#region エレメントツリーのイベント


		private void _tree_AfterActivate(object sender, NodeEventArgs e)
		{
		}

		/// <summary>
		/// エレメントツリーのノードが選択された時、編集用コントロールを表示する
		/// </summary>
		private void _tree_AfterSelect(object sender, SelectEventArgs e)
		{
			// マルチ選択対応すると、これは使えない

			if( Doc != null )
			{
				// The editor is refreshed only when a node has become selected, not when the
				// selection is cleared.
				if( e.NewSelections.Count > 0 )
				{
					this.Edit.Edit();
				}
			}

		}

		private void _tree_BeforeSelect(object sender, BeforeSelectEventArgs e)
		{

		}

		#endregion

		private void EmeUcXmlTree_Load(object sender, System.EventArgs e)
		{
			// FullRowSelect is turned on at load time, outside the designer code.
			this._tree.FullRowSelect = true;
		}
	}
}
