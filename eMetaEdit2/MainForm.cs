/*
 * Edits one metadata XML document. A tree on the left mirrors the document, and a property-grid
 * tab edits whatever element is chosen in that tree. Selection moves through the ChangeNodeFrom*
 * methods, which share the static _bChanging flag so that a move started in one view is not
 * re-entered from another view's events. Once the form has loaded, handlers on the XmlDocument's
 * node events send each edit to the Undo recorder and to the UpdatedElement checks. Those checks
 * mark required but empty values in the tree with right-side image 7. The file commands (new,
 * open, save, save as, temporary save, templates, print) run inside BeginDisableUndo scopes, and
 * several clear the undo history afterwards.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using GrapeCity.Win.ElTabelle;
using Infragistics.Win.UltraWinTree;
using BZ.Windows;
using BZ.Tool;
using BZ.XML;

namespace eMetaEdit2
{
	/// <summary>
	/// Form の概要の説明です。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region レジストリキー

		// レジストリキー

		private const string RegKey_FormPosition = "FormPosition";

		#endregion

		/// <summary>
		/// Name of the attribute that DoWriteTemplate appends to the element while writing a
		/// template file. It carries the element's complex type name and is removed again right
		/// after the write.
		/// </summary>
		internal const string _sComplexTypeAtrName = "_ComplexName";
		/// <summary>
		/// Re-entrancy guard for the ChangeNodeFrom* methods. It is static, so it is shared by
		/// every instance of the form. While it is set, a nested selection change returns at once.
		/// </summary>
		private static bool _bChanging = false;

		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem mnuExit;
		internal UltraTree tree;
		private System.Windows.Forms.StatusBar statusBar;
		internal System.Windows.Forms.TabPage tabPageKihonNyuuryoku;
		private GrapeCity.Win.ElTabelle.WorkBook wbKihon;
		internal System.Windows.Forms.GroupBox gbString;
		internal GrapeCity.Win.Input.Edit editString;
		internal System.Windows.Forms.GroupBox gbComboBox;
		internal System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.MenuItem mnuFileSave;
		private System.Windows.Forms.SaveFileDialog saveXmlFileDialog;
		internal System.Windows.Forms.GroupBox gbNumber;
		internal GrapeCity.Win.Input.Number number;
		private System.Windows.Forms.MenuItem menuDebug;
		private System.Windows.Forms.MenuItem menuDebugEnumElement;
		private System.Windows.Forms.MenuItem mnuFileOpen;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.OpenFileDialog openXmlFileDialog;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItem2;
		internal System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageTemplate;
		internal System.Windows.Forms.PropertyGrid pg;
		private System.Windows.Forms.TabControl tabControlTree;
		private System.Windows.Forms.TabPage tabXmlDocument;
		private System.Windows.Forms.TabPage tabSchema;
		internal UltraTree treeXsd;
		private System.Windows.Forms.ImageList imageXsd;
		private System.Windows.Forms.ContextMenu cMenuXml;
		private System.Windows.Forms.MenuItem mnuXmlTree_Delete;
		private System.Windows.Forms.MenuItem mnuTool;
		private System.Windows.Forms.ToolBarButton tbbUp;
		private System.Windows.Forms.ImageList imageToolBar;
		private System.Windows.Forms.ToolBar toolBar;
		internal System.Windows.Forms.Label label;
		private System.Windows.Forms.ToolBarButton tbbRdTemp;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton tbbWtTemp;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter1;
		internal dd dataSet;
		private GrapeCity.Win.ElTabelle.Sheet shKihon;
		internal System.Windows.Forms.TextBox textHelp;
		internal System.Windows.Forms.Panel panelHelp;
		private System.Windows.Forms.ToolBarButton tbbOpen;
		private System.Windows.Forms.ToolBarButton tbbSave;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.MenuItem mnuAddElement;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.MenuItem mnuFileNew;
		private System.Windows.Forms.ToolBarButton tbbNew;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		internal System.Windows.Forms.GroupBox gbDate2;
		internal GrapeCity.Win.Input.Date dateTimePicker2;
		private System.Windows.Forms.ToolBarButton tbbBack;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem mnuUp;
		private System.Windows.Forms.MenuItem mnuBack;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem mnuFind;
		private System.Windows.Forms.ToolBarButton tbbFind;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.MenuItem mnuToolOption;
		private System.Windows.Forms.MenuItem mnuToolIkkatu;
		private System.Windows.Forms.MenuItem mnuUndo;
		private System.Windows.Forms.MenuItem mnuFileSaveAs;
		private System.Windows.Forms.MenuItem mnuSaveTemp;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.SaveFileDialog saveTempXmlFileDialog;
		private System.Windows.Forms.MenuItem mnuSchemaCheck;
		private System.Windows.Forms.ToolBarButton tbbSaveTemp;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton tbbChkXml;
		private System.Windows.Forms.MenuItem mnuDebugFind2;
		private System.Windows.Forms.MenuItem mnuRedo;
		private System.Windows.Forms.MenuItem mnuPrint;
		private System.Windows.Forms.MenuItem pageSetupMenu;
		private System.Windows.Forms.MenuItem printPreviewMenu;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem mnuDebugDate;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem mnuToolXml2Csv;
		private System.Windows.Forms.MenuItem mnuToolCsv2Xml;
		private System.Windows.Forms.MenuItem mnuPrintXSLT;
		private System.Windows.Forms.MenuItem menuItem12;
		/// <summary> 必要なデザイナ変数です。 </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Tab mode that was in force at the previous ChangeSelectTab call. ChangeSelectTab updates
		/// it before it branches.
		/// </summary>
		private ETabMode _TabModeLast = ETabMode.Unknown;
		public enum ETabMode
		{
			Unknown,
			KihonNyuuryoku,
			Template
		};
		/// <summary>
		/// Worked out from the selected tab page on every read. frm_Load removes the basic-input
		/// page from tabControl, so after that only Template or Unknown can come back.
		/// </summary>
		public ETabMode TabMode
		{
			get
			{
				if( tabControl.SelectedTab == tabPageKihonNyuuryoku )
					return ETabMode.KihonNyuuryoku;
				if( tabControl.SelectedTab == tabPageTemplate )
					return ETabMode.Template;
				return ETabMode.Unknown;
			}
		}


		/// <summary>
		/// Created on first use, with this form passed in, so every later reader shares one
		/// MainDoc.
		/// </summary>
		private MainDoc _doc = null;
		public MainDoc Doc
		{
			get
			{
				if( _doc == null )
				{
					_doc = new MainDoc( this );
				}
				return _doc;
			}
		}

		/// <summary>
		/// Helper for the basic-input tab, created lazily. Many handlers call its UpdateData even
		/// when that tab is not on screen.
		/// </summary>
		private TabKihonNyuuryoku _procTabKihonNyuuryoku = null;
		private TabKihonNyuuryoku procTabKihonNyuuryoku
		{
			get
			{
				if( _procTabKihonNyuuryoku == null )
				{
					_procTabKihonNyuuryoku = new TabKihonNyuuryoku( this );
				}
				return _procTabKihonNyuuryoku;
			}
		}

		/// <summary>
		/// Tree-side helper, created lazily on first access and bound to this form.
		/// </summary>
		private TreeXml _TreeXml = null;
		internal TreeXml TreeXml
		{
			get
			{
				if( _TreeXml == null )
				{
					_TreeXml = new TreeXml( this );
				}
				return _TreeXml;
			}
		}

		/// <summary>
		/// Gives the Template folder under the startup folder. Reading this property creates the
		/// folder when it does not exist yet, so the read has a side effect on disk.
		/// </summary>
		public string TemlateFolder
		{
			get
			{
				string sTemlateFolder;
				
				sTemlateFolder = AppX.StartupFolder + "\\Template";
	
				if( !System.IO.Directory.Exists(sTemlateFolder) )
				{
					System.IO.Directory.CreateDirectory(sTemlateFolder );
				}

				return sTemlateFolder;
			}
		}
	
		/// <summary>
		/// Built on Doc, so the first read of Undo also creates the MainDoc if it does not exist
		/// yet.
		/// </summary>
		private Undo _undo = null;
		public Undo Undo
		{
			get
			{
				if( _undo == null )
				{
					_undo = new Undo(this.Doc);
				}
				return _undo;
			}
		}

		/// <summary>
		/// 辞書(dd.csv)。デザイナのdataSetと同じもの。
		/// </summary>
		internal dd dd
		{
			get{ return dataSet; }
		}

		public WorkBook WorkBookElemntKihonNyuuryoku
		{
			get{ return wbKihon; }
		}
		
		public Sheet SheetElemntKihonNyuuryoku
		{
			get{ return shKihon; }
		}

		/// <summary>
		/// Nesting depth of ChangeSelectTab. It rises on entry and falls before return, and a call
		/// made from inside a tab switch makes it reach 2.
		/// </summary>
		private int _iChangeSelectTabRec = 0;
		/// <summary>
		/// Size of the IME composition string seen at the previous KeyUp on the tab control.
		/// tabControl_KeyUp uses it to tell an Enter that commits IME text from a plain Enter.
		/// </summary>
		private int _iLastImmInput = 0;
		/// <summary>
		/// Stays null until Page Setup is first opened. After that the same PageSettings object is
		/// given to both print and print preview.
		/// </summary>
		private PageSettings _storedPageSettings = null;

		/// <summary> コンストラクタ </summary>
		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// OLE DB のアダプタとコマンドは接続を持たず使われない。Mono の OleDb は破棄で例外を投げるので、ファイナライズしない。
			foreach( Component c in new Component[] { oleDbDataAdapter1, oleDbSelectCommand1, oleDbInsertCommand1, oleDbUpdateCommand1, oleDbDeleteCommand1 } )
			{
				GC.SuppressFinalize( c );
			}
		}

		public BZ.Windows.XSetStatusText CreateTempStatusText()
		{
			return new XSetStatusText( statusBar );
		}

		/// <summary>
		/// Passes on only text nodes whose parent is an element, and it passes on that parent. Node
		/// events report the XmlText when a value is edited, so this turns a text edit into a check
		/// of the owning element. Other node kinds are ignored here.
		/// </summary>
		internal void UpdatedElement( XmlNode n )
		{
			if( n is XmlText )
			{
				XmlNode pn = n.ParentNode;
				if( pn is XmlElement )
				{
					UpdatedElement( (XmlElement)pn );
				}
			}
		}
		
		/// <summary>
		/// Runs the check on the element's own section first. It stops when the document has no
		/// root, because the two whole-document checks that follow both start from DocumentElement.
		/// </summary>
		internal void UpdatedElement( XmlElement el )
		{
			// 単体のチェック
			UpdatedElement_CheckSection( el );

			if( Doc.Xml.DocumentElement == null ) return;

			// 複数項目から整合性をチェック。
			UpdatedElement_CheckHierarchy();

			// mdContactのチェック
			UpdatedElement_CheckContacts();
		}

		/// <summary>
		/// For each mdContact directly under the root, it first clears the marks on rpIndName,
		/// rpOrgName and rpPosName. If all three are missing or empty, it marks every one of them
		/// that exists. Example: rpIndName "" and rpOrgName "X" leave both unmarked, because one
		/// filled name is enough.
		/// </summary>
		private void UpdatedElement_CheckContacts()
		{
			XmlElement rootElement = this.Doc.Xml.DocumentElement as XmlElement;
			if( rootElement == null ) return;

			ArrayList alNodeList = null;

			XmlNodeList mdContacts = rootElement.SelectNodes( "./mdContact" );

			// The single node list is wrapped in an ArrayList, so the outer loop runs exactly
			// once.
			alNodeList = new ArrayList();
			alNodeList.Add( mdContacts );

			foreach( XmlNodeList nl in alNodeList )
			{
				foreach( XmlNode mdContact in nl )
				{
					XmlNode indElement = mdContact.SelectSingleNode( "./rpIndName" );
					XmlNode orgElement = mdContact.SelectSingleNode( "./rpOrgName" );
					XmlNode posElement = mdContact.SelectSingleNode( "./rpPosName" );

					TreeXmlNodeInfo infoInd = null;
					TreeXmlNodeInfo infoOrg = null;
					TreeXmlNodeInfo infoPos = null;

					if( indElement != null )
					{
						infoInd = this.TreeXml.GetInfo( (XmlElement)indElement );
					}
					if( orgElement != null )
					{
						infoOrg = this.TreeXml.GetInfo( (XmlElement)orgElement );
					}
					if( posElement != null )
					{
						infoPos = this.TreeXml.GetInfo( (XmlElement)posElement );
					}

					// Marks are cleared before the emptiness test, so a contact that was flagged
					// loses all its marks as soon as any one of the names gets a value.
					if( infoInd != null )
						infoInd.Node.RightImages.Clear();

					if( infoOrg != null )
						infoOrg.Node.RightImages.Clear();
		
					if( infoPos != null )
						infoPos.Node.RightImages.Clear();
					
					if( indElement != null && indElement.InnerText != null && indElement.InnerText.Length >= 1 )
						continue;

					if( orgElement != null && orgElement.InnerText != null && orgElement.InnerText.Length >= 1 )
						continue;

					if( posElement != null && posElement.InnerText != null && posElement.InnerText.Length >= 1 )
						continue;

					// Image index 7 is the mark this form uses for a required value that is
					// missing.
					if( infoInd != null )
						infoInd.Node.RightImages.Add( 7 );

					if( infoOrg != null )
						infoOrg.Node.RightImages.Add( 7 );
		
					if( infoPos != null )
						infoPos.Node.RightImages.Add( 7 );
				}
			}
		}
		/// <summary>
		/// Cross-field rules driven by the mdHrLv values directly under the root. b005 is set
		/// when any mdHrLv equals "005", and iCount counts the non-empty ones. Every affected flag
		/// is cleared first, so the whole document is judged afresh on each call.
		/// </summary>
		private void UpdatedElement_CheckHierarchy()
		{
			bool b005 = false;

			XmlElement rootElement = this.Doc.Xml.DocumentElement as XmlElement;
			if( rootElement == null ) return;

			int iCount = 0;
			
			XmlNodeList mdHrLvs = rootElement.SelectNodes( "./mdHrLv" );
			// Both "005" and any other non-empty value add to iCount, and empty values are
			// skipped. Example: values "005", "" and "002" give b005 true and iCount 2.
			foreach( XmlNode mdHrLv in mdHrLvs )
			{
				if( mdHrLv.InnerText != null && mdHrLv.InnerText.Length >= 1 )
				{
					if( mdHrLv.InnerText == "005" )
					{
						b005 = true;
						iCount ++;
					}
					else
					{
						iCount ++;
					}
				}
			}

			{
				int nError = 0;
				{
					XmlNodeList mdHrLvNames = rootElement.SelectNodes( "./mdHrLvName" );
					foreach( XmlNode mdHrLvName in mdHrLvNames )
					{
						TreeXmlNodeInfo info = this.TreeXml.GetInfo( (XmlElement)mdHrLvName );
						if( info != null )
							info.Node.RightImages.Clear();

						if( mdHrLvName.InnerText == null || mdHrLvName.InnerText.Length < 1 )
						{
							// An empty mdHrLvName is flagged only when no mdHrLv is "005" and at
							// least one mdHrLv has a value. Example: values {"", "003"} give
							// iCount 1 and b005 false, so it is flagged; {"005"} does not flag
							// it.
							if( !b005 && iCount > 0 )
							{
								if( info != null )
								{
									nError ++;
									info.Node.RightImages.Add( 7 );
								}
							}
						}
					}

					// Marks an empty tpCat under the opposite condition to mdHrLvName: some mdHrLv
					// is "005", or no mdHrLv has a value. Example: with no mdHrLv at all, iCount
					// is 0, so an empty tpCat is marked.
					XmlNodeList tpCats = rootElement.SelectNodes( "./dataIdInfo/tpCat" );
					foreach( XmlNode tpCat in tpCats )
					{
						TreeXmlNodeInfo info = this.TreeXml.GetInfo( (XmlElement)tpCat );
						if( info != null )
							info.Node.RightImages.Clear();

						if( tpCat.InnerText == null || tpCat.InnerText.Length < 1 )
						{
							if( b005 || iCount < 1 )
							{
								if( info != null )
								{
									nError ++;
									info.Node.RightImages.Add( 7 );
								}
							}
						}
					}

					// 親メタデータから作成された
					{
						// Uses the same condition as mdHrLvName. The element is marked only when
						// it has a tree node, and its old mark is cleared first.
						XmlNode mdParentID = rootElement.SelectSingleNode( "./mdParentID" );
						if( mdParentID != null )
						{
							TreeXmlNodeInfo info = this.TreeXml.GetInfo( (XmlElement)mdParentID );
							if( info != null )
							{
								info.Node.RightImages.Clear();

								if( !b005 && iCount > 0 )
								{
									if( mdParentID == null || mdParentID.InnerText == null || mdParentID.InnerText.Length <= 0 )
									{
										info.Node.RightImages.Add( 7 );
									}
								}
							}
						}
					}

					// 非該当の場合の理由
					XmlNodeList dqInfos = rootElement.SelectNodes( "./dqInfo" );
					// For each dqInfo, every scpLvlDesc under dqScope is cleared and then marked
					// when empty, unless that dqInfo's scpLvl text is "005", "006" or empty. When
					// scpLvl is missing or has no tree node, every empty scpLvlDesc is marked.
					// Example: scpLvl "001" with an empty scpLvlDesc is marked; scpLvl "006" is
					// not.
					foreach( XmlNode dqInfo in dqInfos )
					{
						// 地域レベル名
						XmlNode scpLvl = dqInfo.SelectSingleNode( "./dqScope/scpLvl" );
						TreeXmlNodeInfo info_scpLvl = null;
						if( scpLvl != null )
						{
							info_scpLvl = this.TreeXml.GetInfo( (XmlElement)scpLvl );
						}
							
						// 備考
						nError = 0;
						XmlNodeList scpLvlDescs = null;
						scpLvlDescs = dqInfo.SelectNodes( "./dqScope/scpLvlDesc" );
						if( scpLvlDescs != null )
						{
							foreach( XmlNode scpLvlDesc in scpLvlDescs )
							{
								TreeXmlNodeInfo info_scpLvlDesc = null;
								if( scpLvlDesc != null )
								{
									info_scpLvlDesc = this.TreeXml.GetInfo( (XmlElement)scpLvlDesc );
								}

								if( info_scpLvlDesc != null )
								{
									info_scpLvlDesc.Node.RightImages.Clear();
								}

								// 種類
								if( info_scpLvl == null || info_scpLvl.Element.InnerText != null )
								{
									if( info_scpLvl == null || info_scpLvl.Element.InnerText != "005" )
									{
										if( info_scpLvl == null || info_scpLvl.Element.InnerText != "006" )
										{
											if( info_scpLvl == null || info_scpLvl.Element.InnerText != "" )
											{
												if( info_scpLvlDesc != null )
												{
													if( scpLvlDesc.InnerText == null || scpLvlDesc.InnerText.Length < 1 )
													{
														info_scpLvlDesc.Node.RightImages.Add( 7 );
														nError++;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Rechecks the whole top-level section that holds el, where a section is the ancestor that
		/// sits directly under the document root. It clears the section's mark and marks it when
		/// the section itself is a required leaf left empty. Otherwise it marks the section
		/// together with every required empty leaf under it.
		/// </summary>
		private void UpdatedElement_CheckSection( XmlElement el )
		{
			// Elements that have no tree node are skipped entirely, so none of their marks are
			// touched.
			TreeXmlNodeInfo info = this.TreeXml.GetInfo( el );
			if( info != null )
			{
				XmlElement pel = el.ParentNode as XmlElement;
				if( pel != null )
				{
					string sPath = "./" + el.Name;
					XmlNodeList nl = pel.SelectNodes( sPath, MainDoc.Doc.NamespaceManager );
					int iCount = nl.Count;
				}

				// Only leaf value types go on. Complex elements return here and keep whatever
				// marks they already have.
				switch( info.XSchemaElement.SchemaElementType )
				{
					case XXmlSchemaElement.ESchemaElementType.SimpleType_Restriction:
					case XXmlSchemaElement.ESchemaElementType.SchemaDataType:
						break;
					default:
						return;
				}

				// The element's own mark is cleared first. The alError loop below adds it back
				// only when it is still one of the empty required leaves.
				info.Node.RightImages.Clear();

				TreeXmlNodeInfo RootInfo = info;

				// Climbs until the parent is the root. Example: for
				// root/dataIdInfo/idCitation/resTitle, RootInfo ends at dataIdInfo. When el is the
				// root itself, the loop stops at once and the check below returns.
				for(;;)
				{
					if( RootInfo == null ) break;
					if( RootInfo.Element == Doc.Xml.DocumentElement ) break;
					if( RootInfo.Parent.Element == Doc.Xml.DocumentElement ) break;

					RootInfo = RootInfo.Parent;
				}

				if( RootInfo == null ) return;
				if( RootInfo.Element == Doc.Xml.DocumentElement ) return;

				ArrayList alError = new ArrayList();
				// Fills alError with every required leaf under the section that is still empty.
				UpdatedElement_CheckTree( RootInfo, alError );

				// The section's mark is worked out again on every call, so fixing the last empty
				// leaf removes it.
				RootInfo.Node.RightImages.Clear();

				// A section that is itself a required leaf is judged only by its own text. It
				// returns straight after marking, and alError is not used.
				if( RootInfo.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.SchemaDataType )
				{
					if( RootInfo.SchemaElement.MinOccurs > 0 )
					{
						if( RootInfo.Element.InnerText == null || RootInfo.Element.InnerText.Length < 1 )
						{
							RootInfo.Node.RightImages.Add( 7 );
							return;
						}
					}
				}

				if( RootInfo.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.SimpleType_Restriction )
				{
					if( RootInfo.SchemaElement.MinOccurs > 0  )
					{
						if( RootInfo.Element.InnerText == null || RootInfo.Element.InnerText.Length < 1 )
						{
							RootInfo.Node.RightImages.Add( 7 );
							return;
						}
					}
				}

				// One empty leaf is enough to mark the section, and each collected leaf gets its
				// own mark as well.
				if( alError.Count > 0 )
				{
					RootInfo.Node.RightImages.Add( 7 );
					foreach( TreeXmlNodeInfo errorInfo in alError )
					{
						errorInfo.Node.RightImages.Clear();
						errorInfo.Node.RightImages.Add( 7 );
					}
					return;
				}

				info.Node.RightImages.Clear();

			}
		}

		/// <summary>
		/// Entry point of the required-field walk. An optional section root is not walked at all;
		/// otherwise each direct tree child goes to UpdatedElement_CheckTreeNode.
		/// </summary>
		private void UpdatedElement_CheckTree( TreeXmlNodeInfo info, ArrayList alInfo )
		{
			if( info.SchemaElement.MinOccurs < 1 )
			{
				return;
			}

			foreach( UltraTreeNode n in info.Node.Nodes )
			{
				UpdatedElement_CheckTreeNode( n, alInfo );
			}
		}


		/// <summary>
		/// Works recursively. An optional node prunes its whole subtree, so required leaves below
		/// an optional parent are never reported. Whether a node is a branch or a leaf is decided
		/// by its tree children, not by its schema type.
		/// </summary>
		private void UpdatedElement_CheckTreeNode( UltraTreeNode n, ArrayList alInfo )
		{
			TreeXmlNodeInfo info = new TreeXmlNodeInfo( n );

			if( info.SchemaElement.MinOccurs < 1 )
			{
				return;
			}

			if( n.Nodes.Count > 0 )
			{
				foreach( UltraTreeNode n2 in n.Nodes )
				{
					UpdatedElement_CheckTreeNode( n2, alInfo );
				}
			}
			else
			{
				XmlElement el = info.Element;
				XmlElement elp = el.ParentNode as XmlElement;

				int iCount = 0;
				if( elp != null )
				{
					string sPath = "./" + el.Name;
					// The count includes el itself, because the path selects el's same-named
					// siblings under its parent.
					XmlNodeList nl = elp.SelectNodes( sPath, MainDoc.Doc.NamespaceManager );
					iCount = nl.Count;
				}
				switch( info.XSchemaElement.SchemaElementType )
				{
					case XXmlSchemaElement.ESchemaElementType.SimpleType_Restriction:
					case XXmlSchemaElement.ESchemaElementType.SchemaDataType:
						break;
					default:
						return;
				}
				// Example: MinOccurs 1 with only this element present gives count 1, so an empty
				// one is reported. With two same-named elements the count is 2, which is above 1,
				// so neither is reported.
				if( el.InnerText.Length < 1 && info.SchemaElement.MinOccurs >= iCount )
				{
					alInfo.Add( info );
				}
			}
		}

		/// <summary>
		/// Puts focus on the first visible editor, checked in a fixed order. When none is visible,
		/// focus does not move.
		/// </summary>
		public void SetFocusTabVisible()
		{
			if( wbKihon.Visible )
			{
				shKihon.Focus();
			}
			else if( gbString.Visible )
			{
				editString.Focus();
			}
			else if( gbComboBox.Visible  )
			{
				comboBox.Focus();
			}
			else if( gbDate2.Visible )
			{
				dateTimePicker2.Focus();
			}
			else if( gbNumber.Visible )
			{
				number.Focus();
			}

		}

		public void DoExit()
		{
			// Close raises Frm_Closing, which asks whether to save before the form goes away.
			this.Close();
		}

		/// <summary>
		/// Asks whether to save before starting over, naming the current file when there is one.
		/// Yes saves through DoSaveAs and abandons the new document when that returns false. No
		/// goes straight on, and Cancel or closing the box abandons it.
		/// </summary>
		private void DoFileNew()
		{
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					string sMsg;
					if( Doc.DocumentFileName == null || Doc.DocumentFileName.Length < 1 )
					{
						sMsg = "現在の編集データを保存しますか";
					}
					else
					{
						sMsg = "'" + Doc.DocumentFileName + "' を保存しますか";
					}
					DialogResult result = MessageBox.Show( this, sMsg, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
					if( result == DialogResult.Yes )
					{
						if( !DoSaveAs() )
						{
							return;
						}
					}
					else if( result == DialogResult.No )
					{
					}
					else
					{
						return;
					}
					FileNew();
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
		}

		/// <summary>
		/// Clears the file name, reloads the startup template and rebuilds the tree. It then makes
		/// sure mdDateSt holds a date and selects the root node. The undo history is cleared last,
		/// so the starting content cannot be undone.
		/// </summary>
		private void FileNew()
		{
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					Doc.DocumentFileName = "";
					// When templateXML.xml is absent, LoadDefaultXml returns without touching
					// Doc.Xml, and the current content stays.
					LoadDefaultXml();
					this.TreeXml.Init();

					string sPath = "./mdDateSt";

					XmlNode n = this.Doc.Xml.DocumentElement.SelectSingleNode( sPath, MainDoc.Doc.NamespaceManager );

					if( n != null )
					{
						XmlElement el = (XmlElement)n;
						// Only an empty date is filled, so a date already present in the template
						// is kept.
						if( el.InnerText.Length < 1 )
						{
							el.InnerText = DateTime.Now.ToString( MainDoc.DateFormat );
						}
						this.UpdatedElement_CheckSection( el );
					}
					else
					{
						TreeXmlNodeInfo info_Root;
						info_Root = this.TreeXml.GetInfo( Doc.Xml.DocumentElement );
		
						// When mdDateSt is absent, the root's info is asked to set that
						// sub-element's text, and the root is passed to the section check.
						info_Root.SetSubElementInnerText( "mdDateSt", DateTime.Now.ToString( MainDoc.DateFormat ) );
						this.UpdatedElement_CheckSection( info_Root.Element );
					}

					pg.HelpVisible = true;

					// Node 0 is the tree's root. ChangeNodeFromOther selects it, switches to the
					// template tab and adds a history entry.
					this.ChangeNodeFromOther( this.tree.Nodes[ 0 ]  );

				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			this.Undo.Clear();
		}

		/// <summary>
		/// Opens through the input XSLT when it is present. Each mdContact node is relabelled by its
		/// role after the load. Undo is cleared so its history never spans two files.
		/// </summary>
		private void DoOpen()
		{
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					// Cancelling the dialog or returning an empty name loads nothing. The
					// Undo.Clear below still runs either way.
					if( openXmlFileDialog.ShowDialog( this ) == DialogResult.OK && openXmlFileDialog.FileName.Length > 0 )
					{
						using( new BZ.Tool.XWaitCursor())
						{
							// 開く
							Doc.Xml.RemoveAll();
							// LoadXml fills and returns the very instance it was given. That keeps
							// the node-event handlers hooked in frm_Load attached.
							Doc.Xml = LoadXml( Doc.Xml, openXmlFileDialog.FileName, true );
		
							// ツリービューを作り直す
							this.TreeXml.Init();

							// ファイル名を入れる
							Doc.DocumentFileName = openXmlFileDialog.FileName;

							// Sets the label of each mdContact tree node from the display text of
							// its role code.
							foreach( XmlNode n in this.Doc.Xml.DocumentElement.SelectNodes( "./mdContact/role", MainDoc.Doc.NamespaceManager ) )
								RoleChange( n );
						}
					}
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			this.Undo.Clear();
		}
		/// <summary>
		/// Pushes pending basic-input edits into the document and writes Doc.Xml. It does no
		/// coordinate transform and no schema check.
		/// </summary>
		private void Save()
		{
			procTabKihonNyuuryoku.UpdateData();
			Save( this.Doc.Xml );
		}

		/// <summary>
		/// Writes xml under the current file name and does nothing when there is none. A name
		/// ending in ".xmlsave" loses its last four characters, so "a.xmlsave" becomes "a.xml" and
		/// the document keeps that name afterwards. The extension test is case-sensitive. Returns
		/// whether the file was written.
		/// </summary>
		private bool Save( XmlDocument xml )
		{
			bool bSaved = false;
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					if( !Doc.IsDocumentFileName )
					{
						return false;
					}
					string sPath;
					System.IO.FileInfo ff = new System.IO.FileInfo( Doc.DocumentFileName );
					if( ff.Extension == ".xmlsave" )
					{
						sPath = ff.FullName.Substring( 0, ff.FullName.Length - 4 );
					}
					else
					{
						sPath = Doc.DocumentFileName;
					}
					// DocumentFileName is set to the path written, even when SaveXml reports
					// failure.
					bSaved = Doc.SaveXml( sPath, xml );
					Doc.DocumentFileName = sPath;
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			this.Undo.Clear();
			return bSaved;
		}

		/// <summary>
		/// Falls back to DoSaveAs when there is no file name yet. The order is: flush the
		/// basic-input edits, run the coordinate transform, then run the schema check when XsdCheck
		/// is on.
		/// </summary>
		private bool DoSave()
		{
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					if( !Doc.IsDocumentFileName )
					{
						return DoSaveAs();
					}
					XmlDocument xmlCheck = null;
		
					procTabKihonNyuuryoku.UpdateData();
					Doc.SaveXml_CoordinateTransform();
		
					if( Doc.XsdCheck )
					{
						// A failed check writes nothing and returns false. A passing check may
						// hand back a separate document in xmlCheck, and that document is written
						// instead of Doc.Xml.
						if( !Doc.CheckXml( "ログ－XMLファイルは保存されませんでした。", out xmlCheck  ) )
						{
							return false;
						}
					}
		
					if( xmlCheck == null )
					{
						Save();
					}
					else
					{
						Save( xmlCheck );
					}
		
					return true;
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			return false;
		}
				
		/// <summary>
		/// Same preparation as DoSave, then it always asks for a file name. The dialog is prefilled
		/// with the current name, with ".xmlsave" cut to ".xml". Cancel or a failed write returns
		/// false.
		/// </summary>
		private bool DoSaveAs()
		{
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					procTabKihonNyuuryoku.UpdateData();
					XmlDocument xmlCheck = null;
					Doc.SaveXml_CoordinateTransform();
		
					if( Doc.XsdCheck )
					{
						if( !Doc.CheckXml( "ログ－XMLファイルは保存されませんでした。", out xmlCheck  ) )
						{
							return false;
						}
					}
		
					if( xmlCheck == null )
					{
						// With no checked copy, the live document is written.
						xmlCheck = Doc.Xml;
					}

					saveXmlFileDialog.FileName = Doc.DocumentFileName;
					if( Doc.DocumentFileName != null && Doc.DocumentFileName.Length > 0 )
					{
						System.IO.FileInfo ff = new System.IO.FileInfo( Doc.DocumentFileName );
						if(ff.Extension == ".xmlsave" )
						{
							saveXmlFileDialog.FileName = ff.FullName.Substring( 0, ff.FullName.Length - 4 );
						}
					}

					if( saveXmlFileDialog.ShowDialog( this ) == DialogResult.OK && saveXmlFileDialog.FileName.Length > 0 )
					{
						// The chosen name is stored before Save runs, so Save writes there. Save
						// again cuts a ".xmlsave" ending to ".xml".
						Doc.DocumentFileName = saveXmlFileDialog.FileName;
						using( new BZ.Tool.XWaitCursor())
						{
							return Save( xmlCheck );
						}
					}
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			return false;
		}
		
		/// <summary>
		/// Writes Doc.Xml exactly as it stands to the chosen file. It does no basic-input flush, no
		/// transform and no check, and DocumentFileName stays the same. Success returns from inside
		/// the using, so the Clear below runs only after a cancel or a caught exception.
		/// </summary>
		private bool DoSaveTempAs()
		{
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					if( saveTempXmlFileDialog.ShowDialog( this ) == DialogResult.OK && saveTempXmlFileDialog.FileName.Length > 0 )
					{
						using( new BZ.Tool.XWaitCursor())
						{
							return Doc.SaveXml( saveTempXmlFileDialog.FileName, Doc.Xml );
						}
					}
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			this.Undo.Clear();

			return false;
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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuFileNew = new System.Windows.Forms.MenuItem();
			this.mnuFileOpen = new System.Windows.Forms.MenuItem();
			this.mnuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.mnuFileSave = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuSaveTemp = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuPrintXSLT = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.mnuPrint = new System.Windows.Forms.MenuItem();
			this.pageSetupMenu = new System.Windows.Forms.MenuItem();
			this.printPreviewMenu = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.mnuFind = new System.Windows.Forms.MenuItem();
			this.mnuUndo = new System.Windows.Forms.MenuItem();
			this.mnuRedo = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuUp = new System.Windows.Forms.MenuItem();
			this.mnuBack = new System.Windows.Forms.MenuItem();
			this.mnuTool = new System.Windows.Forms.MenuItem();
			this.mnuToolOption = new System.Windows.Forms.MenuItem();
			this.mnuToolIkkatu = new System.Windows.Forms.MenuItem();
			this.mnuSchemaCheck = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuToolXml2Csv = new System.Windows.Forms.MenuItem();
			this.mnuToolCsv2Xml = new System.Windows.Forms.MenuItem();
			this.menuDebug = new System.Windows.Forms.MenuItem();
			this.menuDebugEnumElement = new System.Windows.Forms.MenuItem();
			this.mnuDebugFind2 = new System.Windows.Forms.MenuItem();
			this.mnuDebugDate = new System.Windows.Forms.MenuItem();
			this.tree = new Infragistics.Win.UltraWinTree.UltraTree();
			this.cMenuXml = new System.Windows.Forms.ContextMenu();
			this.mnuXmlTree_Delete = new System.Windows.Forms.MenuItem();
			this.mnuAddElement = new System.Windows.Forms.MenuItem();
			this.imageXsd = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageKihonNyuuryoku = new System.Windows.Forms.TabPage();
			this.gbDate2 = new System.Windows.Forms.GroupBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.gbNumber = new System.Windows.Forms.GroupBox();
			this.gbComboBox = new System.Windows.Forms.GroupBox();
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.wbKihon = new GrapeCity.Win.ElTabelle.WorkBook();
			this.shKihon = new GrapeCity.Win.ElTabelle.Sheet();
			this.gbString = new System.Windows.Forms.GroupBox();
			this.editString = new GrapeCity.Win.Input.Edit();
			this.label = new System.Windows.Forms.Label();
			this.panelHelp = new System.Windows.Forms.Panel();
			this.textHelp = new System.Windows.Forms.TextBox();
			this.tabPageTemplate = new System.Windows.Forms.TabPage();
			this.pg = new System.Windows.Forms.PropertyGrid();
			this.dateTimePicker2 = new GrapeCity.Win.Input.Date();
			this.number = new GrapeCity.Win.Input.Number();
			this.saveXmlFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.openXmlFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.tabControlTree = new System.Windows.Forms.TabControl();
			this.tabXmlDocument = new System.Windows.Forms.TabPage();
			this.tabSchema = new System.Windows.Forms.TabPage();
			this.treeXsd = new Infragistics.Win.UltraWinTree.UltraTree();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.tbbNew = new System.Windows.Forms.ToolBarButton();
			this.tbbOpen = new System.Windows.Forms.ToolBarButton();
			this.tbbSave = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.tbbSaveTemp = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.tbbFind = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.tbbChkXml = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.tbbBack = new System.Windows.Forms.ToolBarButton();
			this.tbbUp = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.tbbWtTemp = new System.Windows.Forms.ToolBarButton();
			this.tbbRdTemp = new System.Windows.Forms.ToolBarButton();
			this.imageToolBar = new System.Windows.Forms.ImageList(this.components);
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDataAdapter1 = new System.Data.OleDb.OleDbDataAdapter();
			this.dataSet = new eMetaEdit2.dd();
			this.saveTempXmlFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.tree)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabPageKihonNyuuryoku.SuspendLayout();
			this.gbComboBox.SuspendLayout();
			this.wbKihon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.shKihon)).BeginInit();
			this.gbString.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editString)).BeginInit();
			this.panelHelp.SuspendLayout();
			this.tabPageTemplate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateTimePicker2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number)).BeginInit();
			this.tabControlTree.SuspendLayout();
			this.tabXmlDocument.SuspendLayout();
			this.tabSchema.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeXsd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem1,
																					 this.menuItem7,
																					 this.menuItem6,
																					 this.mnuTool,
																					 this.menuDebug});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFileNew,
																					  this.mnuFileOpen,
																					  this.mnuFileSaveAs,
																					  this.mnuFileSave,
																					  this.menuItem8,
																					  this.mnuSaveTemp,
																					  this.menuItem3,
																					  this.mnuPrintXSLT,
																					  this.menuItem12,
																					  this.mnuPrint,
																					  this.pageSetupMenu,
																					  this.printPreviewMenu,
																					  this.menuItem5,
																					  this.mnuExit});
			this.menuItem1.Text = "ファイル(&F)";
			// 
			// mnuFileNew
			// 
			this.mnuFileNew.Index = 0;
			this.mnuFileNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.mnuFileNew.Text = "新規(&N)";
			this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.Index = 1;
			this.mnuFileOpen.Text = "開く";
			this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.Index = 2;
			this.mnuFileSaveAs.Text = "名前を付けて保存";
			this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Index = 3;
			this.mnuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnuFileSave.Text = "保存(&S)";
			this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 4;
			this.menuItem8.Text = "-";
			// 
			// mnuSaveTemp
			// 
			this.mnuSaveTemp.Index = 5;
			this.mnuSaveTemp.Text = "一時保存";
			this.mnuSaveTemp.Click += new System.EventHandler(this.mnuSaveTemp_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 6;
			this.menuItem3.Text = "-";
			// 
			// mnuPrintXSLT
			// 
			this.mnuPrintXSLT.Index = 7;
			this.mnuPrintXSLT.Text = "レイアウト印刷";
			this.mnuPrintXSLT.Click += new System.EventHandler(this.mnuPrintXSLT_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 8;
			this.menuItem12.Text = "-";
			// 
			// mnuPrint
			// 
			this.mnuPrint.Index = 9;
			this.mnuPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.mnuPrint.Text = "印刷";
			this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
			// 
			// pageSetupMenu
			// 
			this.pageSetupMenu.Index = 10;
			this.pageSetupMenu.Text = "ページ設定";
			this.pageSetupMenu.Click += new System.EventHandler(this.pageSetupMenu_Click);
			// 
			// printPreviewMenu
			// 
			this.printPreviewMenu.Index = 11;
			this.printPreviewMenu.Text = "印刷プレビュー";
			this.printPreviewMenu.Click += new System.EventHandler(this.printPreviewMenu_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 12;
			this.menuItem5.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 13;
			this.mnuExit.Text = "終了(&X)";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFind,
																					  this.mnuUndo,
																					  this.mnuRedo});
			this.menuItem7.Text = "編集(&E)";
			// 
			// mnuFind
			// 
			this.mnuFind.Index = 0;
			this.mnuFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.mnuFind.Text = "検索/置換(&F)";
			this.mnuFind.Click += new System.EventHandler(this.mnuFind_Click);
			// 
			// mnuUndo
			// 
			this.mnuUndo.Index = 1;
			this.mnuUndo.Shortcut = System.Windows.Forms.Shortcut.AltBksp;
			this.mnuUndo.Text = "Undo";
			this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
			// 
			// mnuRedo
			// 
			this.mnuRedo.Index = 2;
			this.mnuRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			this.mnuRedo.Text = "Redo";
			this.mnuRedo.Click += new System.EventHandler(this.mnuRedo_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 2;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuUp,
																					  this.mnuBack});
			this.menuItem6.Text = "表示(&V)";
			// 
			// mnuUp
			// 
			this.mnuUp.Index = 0;
			this.mnuUp.Text = "上へ";
			this.mnuUp.Click += new System.EventHandler(this.mnuUp_Click);
			// 
			// mnuBack
			// 
			this.mnuBack.Index = 1;
			this.mnuBack.Text = "前に戻る";
			this.mnuBack.Click += new System.EventHandler(this.mnuBack_Click);
			// 
			// mnuTool
			// 
			this.mnuTool.Index = 3;
			this.mnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuToolOption,
																					this.mnuToolIkkatu,
																					this.mnuSchemaCheck,
																					this.menuItem9});
			this.mnuTool.Text = "ツール(&T)";
			// 
			// mnuToolOption
			// 
			this.mnuToolOption.Index = 0;
			this.mnuToolOption.Text = "オプション(&O)";
			this.mnuToolOption.Visible = false;
			this.mnuToolOption.Click += new System.EventHandler(this.mnuToolOption_Click);
			// 
			// mnuToolIkkatu
			// 
			this.mnuToolIkkatu.Index = 1;
			this.mnuToolIkkatu.Text = "一括変換";
			this.mnuToolIkkatu.Visible = false;
			this.mnuToolIkkatu.Click += new System.EventHandler(this.mnuToolIkkatu_Click);
			// 
			// mnuSchemaCheck
			// 
			this.mnuSchemaCheck.Index = 2;
			this.mnuSchemaCheck.Text = "XMLチェック";
			this.mnuSchemaCheck.Click += new System.EventHandler(this.mnuSchemaCheck_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 3;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuToolXml2Csv,
																					  this.mnuToolCsv2Xml});
			this.menuItem9.Text = "CSV変換";
			// 
			// mnuToolXml2Csv
			// 
			this.mnuToolXml2Csv.Index = 0;
			this.mnuToolXml2Csv.Text = "XML(JMP2.0)からCSVへ変換";
			this.mnuToolXml2Csv.Click += new System.EventHandler(this.mnuToolXml2Csv_Click);
			// 
			// mnuToolCsv2Xml
			// 
			this.mnuToolCsv2Xml.Index = 1;
			this.mnuToolCsv2Xml.Text = "CSVからXML(JMP2.0)へ変換";
			this.mnuToolCsv2Xml.Click += new System.EventHandler(this.mnuToolCsv2Xml_Click);
			// 
			// menuDebug
			// 
			this.menuDebug.Index = 4;
			this.menuDebug.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuDebugEnumElement,
																					  this.mnuDebugFind2,
																					  this.mnuDebugDate});
			this.menuDebug.Text = "Debug";
			// 
			// menuDebugEnumElement
			// 
			this.menuDebugEnumElement.Index = 0;
			this.menuDebugEnumElement.Text = "エレメント一覧";
			this.menuDebugEnumElement.Click += new System.EventHandler(this.menuDebugEnumElement_Click);
			// 
			// mnuDebugFind2
			// 
			this.mnuDebugFind2.Index = 1;
			this.mnuDebugFind2.Text = "検索2";
			this.mnuDebugFind2.Click += new System.EventHandler(this.mnuDebugFind2_Click);
			// 
			// mnuDebugDate
			// 
			this.mnuDebugDate.Index = 2;
			this.mnuDebugDate.Text = "DATE";
			this.mnuDebugDate.Click += new System.EventHandler(this.mnuDebugDate_Click);
			// 
			// tree
			// 
			this.tree.ContextMenu = this.cMenuXml;
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.FullRowSelect = true;
			this.tree.HideSelection = false;
			this.tree.ImageList = this.imageXsd;
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.Name = "tree";
			this.tree.Size = new System.Drawing.Size(336, 513);
			this.tree.TabIndex = 5;
			this.tree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.tree_AfterSelect);
			this.tree.BeforeSelect += new Infragistics.Win.UltraWinTree.BeforeNodeSelectEventHandler(this.tree_BeforeSelect);
			this.tree.ContextMenuChanged += new System.EventHandler(this.tree_ContextMenuChanged);
			this.tree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tree_MouseDown);
			this.tree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tree_MouseMove);
			this.tree.MouseHover += new System.EventHandler(this.tree_MouseHover);
			// 
			// cMenuXml
			// 
			this.cMenuXml.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuXmlTree_Delete,
																					 this.mnuAddElement});
			this.cMenuXml.Popup += new System.EventHandler(this.cMenuXml_Popup);
			// 
			// mnuXmlTree_Delete
			// 
			this.mnuXmlTree_Delete.Index = 0;
			this.mnuXmlTree_Delete.Text = "エレメント削除";
			this.mnuXmlTree_Delete.Click += new System.EventHandler(this.mnuXmlTree_Delete_Click);
			// 
			// mnuAddElement
			// 
			this.mnuAddElement.Index = 1;
			this.mnuAddElement.Text = "サブエレメント追加";
			// 
			// imageXsd
			// 
			this.imageXsd.ImageSize = new System.Drawing.Size(16, 16);
			this.imageXsd.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageXsd.ImageStream")));
			this.imageXsd.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(344, 43);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(8, 538);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 581);
			this.statusBar.Name = "statusBar";
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(856, 22);
			this.statusBar.TabIndex = 7;
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageKihonNyuuryoku);
			this.tabControl.Controls.Add(this.tabPageTemplate);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(352, 43);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(504, 538);
			this.tabControl.TabIndex = 10;
			this.tabControl.ImeModeChanged += new System.EventHandler(this.tabControl_ImeModeChanged);
			this.tabControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tabControl_KeyPress);
			this.tabControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyUp);
			this.tabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyDown);
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPageKihonNyuuryoku
			// 
			this.tabPageKihonNyuuryoku.Controls.Add(this.gbDate2);
			this.tabPageKihonNyuuryoku.Controls.Add(this.splitter2);
			this.tabPageKihonNyuuryoku.Controls.Add(this.gbNumber);
			this.tabPageKihonNyuuryoku.Controls.Add(this.gbComboBox);
			this.tabPageKihonNyuuryoku.Controls.Add(this.wbKihon);
			this.tabPageKihonNyuuryoku.Controls.Add(this.gbString);
			this.tabPageKihonNyuuryoku.Controls.Add(this.label);
			this.tabPageKihonNyuuryoku.Controls.Add(this.panelHelp);
			this.tabPageKihonNyuuryoku.Location = new System.Drawing.Point(4, 21);
			this.tabPageKihonNyuuryoku.Name = "tabPageKihonNyuuryoku";
			this.tabPageKihonNyuuryoku.Size = new System.Drawing.Size(496, 513);
			this.tabPageKihonNyuuryoku.TabIndex = 0;
			this.tabPageKihonNyuuryoku.Text = "基本入力";
			// 
			// gbDate2
			// 
			this.gbDate2.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbDate2.Location = new System.Drawing.Point(0, 232);
			this.gbDate2.Name = "gbDate2";
			this.gbDate2.Size = new System.Drawing.Size(496, 64);
			this.gbDate2.TabIndex = 11;
			this.gbDate2.TabStop = false;
			this.gbDate2.Text = "DateTime";
			// 
			// splitter2
			// 
			this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 385);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(496, 8);
			this.splitter2.TabIndex = 10;
			this.splitter2.TabStop = false;
			// 
			// gbNumber
			// 
			this.gbNumber.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbNumber.Location = new System.Drawing.Point(0, 168);
			this.gbNumber.Name = "gbNumber";
			this.gbNumber.Size = new System.Drawing.Size(496, 64);
			this.gbNumber.TabIndex = 6;
			this.gbNumber.TabStop = false;
			this.gbNumber.Text = "number";
			// 
			// gbComboBox
			// 
			this.gbComboBox.Controls.Add(this.comboBox);
			this.gbComboBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbComboBox.Location = new System.Drawing.Point(0, 104);
			this.gbComboBox.Name = "gbComboBox";
			this.gbComboBox.Size = new System.Drawing.Size(496, 64);
			this.gbComboBox.TabIndex = 2;
			this.gbComboBox.TabStop = false;
			this.gbComboBox.Text = "combo";
			// 
			// comboBox
			// 
			this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox.Location = new System.Drawing.Point(16, 24);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(464, 20);
			this.comboBox.TabIndex = 0;
			this.comboBox.TextChanged += new System.EventHandler(this.comboBox_TextChanged);
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// wbKihon
			// 
			this.wbKihon.Controls.Add(this.shKihon);
			this.wbKihon.Location = new System.Drawing.Point(384, 312);
			this.wbKihon.Name = "wbKihon";
			this.wbKihon.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.wbKihon.ShowTabs = false;
			this.wbKihon.Size = new System.Drawing.Size(80, 80);
			this.wbKihon.TabIndex = 1;
			// 
			// shKihon
			// 
			this.shKihon.AlternateColor = GrapeCity.Views.ElTabelle.AlternateColor.White;
			this.shKihon.Data = ((GrapeCity.Win.ElTabelle.SheetData)(resources.GetObject("shKihon.Data")));
			this.shKihon.GrayAreaColor = System.Drawing.SystemColors.Window;
			this.shKihon.Location = new System.Drawing.Point(2, 2);
			this.shKihon.MaxColumns = 1;
			this.shKihon.MaxRows = 2;
			this.shKihon.Name = "shKihon";
			this.shKihon.Protect = true;
			this.shKihon.RowHeaders.Visible = false;
			this.shKihon.SelectionType = GrapeCity.Views.ElTabelle.SelectionType.OneRange;
			this.shKihon.Size = new System.Drawing.Size(59, 76);
			this.shKihon.TabIndex = 0;
			this.shKihon.Text = null;
			this.shKihon.ViewMode = GrapeCity.Views.ElTabelle.ViewMode.Display;
			this.shKihon.ValueChanged += new GrapeCity.Views.ElTabelle.ValueChangedEventHandler(this.shKihon_ValueChanged);
			this.shKihon.EnteredCell += new System.EventHandler(this.shKihon_EnteredCell);
			this.shKihon.CellNotify += new GrapeCity.Views.ElTabelle.CellNotifyEventHandler(this.shKihon_CellNotify);
			this.shKihon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.shKihon_MouseMove);
			// 
			// gbString
			// 
			this.gbString.Controls.Add(this.editString);
			this.gbString.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbString.Location = new System.Drawing.Point(0, 40);
			this.gbString.Name = "gbString";
			this.gbString.Size = new System.Drawing.Size(496, 64);
			this.gbString.TabIndex = 0;
			this.gbString.TabStop = false;
			this.gbString.Text = "string";
			// 
			// editString
			// 
			this.editString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.editString.Location = new System.Drawing.Point(16, 24);
			this.editString.Name = "editString";
			this.editString.Shortcuts = new GrapeCity.Win.Input.ShortcutCollection(new string[] {
																									 "F2"}, new GrapeCity.Win.Input.KeyActions[] {
																																					 GrapeCity.Win.Input.KeyActions.IMEOff});
			this.editString.Size = new System.Drawing.Size(464, 20);
			this.editString.TabIndex = 0;
			this.editString.Text = "edit1";
			this.editString.TextChanged += new System.EventHandler(this.editString_TextChanged);
			// 
			// label
			// 
			this.label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label.Dock = System.Windows.Forms.DockStyle.Top;
			this.label.Location = new System.Drawing.Point(0, 0);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(496, 40);
			this.label.TabIndex = 7;
			this.label.Text = "label1";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelHelp
			// 
			this.panelHelp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelHelp.Controls.Add(this.textHelp);
			this.panelHelp.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelHelp.Location = new System.Drawing.Point(0, 393);
			this.panelHelp.Name = "panelHelp";
			this.panelHelp.Size = new System.Drawing.Size(496, 120);
			this.panelHelp.TabIndex = 9;
			// 
			// textHelp
			// 
			this.textHelp.BackColor = System.Drawing.SystemColors.Control;
			this.textHelp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textHelp.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.textHelp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textHelp.Location = new System.Drawing.Point(0, 0);
			this.textHelp.Multiline = true;
			this.textHelp.Name = "textHelp";
			this.textHelp.ReadOnly = true;
			this.textHelp.Size = new System.Drawing.Size(492, 116);
			this.textHelp.TabIndex = 8;
			this.textHelp.Text = "";
			// 
			// tabPageTemplate
			// 
			this.tabPageTemplate.Controls.Add(this.pg);
			this.tabPageTemplate.Location = new System.Drawing.Point(4, 21);
			this.tabPageTemplate.Name = "tabPageTemplate";
			this.tabPageTemplate.Size = new System.Drawing.Size(496, 512);
			this.tabPageTemplate.TabIndex = 1;
			this.tabPageTemplate.Text = "入力グリッド";
			// 
			// pg
			// 
			this.pg.BackColor = System.Drawing.SystemColors.Control;
			this.pg.CommandsVisibleIfAvailable = true;
			this.pg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pg.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.pg.HelpVisible = false;
			this.pg.LargeButtons = true;
			this.pg.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pg.Location = new System.Drawing.Point(0, 0);
			this.pg.Name = "pg";
			this.pg.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.pg.Size = new System.Drawing.Size(496, 512);
			this.pg.TabIndex = 0;
			this.pg.TabStop = false;
			this.pg.Text = "PropertyGrid";
			this.pg.ToolbarVisible = false;
			this.toolTip.SetToolTip(this.pg, "テンプレート");
			this.pg.ViewBackColor = System.Drawing.SystemColors.Window;
			this.pg.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.pg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pg_KeyPress);
			this.pg.Validating += new System.ComponentModel.CancelEventHandler(this.pg_Validating);
			this.pg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pg_KeyUp);
			this.pg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pg_KeyDown);
			this.pg.ImeModeChanged += new System.EventHandler(this.pg_ImeModeChanged);
			this.pg.Validated += new System.EventHandler(this.pg_Validated);
			this.pg.DoubleClick += new System.EventHandler(this.pg_DoubleClick);
			this.pg.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.pg_SelectedGridItemChanged);
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePicker2.DisplayFormat = new GrapeCity.Win.Input.DateDisplayFormat("yyy/M/d", "", "");
			this.dateTimePicker2.DropDownCalendar.Size = new System.Drawing.Size(158, 165);
			this.dateTimePicker2.Format = new GrapeCity.Win.Input.DateFormat("yyyy/MM/dd", "", "");
			this.dateTimePicker2.Location = new System.Drawing.Point(16, 24);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.Shortcuts = new GrapeCity.Win.Input.ShortcutCollection(new string[] {
																										 "F2",
																										 "F5"}, new GrapeCity.Win.Input.KeyActions[] {
																																						 GrapeCity.Win.Input.KeyActions.IMEOff,
																																						 GrapeCity.Win.Input.KeyActions.Today});
			this.dateTimePicker2.Size = new System.Drawing.Size(472, 20);
			this.dateTimePicker2.TabIndex = 0;
			this.dateTimePicker2.Value = new GrapeCity.Win.Input.DateTimeEx(new System.DateTime(2003, 7, 16, 19, 17, 55, 0));
			this.dateTimePicker2.TextChanged += new System.EventHandler(this.dateTimePicker2_TextChanged);
			// 
			// number
			// 
			this.number.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.number.DropDown = new GrapeCity.Win.Input.DropDown(GrapeCity.Win.Input.ButtonPosition.Separated, false, GrapeCity.Win.Input.Visibility.Visible, System.Windows.Forms.FlatStyle.System);
			this.number.DropDownCalculator.Size = new System.Drawing.Size(192, 179);
			this.number.Location = new System.Drawing.Point(0, 0);
			this.number.Name = "number";
			this.number.Shortcuts = new GrapeCity.Win.Input.ShortcutCollection(new string[] {
																								 "F2"}, new GrapeCity.Win.Input.KeyActions[] {
																																				 GrapeCity.Win.Input.KeyActions.IMEOff});
			this.number.TabIndex = 0;
			this.number.Value = ((object)(new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0})));
			// 
			// saveXmlFileDialog
			// 
			this.saveXmlFileDialog.DefaultExt = "xml";
			this.saveXmlFileDialog.Filter = "XMLファイル(*.xml)|*.xml|すべてのファイル|*.*";
			this.saveXmlFileDialog.Title = "XMLファイルの保存";
			// 
			// openXmlFileDialog
			// 
			this.openXmlFileDialog.DefaultExt = "xml";
			this.openXmlFileDialog.Filter = "XMLファイル(*.xml,*.xmlsave)|*.xml;*.xmlsave|すべてのファイル|*.*";
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItem2});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "追加";
			// 
			// tabControlTree
			// 
			this.tabControlTree.Controls.Add(this.tabXmlDocument);
			this.tabControlTree.Controls.Add(this.tabSchema);
			this.tabControlTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabControlTree.Location = new System.Drawing.Point(0, 43);
			this.tabControlTree.Name = "tabControlTree";
			this.tabControlTree.SelectedIndex = 0;
			this.tabControlTree.Size = new System.Drawing.Size(344, 538);
			this.tabControlTree.TabIndex = 11;
			// 
			// tabXmlDocument
			// 
			this.tabXmlDocument.Controls.Add(this.tree);
			this.tabXmlDocument.Location = new System.Drawing.Point(4, 21);
			this.tabXmlDocument.Name = "tabXmlDocument";
			this.tabXmlDocument.Size = new System.Drawing.Size(336, 513);
			this.tabXmlDocument.TabIndex = 0;
			this.tabXmlDocument.Text = "ツリービュー";
			// 
			// tabSchema
			// 
			this.tabSchema.Controls.Add(this.treeXsd);
			this.tabSchema.Location = new System.Drawing.Point(4, 21);
			this.tabSchema.Name = "tabSchema";
			this.tabSchema.Size = new System.Drawing.Size(336, 512);
			this.tabSchema.TabIndex = 1;
			this.tabSchema.Text = "Xmlスキーマ";
			// 
			// treeXsd
			// 
			this.treeXsd.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeXsd.FullRowSelect = true;
			this.treeXsd.HideSelection = false;
			this.treeXsd.ImageList = this.imageXsd;
			this.treeXsd.Location = new System.Drawing.Point(0, 0);
			this.treeXsd.Name = "treeXsd";
			this.treeXsd.Size = new System.Drawing.Size(336, 512);
			this.treeXsd.TabIndex = 0;
			this.treeXsd.BeforeSelect += new Infragistics.Win.UltraWinTree.BeforeNodeSelectEventHandler(this.treeXsd_BeforeSelect);
			this.treeXsd.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeXsd_MouseMove);
			// 
			// toolBar
			// 
			this.toolBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.tbbNew,
																					   this.tbbOpen,
																					   this.tbbSave,
																					   this.toolBarButton5,
																					   this.tbbSaveTemp,
																					   this.toolBarButton4,
																					   this.tbbFind,
																					   this.toolBarButton3,
																					   this.tbbChkXml,
																					   this.toolBarButton2,
																					   this.tbbBack,
																					   this.tbbUp,
																					   this.toolBarButton1,
																					   this.tbbWtTemp,
																					   this.tbbRdTemp});
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageToolBar;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(856, 43);
			this.toolBar.TabIndex = 12;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbbNew
			// 
			this.tbbNew.ImageIndex = 3;
			this.tbbNew.Tag = "FileNew";
			this.tbbNew.Text = "新規";
			this.tbbNew.ToolTipText = "新規編集";
			// 
			// tbbOpen
			// 
			this.tbbOpen.ImageIndex = 1;
			this.tbbOpen.Tag = "Open";
			this.tbbOpen.Text = "開く";
			this.tbbOpen.ToolTipText = "ファイルを開く";
			// 
			// tbbSave
			// 
			this.tbbSave.ImageIndex = 2;
			this.tbbSave.Tag = "Save";
			this.tbbSave.Text = "保存";
			this.tbbSave.ToolTipText = "ファイルを保存";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbSaveTemp
			// 
			this.tbbSaveTemp.ImageIndex = 2;
			this.tbbSaveTemp.Tag = "SaveTemp";
			this.tbbSaveTemp.Text = "一時保存";
			this.tbbSaveTemp.ToolTipText = "一時保存";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbFind
			// 
			this.tbbFind.ImageIndex = 7;
			this.tbbFind.Tag = "Find";
			this.tbbFind.Text = "検索";
			this.tbbFind.ToolTipText = "検索/置き換え";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbChkXml
			// 
			this.tbbChkXml.ImageIndex = 5;
			this.tbbChkXml.Tag = "CheckXml";
			this.tbbChkXml.Text = "XMLチェック";
			this.tbbChkXml.ToolTipText = "現在編集しているXMLをチェック";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbBack
			// 
			this.tbbBack.ImageIndex = 6;
			this.tbbBack.Tag = "Back";
			this.tbbBack.Text = "戻る";
			this.tbbBack.ToolTipText = "前に戻る";
			// 
			// tbbUp
			// 
			this.tbbUp.ImageIndex = 0;
			this.tbbUp.Tag = "Up";
			this.tbbUp.Text = "上へ";
			this.tbbUp.ToolTipText = "ノードを一つ上に移動";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbWtTemp
			// 
			this.tbbWtTemp.Tag = "WriteTemp";
			this.tbbWtTemp.Text = "テンプレート保存";
			this.tbbWtTemp.ToolTipText = "テンプレートの保存";
			// 
			// tbbRdTemp
			// 
			this.tbbRdTemp.Tag = "ReadTemp";
			this.tbbRdTemp.Text = "テンプレート開く";
			this.tbbRdTemp.ToolTipText = "テンプレートを開く";
			// 
			// imageToolBar
			// 
			this.imageToolBar.ImageSize = new System.Drawing.Size(16, 16);
			this.imageToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageToolBar.ImageStream")));
			this.imageToolBar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// oleDbDataAdapter1
			// 
			this.oleDbDataAdapter1.DeleteCommand = this.oleDbDeleteCommand1;
			this.oleDbDataAdapter1.InsertCommand = this.oleDbInsertCommand1;
			this.oleDbDataAdapter1.SelectCommand = this.oleDbSelectCommand1;
			this.oleDbDataAdapter1.UpdateCommand = this.oleDbUpdateCommand1;
			// 
			// dataSet
			// 
			this.dataSet.DataSetName = "dd";
			this.dataSet.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// saveTempXmlFileDialog
			// 
			this.saveTempXmlFileDialog.DefaultExt = "xmlsave";
			this.saveTempXmlFileDialog.Filter = "XML一時ファイル(*.xmlsave)|*.xmlsave|すべてのファイル|*.*";
			this.saveTempXmlFileDialog.Title = "XMLファイルの一時保存";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(856, 603);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.tabControlTree);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.toolBar);
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "メタデータエディタ Version1.0";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm_KeyDown);
			this.Resize += new System.EventHandler(this.frm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Frm_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm_KeyPress);
			this.Load += new System.EventHandler(this.frm_Load);
			this.ImeModeChanged += new System.EventHandler(this.Frm_ImeModeChanged);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Frm_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.tree)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabPageKihonNyuuryoku.ResumeLayout(false);
			this.gbComboBox.ResumeLayout(false);
			this.wbKihon.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.shKihon)).EndInit();
			this.gbString.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.editString)).EndInit();
			this.panelHelp.ResumeLayout(false);
			this.tabPageTemplate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateTimePicker2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number)).EndInit();
			this.tabControlTree.ResumeLayout(false);
			this.tabXmlDocument.ResumeLayout(false);
			this.tabSchema.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeXsd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.DoExit();
		}

		/// <summary>
		/// Restores the window position and loads the schema, closing the form when that fails. It
		/// then drops the Debug menu, starts a new document and removes the schema tab and the
		/// basic-input tab. Only after that does it hook the document's node events.
		/// </summary>
		private void frm_Load(object sender, System.EventArgs e)
		{
			XTool.LoadFormStatus( AppX.GetSubRegistryKey( RegKey_FormPosition ), this );

			if( !Doc.LoadXsd() )
			{
				DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			mainMenu.MenuItems.Remove( menuDebug );

			// FileNew runs before the node events are hooked, so loading the template and filling
			// the date are neither recorded for undo nor checked through the events.
			FileNew();

			tabControlTree.Controls.Remove( tabSchema );
			tabControl.Controls.Remove( tabPageKihonNyuuryoku );

			// The handlers are bound to this XmlDocument instance. Later loads keep them working
			// only because LoadXml refills the same instance.
			Doc.Xml.NodeChanging += new XmlNodeChangedEventHandler( this.Xml_NodeChanging );
			Doc.Xml.NodeChanged += new XmlNodeChangedEventHandler( this.Xml_NodeChanged );
			Doc.Xml.NodeInserting += new XmlNodeChangedEventHandler( this.Xml_NodeInserting );
			Doc.Xml.NodeInserted += new XmlNodeChangedEventHandler( this.Xml_NodeInserted );
			Doc.Xml.NodeRemoving += new XmlNodeChangedEventHandler( this.Xml_NodeRemoving );
			Doc.Xml.NodeRemoved += new XmlNodeChangedEventHandler( this.Xml_NodeRemoved );
		}

		/// <summary>
		/// Loads templateXML.xml from the startup folder without the input XSLT. Open runs files
		/// through that XSLT when it is present.
		/// </summary>
		private void LoadDefaultXml()
		{
			string sInitFile = AppX.StartupFolder + "\\templateXML.xml";
			if( !File.Exists( sInitFile ) )
			{
				return;
			}
			Doc.Xml.RemoveAll();
			Doc.Xml = LoadXml( Doc.Xml, sInitFile, false );
		}

		/// <summary>
		/// Flushes basic-input edits while the old node is still current, so they land on the
		/// element being left.
		/// </summary>
		private void tree_BeforeSelect(object sender, Infragistics.Win.UltraWinTree.BeforeSelectEventArgs e)
		{
			if( TabMode == ETabMode.KihonNyuuryoku )
			{
				procTabKihonNyuuryoku.UpdateData();
			}
		}

		private void tree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			using( new BZ.Tool.XWaitCursor( ))
			{
				// Only the first of the new selections is used.
				if( e.NewSelections.Count > 0 )
				{
					this.ChangeNodeFromXml( e.NewSelections[ 0 ] as UltraTreeNode );
				}
			}
		}

		private void treeXsd_BeforeSelect(object sender, Infragistics.Win.UltraWinTree.BeforeSelectEventArgs e)
		{
			if( e.NewSelections.Count > 0 )
			{
				// ChangeNodeFromXsd always returns true, so a selection in the schema tree is
				// never cancelled.
				if( !this.ChangeNodeFromXsd( e.NewSelections[ 0 ] as UltraTreeNode ) )
				{
					e.Cancel = true;
				}
			}
		}

		private bool ChangeNodeFromXsd( UltraTreeNode n )
		{
			if( _bChanging ) return true;

			_bChanging = true;

			// Xsdは移動しない＾＾


			_bChanging = false;

			return true;
		}
		
		/// <summary>
		/// The tree has already selected the node by the time this runs, so n is not read. It only
		/// refreshes the tab and records a history entry, in that order.
		/// </summary>
		public void ChangeNodeFromXml( UltraTreeNode n )
		{
			if( _bChanging ) return;

			_bChanging = true;

			try
			{
				ChangeSelectTab( false );

				this.Doc.MoveHistory.Add();
			}
			finally
			{
				_bChanging = false;
			}
		}

		/// <summary>
		/// Called from the property grid. It moves the current element without calling
		/// ChangeSelectTab, so the grid keeps the object it is showing. The toolbar is refreshed
		/// only when the guard let the call through.
		/// </summary>
		public void ChangeNodeFromTemplate( XmlElement el )
		{
			if( _bChanging ) return;

			_bChanging = true;

			try
			{
				this.TreeXml.CurTreeXmlElement = el;

				this.Doc.MoveHistory.Add();
			}
			finally
			{
				_bChanging = false;
			}

			DoToolBarCheck();
		}

		/// <summary>
		/// Moves the current element and refreshes the tab. Unlike the other moves, it adds no
		/// history entry.
		/// </summary>
		public void ChangeNodeFromKihon( XmlElement el )
		{
			if( _bChanging ) return;

			_bChanging = true;

			try
			{
				this.TreeXml.CurTreeXmlElement = el;
	
				ChangeSelectTab( false );
			}
			finally
			{
				_bChanging = false;
			}

			DoToolBarCheck();
		}

		/// <summary>
		/// Used for moves made from code: the root after a new document, the parent on Up or F7, a
		/// new element, or a node near one that was removed. It sets the current element from the
		/// tree node, refreshes the tab and records history.
		/// </summary>
		public void ChangeNodeFromOther( UltraTreeNode n )
		{
			if( _bChanging ) return;

			_bChanging = true;

			try
			{
				TreeXmlNodeInfo info = new TreeXmlNodeInfo( n );
	
				this.TreeXml.CurTreeXmlElement = info.Element;
				this.ChangeSelectTab( false );
	
				this.Doc.MoveHistory.Add();
			}
			finally
			{
				_bChanging = false;
			}
		}

		public void ChangeSelectTab( bool bFromEvent )
		{
			ChangeSelectTab( bFromEvent, false );
		}

		/// <summary>
		/// bFromEvent is true only when the tab control itself raised the change. A call from code
		/// while off the template tab just switches to that page. The switch raises
		/// SelectedIndexChanged, which re-enters this method with bFromEvent true and does the real
		/// work.
		/// </summary>
		public void ChangeSelectTab( bool bFromEvent, bool bRootSelectTemplate )
		{
			_iChangeSelectTabRec++;

			string type = "";
			if( _TabModeLast == ETabMode.Template )
			{
				type = pg.SelectedObject.GetType().ToString();
			}

			XmlElement el = null;
			if( procTabKihonNyuuryoku.info != null )
			{
				el = procTabKihonNyuuryoku.info.Element;
			}

			// Updated before branching, so the nested call made by the tab switch sees the new
			// mode.
			_TabModeLast = TabMode;
			
			if( !bFromEvent && TabMode != ETabMode.Template )
			{
				// 上から見える場合は、テンプレートから開く
				tabControl.SelectedTab = tabPageTemplate;
			}
			else if( TabMode == ETabMode.Template )
			{
				// Hands the grid's current object, the document and the current tree info to
				// PgBase.SelectPgBase. Its result is not used.
				if( 
					PgBase.SelectPgBase(
						pg.SelectedObject as PgBase,
						Doc,
						this.TreeXml.CurInfo,
						bRootSelectTemplate			// ルートエレメントを選択する場合はtrue。
					)
				)
				{
				}
			}
			else if( TabMode == ETabMode.KihonNyuuryoku )
			{
				// The basic-input path builds the info from the current tree node.
				procTabKihonNyuuryoku.InitKihonNyuuryoku( new TreeXmlNodeInfo( this.TreeXml.CurNode ) );
			}

			DoToolBarCheck();

			_iChangeSelectTabRec--;
		}

		/// <summary>
		/// 読み書きボタンの表示の切り替え
		/// </summary>
		void DoToolBarCheck()
		{
			// The template read and write buttons are shown exactly when IsTemplateReadWrite
			// returns true.
			if( IsTemplateReadWrite() )
			{
				this.tbbRdTemp.Visible = true;
				this.tbbWtTemp.Visible = true;
			}
			else
			{
				this.tbbRdTemp.Visible = false;
				this.tbbWtTemp.Visible = false;
			}
		}

		/// <summary>
		/// 上ボタン機能の実行
		/// </summary>
		private void DoUp()
		{
			// The root has no parent, so Up on the root does nothing.
			UltraTreeNode n = this.TreeXml.CurNode.Parent;
			if( n != null )
			{
				this.ChangeNodeFromOther( n );
			}
		}

		/// <summary>
		/// 戻るボタン機能の実行
		/// </summary>
		private void DoBack()
		{
			this.Doc.MoveHistory.DoBack();
		}

		/// <summary>
		/// 検索/置換実行
		/// </summary>
		private void DoFind()
		{
			FrmFind f = new FrmFind( Doc );
			f.ShowDialog( this );
		}

		public void UndoAddSavePoint()
		{
			// Called before and after edits to the tree, so each edit becomes one undo step.
			this.Undo.AddSavePoint();
		}

		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A tab switch by the user passes bFromEvent true, so the new tab is filled in rather
			// than switched again.
			ChangeSelectTab( true );
		}

		private void frm_Resize(object sender, System.EventArgs e)
		{
			procTabKihonNyuuryoku.DoResize();
		}

		private void shKihon_CellNotify(object sender, GrapeCity.Views.ElTabelle.CellNotifyEventArgs e)
		{
			switch( e.Name )
			{
				// Only cell clicks are forwarded, together with the cell position; every other
				// notification is ignored.
				case "Click":
					procTabKihonNyuuryoku.SheetClick( e.Position );
					break;
			}
		}

		private void shKihon_ValueChanged(object sender, GrapeCity.Views.ElTabelle.ValueChangedEventArgs e)
		{
			procTabKihonNyuuryoku.UpdateData();
		}

		private void mnuFileSave_Click(object sender, System.EventArgs e)
		{
			// The encoding check runs before the undo-disabled scope. DoSave then opens its own
			// scope inside this one.
			Doc.XmlEncodingCheck( true, true );

			using( new BZ.Tool.XWaitCursor())
			{
				using( this.Undo.BeginDisableUndo() )
				{
					try
					{
						this.DoSave();
					}
					catch( Exception exp )
					{
						AppX.ExceptMessage( exp );
					}
				}
				this.Undo.Clear();
			}
		}

		private void menuDebugEnumElement_Click(object sender, System.EventArgs e)
		{
			foreach( DictionaryEntry de in Doc.Xsd.Elements )
			{
				string s = de.Key as string;
			}
		}

		private void Frm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// KeyPreview is on, so the form sees these keys before the focused control does. F7 moves
		/// to the parent node, as Up does, and Escape sends focus back to the tree.
		/// </summary>
		private void Frm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			UltraTreeNode n = null;
		
			switch( e.KeyCode )
			{
				case Keys.F7:
					n = this.TreeXml.CurNode.Parent;
					if( n == null ) return;
					this.ChangeNodeFromOther( n );
					break;
				case Keys.Escape:
					this.tree.Focus();
					break;
				default:
					break;
			}
		}

		private void mnuFileOpen_Click(object sender, System.EventArgs e)
		{
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					DoOpen();
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			this.Undo.Clear();
		}

		private void tree_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void tree_MouseHover(object sender, System.EventArgs e)
		{
		}

		private void treeXsd_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// On every mouse move the tooltip is reset. Over a cell in the element-name column it
		/// shows that row's schema element name, and elsewhere it is blank.
		/// </summary>
		private void shKihon_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( this.TabMode == ETabMode.KihonNyuuryoku )
			{
				string sTip = "";

				GrapeCity.Views.ElTabelle.Range r;
				GrapeCity.Views.ElTabelle.SheetArea sa = this.shKihon.HitTest( new Point( e.X, e.Y ), out r );
				if( sa == GrapeCity.Views.ElTabelle.SheetArea.Cells )
				{
					// 左列は項目名固定
					if( r.LeftColumn == procTabKihonNyuuryoku.Sheet0.ColumnIndexElmentName )
					{
						XmlSchemaElement el = procTabKihonNyuuryoku.Sheet0.GetXmlSchemaElement( r.TopRow );
						if( el != null )
						{
							sTip = el.Name;
						}
					}
				}
				this.toolTip.SetToolTip( this.shKihon, sTip );
			}
		}

		private void tree_ContextMenuChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Records an undo savepoint and removes the right-clicked element from its parent. It then
		/// picks what to select next. When the removed node was the selected node or one of its
		/// ancestors, the removed node's parent is selected. Otherwise the earlier selection is
		/// kept.
		/// </summary>
		private void mnuXmlTree_Delete_Click(object sender, System.EventArgs e)
		{
			// Xmlからツリービューから削除する＾＾
			if( tree.ActiveNode != null )
			{
				TreeXmlNodeInfo info = new TreeXmlNodeInfo( tree.ActiveNode );

				// 親を辿る
				TreeXmlNodeInfo parentInfo = info.Parent;
				TreeXmlNodeInfo infoSelected = this.TreeXml.CurInfo;

				this.UndoAddSavePoint();

				// CurTreeXmlElement は親に設定される
				// 但し、ツリーは再生成されないので、
				// ListBoxの選択はなくなる
				parentInfo.Remove( info );
				this.TreeXml.CheckMinOcc( info.Parent.Node );

				// 元々選択していたノードの親を必要なくなったときは、その親を選択する
				// 自分自身がカレントでも同じこと＾＾
				UltraTreeNode n = infoSelected.Node;
				// Example: with resTitle selected and idCitation deleted, the climb passes
				// resTitle, meets idCitation and stops at idCitation's parent. A walk that reaches
				// null means the deleted node was not above the selection.
				for(;;)
				{
					if( n == null ) break;
					if( n == info.Node )
					{
						n = n.Parent;
						break;
					}
					n = n.Parent;
				}

				// 日本語追加
				MainDoc.XmlReplace_mdLang( Doc.Xml, "jpn", "日本語" );

				if( n != null )
				{
					// なくなっていたら動かないけど、まぁいいか＾＾
					this.ChangeNodeFromOther( n );
				}
				else
				{
					this.ChangeNodeFromOther( infoSelected.Node );
				}
				
				this.ChangeSelectTab( false );
			}
		}

		private void tree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right click makes the node under the cursor active, so the context menu acts on
			// that node. A click on empty space makes ActiveNode null.
			if( e.Button != MouseButtons.Right ) return;

			UltraTreeNode n = tree.GetNodeFromPoint( e.X, e.Y );

			tree.ActiveNode = n;
		}

		private void mnuToolIkkatu_Click(object sender, System.EventArgs e)
		{
			FrmIkkatu f = new FrmIkkatu();
			f.ShowDialog( this );
		}

		/// <summary>
		/// Maps the item chosen in the grid back to an XML element and moves the tree there through
		/// ChangeNodeFromTemplate. Items whose descriptor is not a PgBasePropertyDescripter are
		/// resolved by climbing the grid items. The others are resolved from the descriptor's path.
		/// </summary>
		private void pg_SelectedGridItemChanged(object sender, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
		{
			if( e.NewSelection.PropertyDescriptor == null ) return;
			if( !( pg.SelectedObject is PgBase ) ) return;
			if( ((PgBase)pg.SelectedObject).info == null ) return;

			if( !( e.NewSelection.PropertyDescriptor is PgBasePropertyDescripter ) )
			{
				// Climbs from the selected item towards the grid root. The first pattern that
				// matches an existing element wins.
				for( GridItem item = pg.SelectedGridItem; item != null; item = item.Parent )
				{
					// DefTypeDescriptor の場合
					if(
						item.Value is DefTypeDescriptor
					)
					{
						DefTypeDescriptor o = (DefTypeDescriptor)item.Value;

						ChangeNodeFromTemplate( o._info.Element );
						return;
					}
					
					// TempleValueの配列の場合
					MyElementNameAttribute att = null;

					if(
						item.Parent != null &&
						item.Parent.Parent != null &&
						item.Parent.Value is Array
					)
					{
						if( item.Parent.PropertyDescriptor.Attributes[ typeof( MyElementNameAttribute ) ] != null )
						{
							att = (MyElementNameAttribute)(( item.Parent.PropertyDescriptor ).Attributes[ typeof( MyElementNameAttribute ) ]);

							if( item.Parent.Parent.Value is DefTypeDescriptor )
							{
								DefTypeDescriptor d = (DefTypeDescriptor)item.Parent.Parent.Value;
								// An array item label such as "[2]" yields 2, which becomes an
								// XPath position: "./" + ElementPath + "[2]".
								int iIndex = int.Parse( item.Label.Substring( 1, item.Label.Length - 2 ) );
								string sPath = "./" + att.ElementPath + "[" + iIndex.ToString() + "]";
								XmlNode n = d._info.Element.SelectSingleNode( sPath, MainDoc.Doc.NamespaceManager );
								if( n == null )
								{
									// When there is no element at that position, the climb goes on
									// with the next parent up.
									continue;
								}
								ChangeNodeFromTemplate( (XmlElement)n );
								return;
							}
						}
					}

					// TempleValueの配列の場合
					if(
						item.Parent != null &&
						item.Parent.Value is Array &&
						item.Parent.PropertyDescriptor is PgBasePropertyDescripter
					)
					{
						if( item.Label.StartsWith( "[" ) && item.Label.EndsWith( "]" ) )
						{
							int iIndex = int.Parse( item.Label.Substring( 1, item.Label.Length - 2 ) );
							PgBasePropertyDescripter desc = (PgBasePropertyDescripter)item.Parent.PropertyDescriptor;
							string sPath = desc.GetPath();
							XmlNode n = desc._info.Element.SelectSingleNode( "./" + sPath + "[" + iIndex.ToString() + "]", MainDoc.Doc.NamespaceManager );
			
							// Retries with only the first path segment. Example: path "a/b" with
							// label "[3]" tries "./a/b[3]" and then "./a[3]".
							if( n == null && sPath.IndexOf( '/' ) != -1 )
							{
								string[] paths = sPath.Split( '/' );
								n = desc._info.Element.SelectSingleNode( "./" + paths[0] + "[" + iIndex.ToString() + "]", MainDoc.Doc.NamespaceManager );
							}

							if( n is XmlElement )
							{
								ChangeNodeFromTemplate( (XmlElement)n );
								return;
							}
						}
					}

					// TempleValueの場合
					else if(
						item.Parent != null &&
						item.Parent.Value is DefTypeDescriptor &&
						AppX.GetPath( item.PropertyDescriptor ) != null )
					{
						DefTypeDescriptor d = (DefTypeDescriptor)item.Parent.Value;
						string sPath = AppX.GetPath( item.PropertyDescriptor );
						if( sPath.Length > 0 )
						{
							XmlNode n = d._info.Element.SelectSingleNode( "./" + sPath, MainDoc.Doc.NamespaceManager );
							if( n != null )
							{
								ChangeNodeFromTemplate( (XmlElement)n );
								return;
							}
						}
					}
				}

				// When nothing matched, the tree selection is left where it was.
				return;
			}
			PgBase p = (PgBase)pg.SelectedObject;

			TreeXmlNodeInfo info = p.info;
			PgBasePropertyDescripter desc2 = (PgBasePropertyDescripter)e.NewSelection.PropertyDescriptor;
			string sPath2 = desc2.GetPath();
	
			if( sPath2 != null )
			{
				// An empty path leaves the selection unchanged.
				if( sPath2 == "" )
				{
					return;
				}
				if( pg.SelectedGridItem.Parent != null )
				{
					// The citation date object sends refDate and refDateType to those child
					// elements. Any other property goes to the citation element itself.
					if( pg.SelectedGridItem.Parent.Value is PgIdCitation.日付要素 )
					{
						PgIdCitation.日付要素 o = (PgIdCitation.日付要素)pg.SelectedGridItem.Parent.Value;
						TreeXmlNodeInfo infoCitation = o.info;

						if( pg.SelectedGridItem.PropertyDescriptor.Name == "refDate" )
						{
							XmlNode n = o.info.Element.SelectSingleNode( "./refDate", MainDoc.Doc.NamespaceManager );
							if( n != null && n is XmlElement )
							{
								ChangeNodeFromTemplate( (XmlElement)n );
								return;
							}
						}
						if( pg.SelectedGridItem.PropertyDescriptor.Name == "refDateType" )
						{
							XmlNode n = o.info.Element.SelectSingleNode( "./refDateType", MainDoc.Doc.NamespaceManager );
							if( n != null && n is XmlElement )
							{
								ChangeNodeFromTemplate( (XmlElement)n );
								return;
							}
						}
						ChangeNodeFromTemplate( infoCitation.Element );
						return;
					}
					// The descriptor's own path is tried first. After that the named children are
					// tried, then the owning element.
					if( pg.SelectedGridItem.Parent.Value is PgRefSysInfo.日付要素 )
					{
						if( pg.SelectedGridItem.PropertyDescriptor is PgBasePropertyDescripter )
						{
							PgBasePropertyDescripter desc = (PgBasePropertyDescripter)pg.SelectedGridItem.PropertyDescriptor;
							string sPath = desc.GetPath();
							XmlNode n = desc._info.Element.SelectSingleNode( "./" + sPath, MainDoc.Doc.NamespaceManager );
							if( n != null && n is XmlElement )
							{
								ChangeNodeFromTemplate( (XmlElement)n );
								return;
							}
						}

						PgRefSysInfo.日付要素 o = (PgRefSysInfo.日付要素)pg.SelectedGridItem.Parent.Value;
						TreeXmlNodeInfo infoRefSys = o.info;

						if( pg.SelectedGridItem.PropertyDescriptor.Name == "refDate" )
						{
							XmlNode n = o.info.Element.SelectSingleNode( MainDoc.xsdName_PgRefSysInfo_citation_date_date, MainDoc.Doc.NamespaceManager );
							if( n != null && n is XmlElement )
							{
								ChangeNodeFromTemplate( (XmlElement)n );
								return;
							}
						}
						if( pg.SelectedGridItem.PropertyDescriptor.Name == "refDateType" )
						{
							XmlNode n = o.info.Element.SelectSingleNode( "./resRefDate/refDateType", MainDoc.Doc.NamespaceManager );
							if( n != null && n is XmlElement )
							{
								ChangeNodeFromTemplate( (XmlElement)n );
								return;
							}
						}
						ChangeNodeFromTemplate( infoRefSys.Element );
						return;
					}
				}
				// Longest prefix first. Example: "a/b/c" tries a/b/c, then a/b, then a. The first
				// that exists is selected, and when none exists the object's own element is
				// selected.
				string[] as_ = sPath2.Split( '/' );
				for( int i=as_.Length;i>0;i-- )
				{
					string[] as2 = new string[ i ];
					Array.Copy( as_, 0, as2, 0, i );
					TreeXmlNodeInfo[] sub = info.GetSubInfo( as2 );
					if( sub.Length > 0 )
					{
						ChangeNodeFromTemplate( sub[ 0 ].Element );
						return;
					}
				}
				ChangeNodeFromTemplate( info.Element );
			}
		}

		/// <summary>
		/// Buttons are told apart by their Tag string. Every action runs under a wait cursor, and
		/// exceptions are shown by AppX.ExceptMessage.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			using( new BZ.Tool.XWaitCursor())
			{
				try
				{
					if( e.Button.Tag.ToString() == "Up" )
					{
						DoUp();
					}
					else if( e.Button.Tag.ToString() == "Open" )
					{
						this.DoOpen();
					}
					else if( e.Button.Tag.ToString() == "Save" )
					{
						// The toolbar Save does the same encoding check as the menu Save before
						// calling DoSave.
						Doc.XmlEncodingCheck( true, true );
						this.DoSave();
					}
					else if( e.Button.Tag.ToString() == "FileNew" )
					{
						this.DoFileNew();
					}
					else if( e.Button.Tag.ToString() == "ReadTemp" )
					{
						this.DoReadTemplate();
					}
					else if( e.Button.Tag.ToString() == "WriteTemp" )
					{
						this.DoWriteTemplate();
					}
					else if( e.Button.Tag.ToString() == "XsdCheck" )
					{
						Doc.XsdCheck = e.Button.Pushed;
					}
					else if( e.Button.Tag.ToString() == "Back" )
					{
						DoBack();
					}
					else if( e.Button.Tag.ToString() == "Find" )
					{
						DoFind2();
					}
					else if( e.Button.Tag.ToString() == "SaveTemp" )
					{
						DoSaveTempAs();
					}
					else if( e.Button.Tag.ToString() == "CheckXml" )
					{
						DoCheckXml();
					}
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
		}

		/// <summary>
		/// Writes the grid object's element and its whole subtree to the chosen file as indented
		/// UTF-8. The complex type name goes along as a temporary attribute. The attribute is added
		/// and removed inside an undo-disabled scope, so that change is not recorded.
		/// </summary>
		private void DoWriteTemplate()
		{
			PgBase pbase = pg.SelectedObject as PgBase;
			if( pbase == null )
			{
				return;
			}
			if( !IsTemplateReadWrite() )
			{
				return;
			}
			// 書き出し
			FrmTemplateOpen f = new FrmTemplateOpen( Doc, FrmTemplateOpen.EMode.Save, pbase.info.XSchemaElement.SchemaComplexType.Name );
			if( f.ShowDialog() == DialogResult.OK )
			{
				string sFile = f.SelectFileName;
				XmlTextWriter textWriter = new XmlTextWriter( sFile, System.Text.Encoding.UTF8 );
				textWriter.Formatting = Formatting.Indented;

				using( this.Undo.BeginDisableUndo() )
				{
					// サブノードも全部書く＾＾
					// ComplexTypeも書く

					// _ComplexName を追加する＾＾
					XmlAttribute a = Doc.Xml.CreateAttribute( _sComplexTypeAtrName );
					a.Value = pbase.info.XSchemaElement.SchemaComplexType.Name;
					pbase.info.Element.Attributes.Append( a );

					pbase.info.Element.WriteTo( textWriter );

					// 戻す＾＾
					pbase.info.Element.Attributes.Remove( a );
				}

				textWriter.Close();
			}
		}
		/// <summary>
		/// Passes the complex type name to the dialog and lets Doc.InsertTemplate merge the chosen
		/// file under the current grid object's element.
		/// </summary>
		private void DoReadTemplate()
		{
			PgBase pbase = pg.SelectedObject as PgBase;
			if( pbase == null )
			{
				return;
			}
			if( !IsTemplateReadWrite() )
			{
				return;
			}
			// 読み込み
			FrmTemplateOpen f = new FrmTemplateOpen( Doc, FrmTemplateOpen.EMode.Open, pbase.info.XSchemaElement.SchemaComplexType.Name );
			if( f.ShowDialog() == DialogResult.OK )
			{
				string sFile = f.SelectFileName;
				Doc.InsertTemplate( sFile, pbase.info );
			}
		}

		/// <summary>
		/// ツールバーのテンプレート読み書きボタンの表示状態を返します。
		/// 表示が調整されていなかったのでこちらで調整します。
		/// </summary>
		/// <returns></returns>
		private bool IsTemplateReadWrite()
		{
			// True only on the template tab, and only for a PgBase that has info and is a contact,
			// a reference-system or a quality-report object.
			if( TabMode != ETabMode.Template ) return false;
			if( pg.SelectedObject == null ) return false;

			PgBase pbase = pg.SelectedObject as PgBase;
			if( pbase == null ) return false;
			if( pbase.info == null ) return false;

			// 担当者
			if( pg.SelectedObject as PgContact != null ) return true;

			// 参照系情報
			if( pg.SelectedObject as PgRefSysInfo != null ) return true;

			// 品質報告
			if( pg.SelectedObject as PgDqReport != null ) return true;

			return false;
		}

		private void shKihon_EnteredCell(object sender, System.EventArgs e)
		{
			procTabKihonNyuuryoku.Sheet0.DisplayGuide();
		}
		/// <summary>
		/// 画面左下の注釈ボックスにメッセージをセットします。
		/// </summary>
		/// <param name="sJElement"></param>
		/// <param name="sText"></param>
		public void DisplayGuide( string sJElement, string sText )
		{
			// Example: ("Title", "text") shows "Title:", then a blank line, then "text".
			textHelp.Text = sJElement + ":\r\n\r\n" + sText;
		}

		/// <summary>
		/// Yes always goes through DoSaveAs, even when the document already has a name. A cancelled
		/// or failed save keeps the form open. The window position is stored only when closing goes
		/// ahead.
		/// </summary>
		private void Frm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// 保存
			string sMsg = "現在の編集データを保存して終了しますか";
			DialogResult result = MessageBox.Show( this, sMsg, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
			if( result == DialogResult.Yes )
			{
				Doc.XmlEncodingCheck( true, true );
				if( !DoSaveAs() )
				{
					e.Cancel = true;
					return;
				}
			}
			else if( result == DialogResult.No )
			{
			}
			else
			{
				e.Cancel = true;
				return;
			}
			// 画面位置保存
			XTool.SaveFormStatus( AppX.GetSubRegistryKey( RegKey_FormPosition ), this );
		}

		private void pg_Validated(object sender, System.EventArgs e)
		{
		}

		private void pg_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Builds the right-click menu for the active node. Delete is hidden for the root and for
		/// empty space. The add submenu lists the schema children that can still be added and stays
		/// hidden when there are none.
		/// </summary>
		private void cMenuXml_Popup(object sender, System.EventArgs e)
		{
			UltraTreeNode n = tree.ActiveNode;

			// ルートエレメントなら削除できない
			if( n == null || tree.Nodes[ 0 ] == n )
			{
				cMenuXml.MenuItems[ 0 ].Visible = false;
			}
			else
			{
				cMenuXml.MenuItems[ 0 ].Visible = true;
			}

			TreeXmlNodeInfo info = new TreeXmlNodeInfo( n );
			cMenuXml.MenuItems[ 1 ].Visible = false;

			// Empty space and PolygonType elements never get an add submenu.
			if( n == null || info.XSchemaElement.SchemaElement.SchemaTypeName.Name == "PolygonType" )
			{
				return;
			}

			// 自身が子を持つ
			if( info.XSchemaElement.SchemaItems != null )
			{
				XmlSchemaObjectCollection items = null;

				if( info.XSchemaElement.SchemaSequence != null )
				{
					items = info.XSchemaElement.SchemaSequence.Items;
				}
				else if( info.XSchemaElement.SchemaChoice != null )
				{
					// choise直下のcoordinatesのケースで、
					// 追加以上にならないケースがある
					if( info.GetSubInfo().Length < 1 )
					{
						items = info.XSchemaElement.SchemaChoice.Items;
					}
				}

				// Rebuilt on every popup. _element_add_Click reads it by submenu index, so the
				// order here must match the order of the menu items.
				_alAddElementMenu = new ArrayList();

				if( items != null )
				{
					// Surface offers only its first child element whose complex type is
					// PolygonType.
					if( info.XSchemaElement.SchemaComplexType != null && info.XSchemaElement.SchemaComplexType.Name == "Surface" )
					{
						foreach( XmlSchemaObject o in items )
						{
							XmlSchemaElement el = o as XmlSchemaElement;
							XXmlSchemaElement xe = new XXmlSchemaElement( el );
			
							if( xe.SchemaComplexType.Name == "PolygonType" )
							{
								_alAddElementMenu.Add( el );
								break;
							}
						}
					}
					else if( info.XSchemaElement.SchemaComplexType != null && info.XSchemaElement.SchemaComplexType.Name == "PolygonType" )
					{
						foreach( XmlSchemaObject o in items )
						{
							XmlSchemaChoice ch = o as XmlSchemaChoice;
							if( ch != null )
							{
								bool bExit = false;
								foreach( XmlSchemaObject o2 in ch.Items )
								{
									XmlSchemaElement el = o2 as XmlSchemaElement;
									XXmlSchemaElement xe = new XXmlSchemaElement( el );
				
									if( xe.Name == "exterior" )
									{
										_alAddElementMenu.Add( el );
										bExit = true;
										break;
									}
								}
								if( bExit )
								{
									break;
								}
							}
						}
					}
					else if( info.XSchemaElement.SchemaComplexType != null && info.XSchemaElement.SchemaComplexType.Name == "LinearRingType" )
					{
						foreach( XmlSchemaObject o in items )
						{
							if( o is XmlSchemaChoice )
							{
								XmlSchemaChoice ch = (XmlSchemaChoice)o;
								foreach( XmlSchemaObject o2 in ch.Items )
								{
									XmlSchemaElement el = o2 as XmlSchemaElement;
									XXmlSchemaElement xe = new XXmlSchemaElement( el );
				
									if( xe.Name == "coordinates" )
									{
										_alAddElementMenu.Add( el );
										break;
									}
								}
								break;
							}
						}
					}
					else if( info.XSchemaElement.SchemaComplexType != null && info.XSchemaElement.SchemaComplexType.Name == "CoordType" )
					{
						foreach( XmlSchemaObject o in items )
						{
							XmlSchemaElement el = o as XmlSchemaElement;
							XXmlSchemaElement xe = new XXmlSchemaElement( el );
			
							if( xe.Name != "Z" )
							{
								TreeXmlNodeInfo[] xis = info.GetSubInfo( el );
								if( el.MaxOccurs > xis.Length )
								{
									_alAddElementMenu.Add( el );
								}
							}
						}
					}
					else
					{
						foreach( XmlSchemaObject o in items )
						{
							if( o is XmlSchemaElement )
							{
								// エレメント
								XmlSchemaElement el = (XmlSchemaElement)o;
								TreeXmlNodeInfo[] xis = info.GetSubInfo( el );
								if( el.MaxOccurs > xis.Length )
								{
									_alAddElementMenu.Add( el );
								}
							}
							else if( o is XmlSchemaChoice )
							{
								// Choise
								XmlSchemaChoice ch = (XmlSchemaChoice)o;

								// With no children yet, every choice alternative is offered.
								// Otherwise only the first alternative already present and still
								// below its MaxOccurs is offered. Example: choice {a, b} with one
								// a and a MaxOccurs of 3 offers a only.
								if( info.GetSubInfo().Length < 1 )
								{
									foreach( XmlSchemaObject oChildr in ch.Items )
									{
										XmlSchemaElement elChildr = (XmlSchemaElement)oChildr;
										_alAddElementMenu.Add( elChildr );
									}
								}
								else
								{
									foreach( XmlSchemaObject oChildr in ch.Items )
									{
										XmlSchemaElement elChildr = (XmlSchemaElement)oChildr;
										TreeXmlNodeInfo[] xis = info.GetSubInfo( elChildr );
										if( xis.Length > 0 && elChildr.MaxOccurs > xis.Length )
										{
											_alAddElementMenu.Add( elChildr );
											break;
										}
									}
								}
							}
						}
					}
				}

				int iCount = _alAddElementMenu.Count;

				if( iCount < 1 ) return;

				string sElementPath = info.GetElementPath();
				MenuItem[] mu = new MenuItem[ iCount ];

				for( int i=0;i<iCount;i++ )
				{
					XXmlSchemaElement xe = new XXmlSchemaElement( (XmlSchemaElement)_alAddElementMenu[ i ] );
					mu[ i ] = new MenuItem( xe.Name );
					mu[ i ].Click += new EventHandler( _element_add_Click );
					// Uses the display name from the dictionary for the child's path and falls
					// back to the schema name when there is none.
					string sJname = Doc.GetJNameFromPath( sElementPath + "/" + xe.Name );
					if( sJname == null || sJname.Length < 1 )
					{
						mu[ i ].Text = xe.Name;
					}
					else
					{
						mu[ i ].Text = sJname;
					}
				}

				cMenuXml.MenuItems[ 1 ].MenuItems.Clear();
				cMenuXml.MenuItems[ 1 ].MenuItems.AddRange( mu );
				cMenuXml.MenuItems[ 1 ].Visible = true;
			}

		}

		/// <summary>
		/// mnu.Index is the item's position in _alAddElementMenu, because the submenu was filled in
		/// that order. The savepoints before and after turn the add into one undo step. The static
		/// flag is restored in finally, so an exception cannot leave it off.
		/// </summary>
		private void _element_add_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = sender as MenuItem;
			if( mnu != null && tree.ActiveNode != null )
			{

				XmlSchemaElement el = (XmlSchemaElement)_alAddElementMenu[ mnu.Index ];

				TreeXmlNodeInfo info = new TreeXmlNodeInfo( tree.ActiveNode );

				// エレメント追加主＾＾
				this.Doc.f.UndoAddSavePoint();

				TreeXmlNodeInfo sub = null;

				// ElementRefで参照しているエレメントは自動生成しない！
				// 本当はパラメータを作って、再帰呼び出しを行うのが正解だが，
				// めんどいから、
				// AddSubElementの引数を変えると一般の子要素は作らないようにする
				// しかしエレメントを選択すると、子要素を自動生成するようになっているので、
				// エレメント要素の追加を行ったときだけ挙動を変える

				try
				{
					TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
					sub = info.AddSubElement( el );
					// Fills in the new element's children recursively, as the comment above
					// describes.
					_element_add_R( sub );
				}
				finally
				{
					TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
				}

				this.Doc.f.UndoAddSavePoint();

				if( sub != null )
				{
					this.ChangeNodeFromOther( sub.Node );
				}
			}
		}

		/// <summary>
		/// Adds each direct element child named in the schema items and recurses into it. It stops
		/// at a choice-type element, so none of its alternatives is created. Items that are not
		/// elements are skipped.
		/// </summary>
		private void _element_add_R( TreeXmlNodeInfo subInfo )
		{
			if( subInfo.XSchemaElement.SchemaItems == null ) return;

			if( subInfo.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Choice )
			{
				// 子エレメントは消えないようにする
				return;
			}
			

			// 次の子の項目を挿入する
			foreach( XmlSchemaObject o in subInfo.XSchemaElement.SchemaItems )
			{
				XmlSchemaElement e = o as XmlSchemaElement;
				if( e != null )
				{
					TreeXmlNodeInfo xis = subInfo.AddSubElement( e );
					if( xis != null )
					{
						_element_add_R( xis );
					}
				}
			}
		}

		private ArrayList _alAddElementMenu = null;

		private void mnuFileNew_Click(object sender, System.EventArgs e)
		{
			using( this.Undo.BeginDisableUndo( ) )
			{
				try
				{
					this.DoFileNew();
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			this.Undo.Clear();
		}

		private void mnuFileSaveAs_Click(object sender, System.EventArgs e)
		{
			// Unlike the Save menu, no Undo.Clear follows here.
			Doc.XmlEncodingCheck( true, true );
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					this.DoSaveAs();
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
		}

		private void mnuFileXsdCheck_Click(object sender, System.EventArgs e)
		{
			// Sets XsdCheck to the opposite of the menu's Checked state and leaves Checked itself
			// unchanged.
			MenuItem mnu = sender as MenuItem;
			if( mnu != null )
			{
				if( mnu.Checked )
				{
					Doc.XsdCheck = false;
				}
				else
				{
					Doc.XsdCheck = true;
				}
			}
		}

		private void mnuToolOption_Click(object sender, System.EventArgs e)
		{
			FrmOption f = new FrmOption( Doc );
			f.ShowDialog( this );
		}

		private void editString_TextChanged(object sender, System.EventArgs e)
		{
			// Each editor change is pushed into the document at once.
			procTabKihonNyuuryoku.UpdateData();
		}

		private void comboBox_TextChanged(object sender, System.EventArgs e)
		{
			procTabKihonNyuuryoku.UpdateData();
		}

		private void number_TextChanged(object sender, System.EventArgs e)
		{
			procTabKihonNyuuryoku.UpdateData();
		}

		private void dateTimePicker2_TextChanged(object sender, System.EventArgs e)
		{
			procTabKihonNyuuryoku.UpdateData();
		}

		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			procTabKihonNyuuryoku.UpdateData();
		}

		private void mnuUp_Click(object sender, System.EventArgs e)
		{
			DoUp();
		}

		private void mnuBack_Click(object sender, System.EventArgs e)
		{
			DoBack();
		}

		private void mnuFind_Click(object sender, System.EventArgs e)
		{
			// The Find menu opens FrmFind2, the same dialog as the toolbar Find button.
			DoFind2();
		}


		private void pg_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		private void pg_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		/// <summary>
		/// On the template tab, Tab is marked handled, the grid is refreshed and selection moves to
		/// the next grid item.
		/// </summary>
		private void tabControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( TabMode != ETabMode.Template ) return;
			if( pg.SelectedObject == null ) return;

			if( e.KeyCode == Keys.Tab )
			{
				e.Handled = true;
				pg.Update();
				pg.Refresh();
				NextGridItem();
			}
		}

		/// <summary>
		/// Moves to the next grid item. When there is none, it wraps round by going down through
		/// first children from the grid root to the first property. Example: the last property of
		/// the last category wraps to the first property of the first category.
		/// </summary>
		private void NextGridItem()
		{
			GridItem item = pg.SelectedGridItem;
			GridItem next = null;

			if( item != null )
			{
				next = NextGridItem( item );
			}

			if( next == null && item != null )
			{
				GridItem root = PgBase.GetRootGridItem( item );
				while( root != null && root.GridItemType != GridItemType.Property )
				{
					if( root.GridItems.Count < 1 )
					{
						root = null;

					}
					else
					{
						root = root.GridItems[ 0 ];
					}
				}
				next = root;
			}

			if( next != null )
			{
				pg.SelectedGridItem = next;
			}
			
		}

		/// <summary>
		/// Returns the next sibling of cItem. When there is none, it takes the next sibling of the
		/// parent, recursively. A category found that way gives its first child. Any exception
		/// while reading Parent is treated as having no parent.
		/// </summary>
		private GridItem NextGridItem( GridItem cItem )
		{
			GridItem cParent = null;
			try
			{
				cParent = cItem.Parent;
			}
			catch( Exception )
			{
				cParent = null;
			}

			if( cParent == null ) return null;

			GridItem nextSelect = null;
			bool bNextSelect = false;
			foreach( GridItem cChild in cParent.GridItems )
			{
				if( bNextSelect == true )
				{
					nextSelect = cChild;
					break;
				}
				if( cChild == cItem )
				{
					bNextSelect = true;
				}
			}
			if( nextSelect != null )
			{
				return nextSelect;
			}

			GridItem cFindNext = NextGridItem( cParent );
			if( cFindNext == null )
			{
				return null;
			}

			if( cFindNext.GridItemType == GridItemType.Property ) return cFindNext;
			if( cFindNext.GridItemType == GridItemType.Category && cFindNext.GridItems.Count > 0 ) return cFindNext.GridItems[ 0 ];

			// 可能性としてはありえない値
			return null;
		}

		/// <summary>
		/// Enter advances the grid only when no modifier is held and the previous KeyUp saw no IME
		/// composition. Example: after typing, the stored size is non-zero, so the Enter that
		/// commits the text does not advance. The committed composition then stores 0, so the next
		/// Enter advances.
		/// </summary>
		private void tabControl_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bIME = false;

			IntPtr hIMC = BZ.Win32.ImmGetContext( this.Handle );
			if( hIMC != IntPtr.Zero )
			{
				// IMEウインドウ処理
				if( BZ.Win32.ImmGetOpenStatus( hIMC ) != 0 )
				{
					int iCompSize = BZ.Win32.ImmGetCompositionString( hIMC, ( 0x0008 /*GCS_COMPSTR*/ ), IntPtr.Zero, 0 );
					
					if( _iLastImmInput > 0 )
					{
						bIME = true;
					}
					_iLastImmInput = iCompSize;
				}
			
				// The input context taken above is released again on this path.
				BZ.Win32.ImmReleaseContext( this.Handle, hIMC );
			}
			else
			{
				_iLastImmInput = 0;
			}

			// Imeじゃない
			if( 
				e.Modifiers == Keys.None	&&
				e.KeyCode == Keys.Return	&&
				!bIME 
			)
			{
				pg.Update();
				pg.Refresh();
				NextGridItem();
			}

		}

		private void pg_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void tabControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			
		}

		/// <summary>
		/// Only acts when a "role" element and its parent both have tree nodes and schema data. The
		/// parent's label becomes "&lt;display name&gt;(&lt;role display&gt;)". Example: name
		/// "Contact" and a role code whose display text is "Author" give "Contact(Author)".
		/// </summary>
		private void RoleChange( XmlNode elNode )
		{
			XmlElement el = elNode as XmlElement;
			if( el != null )
			{
				XmlElement elp = el.ParentNode as XmlElement;
				if( elp != null )
				{
					TreeXmlNodeInfo info = this.TreeXml.GetInfo( el );
					if( info != null )
					{
						if( info.Element != null )
						{
							if( info.SchemaElement != null )
							{
								TreeXmlNodeInfo infoParent = info.Parent;
								if( infoParent != null )
								{
									if( infoParent.Element != null )
									{
										if( infoParent.SchemaElement != null )
										{
											if( info.Element.LocalName == "role" )
											{
												string s = Doc.GetJNameFromPath( infoParent.GetElementPath() );

												string displayString = info.XSchemaElement.GetEnumDisplayFromCode( el.InnerText );

												infoParent.Node.Text = s + "(" + displayString + ")";
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		private void Xml_NodeChanging(object sender, System.Xml.XmlNodeChangedEventArgs e)
		{
			// The before-change events go to Undo only, while the node still holds its old state.
			this.Undo.NodeChanging( sender, e );
		}

		private void Xml_NodeChanged(object sender, System.Xml.XmlNodeChangedEventArgs e)
		{
			// A text edit reports the XmlText node, and NewParent is the element that owns it.
			// That lets RoleChange relabel the contact when a role value changes.
			this.UpdatedElement( e.Node );
			this.RoleChange( e.NewParent );
			this.Undo.NodeChanged( sender, e );
		}

		private void Xml_NodeInserting(object sender, System.Xml.XmlNodeChangedEventArgs e)
		{
			this.Undo.NodeInserting( sender, e );
		}

		private void Xml_NodeInserted(object sender, System.Xml.XmlNodeChangedEventArgs e)
		{
			this.UpdatedElement( e.Node );
			this.RoleChange( e.NewParent );
			this.Undo.NodeInserted( sender, e );
		}

		private void Xml_NodeRemoving(object sender, System.Xml.XmlNodeChangedEventArgs e)
		{
			this.Undo.NodeRemoving( sender, e );
		}

		private void Xml_NodeRemoved(object sender, System.Xml.XmlNodeChangedEventArgs e)
		{
			// A removed node no longer has a parent, so only the two whole-document checks are
			// run.
			this.UpdatedElement_CheckHierarchy();
			this.UpdatedElement_CheckContacts();
			this.Undo.NodeRemoved( sender, e );
		}

		private void mnuUndo_Click(object sender, System.EventArgs e)
		{
			this.Undo.DoUndo();
		}

		private void mnuRedo_Click(object sender, System.EventArgs e)
		{
			this.Undo.DoRedo();
		}

		private void mnuSaveTemp_Click(object sender, System.EventArgs e)
		{
			using( this.Undo.BeginDisableUndo( ) )
			{
				try
				{
					// Runs the temporary save with undo recording off and clears the undo history
					// afterwards.
					this.DoSaveTempAs();
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
			this.Undo.Clear();
		}

		private void mnuSchemaCheck_Click(object sender, System.EventArgs e)
		{
			DoCheckXml();
		}

		private void DoCheckXml()
		{
			using( this.Undo.BeginDisableUndo() )
			{
				try
				{
					// Only validates and reports. Nothing is written.
					Doc.CheckXml( "ログ－XMLにエラーがあります。" );
				}
				catch( Exception exp )
				{
					AppX.ExceptMessage( exp );
				}
			}
		}

		private void mnuDebugFind2_Click(object sender, System.EventArgs e)
		{
			DoFind2();
		}

		private void DoFind2()
		{
			FrmFind2 f = new FrmFind2( Doc );
			f.ShowDialog();
		}

		private void mnuPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Writes the whole document, indented, into a string and prints from that text.
				// Saved page settings are applied when Page Setup has been used.
				System.IO.StringWriter strWriter = new System.IO.StringWriter();
				System.Xml.XmlTextWriter textWriter = new XmlTextWriter(strWriter);
			
				textWriter.Formatting = System.Xml.Formatting.Indented;
				this.Doc.Xml.Save( textWriter );
				textWriter.Close();
				strWriter.Close();
			
				EmXmlPrintDocument prn = new EmXmlPrintDocument( strWriter.ToString() );
				if( _storedPageSettings != null )
				{
					prn.DefaultPageSettings = _storedPageSettings;
				}
				PrintDialog pdlg = new PrintDialog();

				pdlg.Document = prn;
				DialogResult dr = pdlg.ShowDialog();

				if( dr == DialogResult.OK )
				{
					prn.Print();
				}
			}
			catch( System.Exception excep )
			{
				AppX.ExceptMessage( excep );	
			}
		}
		
		private void pageSetupMenu_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Edits one shared PageSettings object that is created on first use. Print and
				// preview apply it later.
				PageSetupDialog pageSetupDialog = new PageSetupDialog();
				if( _storedPageSettings == null )
				{
					_storedPageSettings = new PageSettings();
				}
				pageSetupDialog.PageSettings = _storedPageSettings;
				pageSetupDialog.ShowDialog();
			}
			catch(Exception exp)
			{
				AppX.ExceptMessage( exp );
			}
		}
			
		private void printPreviewMenu_Click(object sender, System.EventArgs e)
		{
			try{
				// Builds the same document text as Print and shows it in a preview window instead
				// of printing it.
				System.IO.StringWriter strWriter = new System.IO.StringWriter();
				System.Xml.XmlTextWriter textWriter = new XmlTextWriter(strWriter);
			
				textWriter.Formatting = System.Xml.Formatting.Indented;
				this.Doc.Xml.Save( textWriter );
				textWriter.Close();
				strWriter.Close();
			
				EmXmlPrintDocument prn = new EmXmlPrintDocument( strWriter.ToString() );
				if( _storedPageSettings != null )
				{
					prn.DefaultPageSettings = _storedPageSettings;
				}
				PrintPreviewDialog dlg = new PrintPreviewDialog();
				dlg.Document = prn;
				dlg.ShowDialog();
			}
			catch(Exception exp)
			{
				AppX.ExceptMessage( exp );
			}
		}

		private void pg_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void mnuDebugDate_Click(object sender, System.EventArgs e)
		{
			FrmDateCollection p = new FrmDateCollection();
			if( p.ShowDialog() == DialogResult.OK )
			{
				int iCount = 0;
				foreach( FrmDateCollection.InputType o in p.InputDatas )
				{
					iCount ++;
				}
			}
		}
		private void mnuToolXml2Csv_Click(object sender, System.EventArgs e)
		{
			FrmXml2Csv p = new FrmXml2Csv();
			p.ShowDialog( this );
		}

		private void mnuToolCsv2Xml_Click(object sender, System.EventArgs e)
		{
			FrmCsv2Xml p = new FrmCsv2Xml();
			p.ShowDialog( this );
		}

		public DialogResult MsgBox( string sMsg, MessageBoxButtons b, MessageBoxIcon icon )
		{
			// Titles every box with the product name and parents it to this form.
			return MessageBox.Show( this, sMsg, Application.ProductName, b, icon );
		}

		private void mnuPrintXSLT_Click(object sender, System.EventArgs e)
		{
			try
			{
				FrmXsltPrint2 f = new FrmXsltPrint2();
				f.ShowDialog( this );
			}catch( Exception ex )
			{
				// Errors are shown through the form that MainDoc.Doc holds, not through
				// AppX.ExceptMessage.
				MainDoc.Doc.f.MsgBox( ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void tabControl_ImeModeChanged(object sender, System.EventArgs e)
		{
			
		}

		private void Frm_ImeModeChanged(object sender, System.EventArgs e)
		{
			
		}

		private void pg_ImeModeChanged(object sender, System.EventArgs e)
		{
		
		}

		private void Frm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		/// <summary>
		/// With bTranslate set and the input XSLT file present, the file is transformed into xml_.
		/// Otherwise it is loaded as is. Both paths then apply the "jpn" replacement and return the
		/// same instance.
		/// </summary>
		private XmlDocument LoadXml( XmlDocument xml_, string sXmlFile, bool bTranslate )
		{
			if( bTranslate && File.Exists( MainDoc.XsltInputFileName ) )
			{
				XXslTransform.Transform( sXmlFile, MainDoc.XsltInputFileName, xml_ );
				XmlDeclaration xdec = xml_.CreateXmlDeclaration( "1.0", Encoding.UTF8.BodyName, null );
				// InsertAfter with a null reference puts the declaration first in the document.
				// The declaration names UTF-8 ("utf-8").
				xml_.InsertAfter( xdec, null );
			}
			else
			{
				xml_.Load( sXmlFile );
			}
			MainDoc.XmlReplace_mdLang( xml_, "jpn", "日本語" );
			return xml_;
		}
	}
}
