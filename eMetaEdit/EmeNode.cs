/*
 * Represents one node of the edited XML (an element or a text) with its name, value and its own
 * copy of the attributes, tied to a tree-control node through a string Key. Parent and children
 * are not stored here; each time they are read, the node is looked up in Doc.XmlTree.UltraTree by
 * Key and the related nodes' Tag is cast to EmeNode. These members therefore need Doc.XmlTree set
 * and a tree node registered under this key. Keys come from a static counter shared by every node:
 * "0", "1", "2" and so on within one run.
 */
using System;
using System.Xml.Schema;
using Infragistics.Win.UltraWinTree;

namespace eMetaEdit
{
	public class EmeNode
	{
		public EmeDoc Doc{get{return _Doc;}}
		public string Key{get{return _sKey;}}
		public string Name{get{return _sName;}}
		public string Value{get{return _sValue;}}
		public EmeAttributeCollection Atrs{get{return _Atrs;}}
		/// <summary>
		/// False both when the key is not in the tree and when the tree node has no children.
		/// </summary>
		public bool HasChildren{get{
				string sKey = Key;
				UltraTreeNode unode = Doc.XmlTree.UltraTree.GetNodeByKey(sKey);
				if(unode == null)return false;
				if(unode.Nodes.Count < 1)return false;
				return true;}}
		public EmeNode Parent{get{
								  string sKey = Key;
								  UltraTreeNode unode = Doc.XmlTree.UltraTree.GetNodeByKey(sKey);
								  if(unode == null)return null;
								  if(unode.Parent == null)return null;
								  return unode.Parent.Tag as EmeNode;
							  }}

		/// <summary>
		/// Hashes by Key; Equals is not overridden, so equality stays by reference.
		/// </summary>
		public override int GetHashCode()
		{
			return Key.GetHashCode();
		}
		private EmeDoc _Doc = null;
		private string _sKey = "";
		private string _sName = "";
		private string _sValue = "";
		private EmeAttributeCollection _Atrs = null;

		public EmeNode(EmeDoc doc, string sName, string sValue)
		{
			_Doc = doc;
			_sKey = NextKey();
			_sName = sName;
			_sValue = sValue;
		}
		/// <summary>
		/// Shared by all EmeNode instances and never reset, so keys stay unique for the process
		/// lifetime.
		/// </summary>
		private static int _iNextKey = 0;
		private static string NextKey()
		{
			int iKey = _iNextKey;
			_iNextKey++;
			return iKey.ToString();
		}

		/// <summary>
		/// Returns null when the key is not in the tree and an empty array when there are no
		/// children; an entry is null when a child's Tag is not an EmeNode.
		/// </summary>
		public EmeNode[] GetChilds()
		{
		string sKey = Key;
			UltraTreeNode unode = Doc.XmlTree.UltraTree.GetNodeByKey(sKey);
		if(unode == null)return null;
		int n = unode.Nodes.Count;
		EmeNode[] ens = new EmeNode[n];
		for(int i = 0; i < n; i++){
				ens[i] = unode.Nodes[i].Tag as EmeNode;
		}
			return ens;
		}

		/// <summary>
		/// Also updates the tree label, e.g. "item" becomes "&lt;E&gt;item"; if the node is not in
		/// the tree, only the stored name changes.
		/// </summary>
		public void ChangeName(string sName)
		{
			_sName = sName;
			UltraTreeNode unode = Doc.XmlTree.UltraTree.GetNodeByKey(Key);
			if(unode == null)return;
			unode.Text = "<E>" + _sName;
		}

		/// <summary>
		/// Only the stored value changes, and the tree label is left as it is.
		/// </summary>
		public void ChangeValue(string sValue)
		{
			_sValue = sValue;
		}

		/// <summary>
		/// Null clears the attributes. Otherwise the collection is rebuilt from clones, so later
		/// additions to col do not reach this node.
		/// </summary>
		public void ChangeAttribute(EmeAttributeCollection col)
		{
			if(col == null){
				_Atrs = null;
				return;
			}
			EmeAttributeCollection acol = new EmeAttributeCollection();
			foreach(EmeAttribute atr in col){
				acol.Add(atr.Clone());
			}
			_Atrs = acol;
		}
	}

	/// <summary>
	/// Elements start with an empty value.
	/// </summary>
	public class EmeElement : EmeNode
	{
		public EmeElement(EmeDoc doc, string sName)
				: base(doc, sName, "")
		{}
	}

	/// <summary>
	/// Text nodes always carry the name "Text" and store their content as the value.
	/// </summary>
	public class EmeText : EmeNode
	{
		public EmeText(EmeDoc doc, string sValue)
			: base(doc, "Text", sValue)
		{}
	}
}
