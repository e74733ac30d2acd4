/*
 * Records XmlDocument node-change events in a linear history and replays them backward or forward,
 * keeping the tree view in step with the document. The six NodeXxx handlers feed Add, which wraps
 * each event in an UndoRecord and appends it to _al, and AddSavePoint marks boundaries between
 * edits. DoUndo and DoRedo each replay the records between two save points, pairing every 'ing'
 * record with its matching 'ed' record. _iCur holds the position an undo reached, with -1 meaning
 * the end of the list. While a DisableUndo is alive nothing is recorded, so the edits made by undo
 * and redo themselves never enter the history.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using Infragistics.Win.UltraWinTree;
using System.Xml.Schema;
using BZ.Drawing;
using System.Diagnostics;
using Infragistics.Win;

namespace eMetaEdit2
{
	/// <summary>
	/// Snapshot of one node-change event: the nodes involved, a text node's text before or after
	/// the change, and an element's position among its parent's element children, which undo and
	/// redo use to put it back.
	/// </summary>
	public class UndoRecord
	{
		public enum Type
		{
			Unknown,
			Inserting       =  1,
			Inserted,
			Changing,
			Changed,
			Removing,
			Removed,
			SavePoint,
		}
		public string sChangingText;
		public string sChangedText;
		public string sInsertingText;
		public Type eType = UndoRecord.Type.Unknown;
		/// <summary>
		/// A save point carries no nodes; only its eType is set, through the private constructor.
		/// </summary>
		public static UndoRecord CreateSavePoint()
		{
			return new UndoRecord();
		}
		public XmlNode NewParenet = null;
		public XmlNode OldParenet = null;
		public XmlNode Node = null;
		/// <summary>
		/// Both positions stay -1 unless the constructor can count them; -1 never matches in the
		/// reinsertion loops, so such a node is appended at the end.
		/// </summary>
		public int iRemovingPos = -1;
		public int iInsertedPos = -1;
		public XmlSchemaElement selRemoving = null;
		private UndoRecord()
		{
			eType = Type.SavePoint;
		}
		public UndoRecord( UndoRecord.Type eType,XmlNodeChangedEventArgs e)
		{
			NewParenet = e.NewParent;
			OldParenet = e.OldParent;
			Node = e.Node;
			this.eType = eType;
			// Changing fires before the change and Changed after it, so for a text node these
			// branches capture the old and the new text.
			if( this.eType == Type.Changing && Node is XmlText)
			{
				sChangingText = Node.InnerText;
			}
			else if(this.eType == Type.Changed && Node is XmlText)
			{
				sChangedText = Node.InnerText;
			}
			else if(this.eType == Type.Removing && !(Node is XmlElement))
			{
				// Any other node keeps its place as the count of element siblings before it, as below.
				iRemovingPos = Node.SelectNodes("preceding-sibling::*").Count;
			}
			else if(this.eType == Type.Removing)
			{
				TreeXmlNodeInfo info = MainDoc.Doc.f.TreeXml.GetInfo( Node as XmlElement);
				selRemoving = info.SchemaElement;
				// A removing event fires while the node is still in its parent, so its position
				// can be counted; for example children [A, text, B, C] with C removed give
				// iRemovingPos 2, since the text node is not counted.
				if( Node is XmlElement && OldParenet is XmlElement)
				{
					XmlElement parent = OldParenet as XmlElement;
					int count = parent.ChildNodes.Count;
					int nodeCount = 0;
					for( int i = 0;i < count;i ++)
					{
						if( parent.ChildNodes[i] == Node)
						{
							iRemovingPos = nodeCount;
							break;
						}
						if( parent.ChildNodes[i] is XmlElement)
						{
							nodeCount ++;
						}
					}
				}
			}
			else if( this.eType == Type.Inserting && Node is XmlText)
			{
				sInsertingText = Node.InnerText;
			}
			else if( this.eType == Type.Inserted && Node is XmlElement && 
				NewParenet is XmlElement)
			{
				// Inserted fires once the node is in place, so its position among the element
				// children is counted the same way.
				XmlElement parent = NewParenet as XmlElement;
				int count = parent.ChildNodes.Count;
				int nodeCount = 0;
				for( int i = 0;i < count;i ++)
				{
					if( parent.ChildNodes[i] == Node)
					{
						iInsertedPos = nodeCount;
						break;
					}
					if( parent.ChildNodes[i] is XmlElement)
					{
						nodeCount ++;
					}
				}
			}
		}
	}
	public class Undo
	{
		/// <summary>
		/// Raises the disable counter for its lifetime. Counters nest, so recording resumes only
		/// when every live instance is disposed, and Dispose lowers the counter just once however
		/// often it is called.
		/// </summary>
		public class DisableUndo : IDisposable
		{
			private bool _bDispose = false;
			Undo _undo = null;
			public DisableUndo(Undo undo)
			{
				undo._iDisableUndo ++;
				_undo = undo;
			}
			#region IDisposable メンバ

			public void Dispose()
			{
				if(_bDispose == false)
				{
					_undo._iDisableUndo --;
					_bDispose = true;
				}
			}

			#endregion
		}

		MainDoc _doc = null;
		ArrayList _al = new ArrayList();
		int _iCur = -1;
		/// <summary>
		/// With no undo pending (_iCur -1) this is the last record's index; after an undo it is the
		/// save point where that undo stopped.
		/// </summary>
		private int Cur
		{
			get
			{
				int iCur = _al.Count -1;
				if(_iCur > -1)
				{
					iCur = _iCur;
				}
				return iCur;
			}
		}
        protected int _iDisableUndo = 0;
		public Undo(MainDoc doc)
		{
			_doc = doc;
			Clear();
		}
		public DisableUndo BeginDisableUndo()
		{
			return new DisableUndo(this);
		}

		public void DoUndo()
		{
			XmlElement selEl = null;

			// Recording stays off for the whole replay, including the selection change in the
			// finally block, so the edits undo makes add no records.
			using(BeginDisableUndo())
			{
				try
				{
					
					int iIndex = Cur;
					// Save points at the current position are skipped downward; falling below
					// index 0 means there is nothing to undo.
					while(true)
					{
						if( iIndex < 0)
						{
							return ;
						}
						if( ((UndoRecord)_al[iIndex]).eType != UndoRecord.Type.SavePoint)
						{
							break;
						}
						iIndex--;
					}
                    UndoRecord recIng = null;
                    bool bRet = true;
                    // Records are walked backward until the previous save point. Each 'ed' record
                    // is met before its 'ing' partner, so it is parked in recIng and the pair is
                    // replayed when the partner arrives; an 'ing' record without a matching
                    // partner is skipped. The walk stops above index 0, the save point Clear
                    // always puts first.
                    for (; iIndex > 0 &&
                        ((UndoRecord)_al[iIndex]).eType != UndoRecord.Type.SavePoint && 
                        bRet != false;iIndex--)
					{
						UndoRecord recPre,recIt;
						recPre = (UndoRecord)_al[iIndex];
						recIt = (UndoRecord)_al[iIndex];
						switch( recPre.eType)
						{
                            case UndoRecord.Type.Inserted:
                            case UndoRecord.Type.Changed:
                            case UndoRecord.Type.Removed:
                                recIng = recPre;
                                break;
							case UndoRecord.Type.Changing:
								if( recIng != null && recIt != null && recIng.eType == UndoRecord.Type.Changed)
								{
                                    bRet = UndoChange(recIt, recIng);
                                    if (bRet)
                                    {
                                        if(recIng.Node is XmlElement)
                                        {
                                            selEl = (recIng.Node as XmlElement);
                                        }
                                        else
                                        {
                                            selEl = (recIng.NewParenet as XmlElement);
                                        }
                                    }
								}
								else
								{
                                    bRet = true;
								}
								recPre = null;
								recIng = null;
								break;
							case UndoRecord.Type.Inserting:
								if( recIng != null && recIt != null && recIng.eType == UndoRecord.Type.Inserted)
								{
                                    bRet = UndoInsert(recIt, recIng);
                                    if (bRet)
                                    {
                                        selEl = (recIng.NewParenet as XmlElement);
                                    }
								}
								else
								{
                                    bRet = true;
								}
								recPre = null;
								recIng = null;
								break;
							case UndoRecord.Type.Removing:
                                if (recIng != null && recIt != null && recIng.eType == UndoRecord.Type.Removed)
								{
                                    bRet = UndoRemove(recIt, recIng);
                                    if (bRet)
                                    {
                                        selEl = (recPre.Node as XmlElement);
                                    }
								}
								else
								{
                                    bRet = true;
								}
								recPre = null;
								recIng = null;
								break;
						}
					}
                    // A failed pairing clears the whole history rather than leaving it half
                    // replayed. Otherwise _iCur is left on the save point that ended the walk, so
                    // the next undo starts below it and a redo starts from it.
                    if (!bRet)
                    {
                        MessageBox.Show("Undo/Redoできません。Undoバッファはクリアされます。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Clear();
                    }
                    else if (iIndex < 0)
                    {
                        _iCur = 0;
                    }
                    else
                    {
                        _iCur = iIndex;
                    }
				}
				finally
				{
					// The element touched last by the replay is selected in the tree, if it has a
					// tree node.
					if( selEl != null)
					{
						UltraTreeNode node = _doc.f.TreeXml.GetNode( selEl);
						if( node != null)
						{
							_doc.f.ChangeNodeFromOther( node);
						}
					}
				}
			}
		}
		/// <summary>
		/// Mirrors DoUndo going forward: here the 'ing' record comes first and is parked, and each
		/// 'ed' record completes the pair.
		/// </summary>
		public void DoRedo()
		{
			XmlElement selEl = null;
			using( BeginDisableUndo())
			{
				try
				{
					int iIndex = Cur;
					while(true)
					{
						if( iIndex >= _al.Count)
						{
							return ;
						}
						if( ((UndoRecord)_al[iIndex]).eType != UndoRecord.Type.SavePoint)
						{
							break;
						}
						iIndex++;
					}
					UndoRecord recIng = null;
					bool bRet = true;
					for( ;iIndex < _al.Count && 
						((UndoRecord)_al[iIndex]).eType != UndoRecord.Type.SavePoint && 
						bRet != false;iIndex++)
					{
						UndoRecord recPre,recIt;
						recPre = (UndoRecord)_al[iIndex];
						recIt = (UndoRecord)_al[iIndex];
						switch( recPre.eType)
						{
                            case UndoRecord.Type.Inserting:
                            case UndoRecord.Type.Changing:
                            case UndoRecord.Type.Removing:
                                recIng = recPre;
                                break; 
                            case UndoRecord.Type.Changed:
								if( recIng != null && recIt != null && recIng.eType == UndoRecord.Type.Changing)
								{
									bRet = RedoChange(recIng,recIt);
									if( bRet)
									{
										if(recIt.Node is XmlElement)
										{
											selEl = (recIt.Node as XmlElement);
										}
										else
										{
											selEl = (recIt.NewParenet as XmlElement);
										}
									}
								}
								else
								{
									bRet = true;
								}
								recIng = null;
								recPre = null;
								break;
							case UndoRecord.Type.Inserted:
								if( recIng != null && recIt != null && recIng.eType == UndoRecord.Type.Inserting)
								{
									bRet = RedoInsert(recIng,recIt);
									if( bRet)
									{
										selEl = (recIt.NewParenet as XmlElement);
									}
								}
								else
								{
									bRet = true;
								}
								recIng = null;
								recPre = null;
								break;
							case UndoRecord.Type.Removed:
                                if (recIng != null && recIt != null && recIng.eType == UndoRecord.Type.Removing)
								{
                                    bRet = RedoRemove(recIng, recIt);
                                    if (bRet)
                                    {
                                        selEl = (recIng.Node as XmlElement);
                                    }
								}
								else
								{
                                    bRet = true;
								}
								recIng = null;
								recPre = null;
								break;
						}
					}
					if( !bRet)
					{
                        MessageBox.Show("Undo/Redoできません。Undoバッファはクリアされます。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Clear();
					}
					else if( iIndex >= _al.Count)
					{
						// Running to the end of the list leaves _iCur on the last record.
						_iCur = _al.Count -1;
						if( _iCur >= 0)
						{
							if( ((UndoRecord)_al[_iCur]).eType != UndoRecord.Type.SavePoint)
							{
								AddSavePoint();
							}
						}
					}
					else
					{
						_iCur = iIndex;
					}
				}
				finally
				{
					if( selEl != null)
					{
						UltraTreeNode node = _doc.f.TreeXml.GetNode( selEl);
						if( node != null)
						{
							_doc.f.ChangeNodeFromOther( node);
						}
					}
				}
			}

		}
		/// <summary>
		/// Arguments arrive as (Changing record, Changed record). The pair must share the node and
		/// both parents, and the node's text is put back to the value saved before the change.
		/// </summary>
		private bool UndoChange(UndoRecord recIng,UndoRecord rec)
		{
			if( recIng == null)
			{
				return false;
			}
			if( rec == null)
			{
				return false;
			}
			if( recIng.NewParenet == rec.NewParenet &&
				recIng.Node == rec.Node && 
				recIng.OldParenet == rec.OldParenet)
			{
				rec.Node.InnerText = recIng.sChangingText;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Same check as UndoChange, but it writes the text saved after the change, taken from the
		/// Changed record.
		/// </summary>
		private bool RedoChange(UndoRecord recIng,UndoRecord rec)
		{
			if( recIng == null)
			{
				return false;
			}
			if( rec == null)
			{
				return false;
			}
			if( recIng.NewParenet == rec.NewParenet &&
				recIng.Node == rec.Node && 
				recIng.OldParenet == rec.OldParenet)
			{
				rec.Node.InnerText = rec.sChangedText;
				return true;
			}
			return false;
		}
		/// <summary>
		/// A text insert is undone by emptying the parent's text; an inserted element is passed to
		/// the Remove of its TreeXmlNodeInfo's parent.
		/// </summary>
		private bool UndoInsert(UndoRecord recIng, UndoRecord rec)
		{
			if( recIng == null)
			{
				return false;
			}
			if( rec == null)
			{
				return false;
			}
			if( recIng.NewParenet == rec.NewParenet && 
				recIng.Node == rec.Node)
			{
				if( rec.Node.GetType() == typeof( XmlText))
				{
					rec.NewParenet.InnerText = null;
				}
				else if( rec.Node.GetType() == typeof(XmlElement))
				{
					TreeXmlNodeInfo recInfo = _doc.f.TreeXml.GetInfo( rec.Node as XmlElement);
					if( recInfo != null)
					{
						recInfo.Parent.Remove( recInfo);
					}
				}
				return true;
			}
			return false;
		}
		private bool RedoInsert(UndoRecord recIng,UndoRecord rec)
		{
			if( recIng == null)
			{
				return false;
			}
			if( rec == null)
			{
				return false;
			}
			TreeXml treeXml = MainDoc.Doc.f.TreeXml;
			if( recIng.NewParenet == rec.NewParenet &&
				recIng.Node == rec.Node)
			{
				// For a text node the parent's text is set from the Inserting record, with null
				// turned into an empty string.
				if( recIng.Node.GetType() == typeof( XmlText))
				{
					if( recIng.sInsertingText == null || recIng.sInsertingText == "")
					{
						recIng.NewParenet.InnerText = "";
					}
					else
					{
						recIng.NewParenet.InnerText = recIng.sInsertingText;
					}
				}
				else if( rec.Node.GetType() == typeof(XmlElement))
				{
					TreeXmlNodeInfo info = _doc.f.TreeXml.GetInfo( rec.NewParenet as XmlElement);
					int count = info.Element.ChildNodes.Count;
					int nodeCount = 0;
					bool bFoundMark  = false;
					// The element goes back before the element now at iInsertedPos among the
					// element children, or at the end if there are fewer. Either way nodeCount
					// ends as the index handed to AddNode; for example iInsertedPos 3 with two
					// element children appends and passes 2.
					for(int i = 0;i < count;i ++)
					{
						if( info.Element.ChildNodes[i] is XmlElement)
						{
							if( nodeCount == rec.iInsertedPos)
							{
								info.Element.InsertBefore(rec.Node,info.Element.ChildNodes[i]);
								bFoundMark = true;
								break;
							}
							nodeCount ++;
						}
					}
					if( !bFoundMark)
					{
						info.Element.AppendChild( rec.Node);
					}
					// The schema element is found by name under the parent's schema element before
					// the tree node is rebuilt.
					XmlSchemaElement xsdElm = info.XSchemaElement.GetSubSchemaElement( rec.Node.Name);
					UltraTreeNode newNode = treeXml.AddNode( info,nodeCount,rec.Node as XmlElement,xsdElm);
					treeXml.Init( newNode);
				
					return true;
				}
				return true;
			}
			return false;
		}

		private bool UndoRemove(UndoRecord recIng, UndoRecord rec)
		{
			if( recIng == null)
			{
				return false;
			}
			if( rec == null)
			{
				return false;
			}

			// Arguments arrive as (Removing record, Removed record). The node is reinserted into
			// its old parent with the same counting loop; for example iRemovingPos 2 over children
			// [A, B, D] puts it before D.
			int iInsertPos = recIng.iRemovingPos;
			TreeXml treeXml = _doc.f.TreeXml;
			TreeXmlNodeInfo info = treeXml.GetInfo( rec.OldParenet as XmlElement);
			int count = info.Element.ChildNodes.Count;
			int nodeCount = 0;
			bool bFoundMark  = false;
			for(int i = 0;i < count;i ++)
			{
				if( info.Element.ChildNodes[i] is XmlElement)
				{
					if( nodeCount == iInsertPos)
					{
						info.Element.InsertBefore(recIng.Node,info.Element.ChildNodes[i]);
						bFoundMark = true;
						break;
					}
					nodeCount ++;
				}
			}
			if( !bFoundMark)
			{
				info.Element.AppendChild( recIng.Node);
			}
			// Only an element has a tree node.
			if( !(recIng.Node is XmlElement))
			{
				return true;
			}
			XmlSchemaElement xsdElm = recIng.selRemoving;
			UltraTreeNode newNode = treeXml.AddNode( info,iInsertPos,recIng.Node as XmlElement,xsdElm);
			treeXml.Init( newNode);
			return true;
		}
		private bool RedoRemove(UndoRecord recIng,UndoRecord rec)
		{
			if( recIng == null)
			{
				return false;
			}
			if( rec == null)
			{
				return false;
			}
			// A non-element node is removed from its old parent directly; an element goes through
			// the Remove of its tree info's parent, as in UndoInsert.
			if( recIng.Node == rec.Node)
			{
				if( !(rec.Node is XmlElement))
				{
					rec.OldParenet.RemoveChild( rec.Node);
				}
				else if( rec.Node.GetType() == typeof(XmlElement))
				{
					TreeXmlNodeInfo recInfo = _doc.f.TreeXml.GetInfo( rec.Node as XmlElement);
					if( recInfo != null)
					{
						recInfo.Parent.Remove( recInfo);
					}
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Leaves one save point at index 0 and no undo pending; DoUndo never replays index 0.
		/// </summary>
		internal void Clear()
		{
			_al.Clear();
			_iCur = -1;
			_al.Add( UndoRecord.CreateSavePoint());
		}
		/// <summary>
		/// Nothing is recorded while disabled, for changes under an attribute, or for an XML
		/// declaration.
		/// </summary>
		private void Add( UndoRecord.Type eType,XmlNodeChangedEventArgs e)
		{
            if (_iDisableUndo > 0)
            {
                return;
            }
            if (e.NewParent != null && e.NewParent.GetType() == typeof(XmlAttribute))
			{
				return;
			}
			if(e.OldParent != null && e.OldParent.GetType() == typeof(XmlAttribute))
			{
				return;
			}
			if( e.Node != null && e.Node.GetType() == typeof( XmlDeclaration))
			{
				return ;
			}
			// Once a change arrives after an undo, the records past _iCur can no longer be redone,
			// so they are dropped and _iCur returns to -1.
			if( _iCur > -1)
			{
				int iCountRemove = _al.Count - (_iCur + 1);
				if( iCountRemove > 0)
				{
					_al.RemoveRange(_iCur + 1,iCountRemove);
				}
				_iCur = -1;
			}

			_al.Add( new UndoRecord(eType,e));
		}
		public void AddSavePoint()
		{
            if (_iDisableUndo > 0)
            {
                return;
            }

            if (_iCur > -1)
			{
				int iCountRemove = _al.Count - (_iCur + 1);
				if( iCountRemove > 0)
				{
					_al.RemoveRange(_iCur + 1,iCountRemove);
				}
				_iCur = -1;
			}
			// A save point is never added directly after another one.
			int iCount = _al.Count;
			if( iCount > 0  && 
				((UndoRecord)_al[iCount-1]).eType == UndoRecord.Type.SavePoint)
			{
				return;
			}
			_al.Add( UndoRecord.CreateSavePoint());
		}
		
		/// <summary>
		/// These handlers match the XmlNodeChangedEventHandler signature so they can be attached to
		/// an XmlDocument's node events; each forwards its kind to Add.
		/// </summary>
		public void NodeChanging( object sender,XmlNodeChangedEventArgs e)
		{
			Add( UndoRecord.Type.Changing,e);
		}

		public void NodeChanged( object sender,XmlNodeChangedEventArgs e)
		{
			Add( UndoRecord.Type.Changed,e);
		}

		public void NodeInserting( object sender,XmlNodeChangedEventArgs e)
		{
			Add( UndoRecord.Type.Inserting,e);
		}

		public void NodeInserted( object sender,XmlNodeChangedEventArgs e)
		{
			Add( UndoRecord.Type.Inserted,e);
		}


		public void NodeRemoving( object sender,XmlNodeChangedEventArgs e)
		{
			Add( UndoRecord.Type.Removing,e);
		}

		public void NodeRemoved( object sender,XmlNodeChangedEventArgs e)
		{
			Add( UndoRecord.Type.Removed,e);
		}

		[ Conditional("DEBUG")]
		private void DebugNodeCheck ( string sMsg,XmlNode n)
		{
		}

		/// <summary>
		/// Marked Conditional, so calls to it are compiled only in DEBUG builds; like Add, it skips
		/// nodes under an attribute.
		/// </summary>
		[Conditional("DEBUG")]
		private void  DebugXmlEvent( object sender,XmlNodeChangedEventArgs e)
		{
			if( e.NewParent != null && e.NewParent.GetType() == typeof( XmlAttribute))
			{
				return;
			}
			if( e.OldParent != null && e.OldParent.GetType() == typeof( XmlAttribute))
			{
				return;
			}
			if( e.NewParent != null)
			{
				DebugNodeCheck("NewParent:",e.NewParent);
			}
			if( e.Node != null)
			{
				DebugNodeCheck("Node:",e.Node);
			}
			if( e.OldParent != null)
			{
				DebugNodeCheck("OldParent:",e.OldParent);
			}
		}

	}
}
