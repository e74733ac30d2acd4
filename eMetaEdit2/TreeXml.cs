/*
 * Keeps an UltraTree in step with an XML document and its schema. Each tree node carries a tag
 * that pairs an XmlElement with its XmlSchemaElement. Each node's key is a zero-padded counter
 * value, and a table maps each element to that key so the element can be found again in the tree.
 * Init builds the tree from the document root down, then CheckMinOcc adds sub-elements wherever
 * fewer exist than the schema's MinOccurs. The AddNode overloads place a new element among its
 * siblings by walking the parent's schema sequence or choice, and selection goes through CurNode,
 * which the other Cur members read.
 */
using System;
using Infragistics.Win.UltraWinTree;
using System.Xml.Schema;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;

namespace eMetaEdit2
{
    public class TreeXml
    {
        public TreeXml (MainForm f)
        {
            this.f = f;
        }

        /// <summary>
        /// Form that supplies the document and the tree; every Doc and Tree access goes through it.
        /// </summary>
        MainForm f = null;
        public MainDoc Doc
        {
            get
            {
                return f.Doc;
            }
        }
        public UltraTree Tree
        {
            get
            {
                return f.tree;
            }
        }
        /// <summary>
        /// Each read wraps the selected node in a new info object, so two reads never return the
        /// same instance.
        /// </summary>
        public TreeXmlNodeInfo CurInfo
        {
            get
            {
                if ( CurNode == null )
                {
                    return null;
                }

                return new TreeXmlNodeInfo(CurNode);
            }
            set
            {
                CurNode = value.Node;
            }
        }
        public XmlElement CurTreeXmlElement
        {
            get {
                // Requires a selected node, since CurInfo is null without one.
                return CurInfo.Element;
            }
            set {

                UltraTreeNode n = GetNode(value);
                // An element without a tree node leaves the selection as it is.
                if ( n != null )
                {
                    CurNode = n;
                }
            }
        }
        public XmlSchemaElement CurTreeXmlSchemaElement
        {
            get {
                // Requires a selected node, since CurInfo is null without one.
                return CurInfo.SchemaElement;
            }
        }
        public UltraTreeNode CurNode
        {
            // Reads the first selected node, or null when nothing is selected.
            get {
                
                if ( Tree.SelectedNodes.Count > 0 )
                {
                    return Tree.SelectedNodes[0];
                }

                return null;
            }
            set
            {
                // Tree events are off while the selection is changed, and the finally block turns
                // them back on even if a step throws.
                Tree.EventManager.AllEventsEnabled = false;
                try
                {
                    // Clearing first leaves value as the only selected node.
                    Tree.SelectedNodes.Clear();
                    value.Selected = true;
                    try {
                        // Hidden nodes, such as those for "exterior" elements, are selected but
                        // neither scrolled to nor made active. Failures in these two calls are
                        // swallowed so the selection made above still stands.
                        if ( value.Visible )
                        {
                            value.BringIntoView();
                            Tree.ActiveNode = value;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    Tree.EventManager.AllEventsEnabled = true;
                }
            }
        }
        /// <summary>
        /// Collects the element of each direct child of the current node in tree order; requires a
        /// selection.
        /// </summary>
        public XmlElement[] CurXmlSubElemets {
            get {
                int n = CurNode.Nodes.Count;
                XmlElement[] els = new XmlElement[n];
                for ( int i = 0; i < n; i++ )
                {
                    TreeXmlNodeTag tag = CurNode.Nodes[i].Tag as TreeXmlNodeTag;
                    els[i] = tag.Element;
                }
				
                return els;
            }
        }
        /// <summary>
        /// Walks from the current node up to the root, putting each element name in front of the
        /// path. For example, element b under a under root r gives "/r/a/b". Returns null when
        /// nothing is selected.
        /// </summary>
        public string SchemaPath {
            get {
                UltraTreeNode n = CurNode;
                if ( n == null )
                {
                    return null;
                }
				
                System.Text.StringBuilder sb = new System.Text.StringBuilder("");
                do
                {
                    TreeXmlNodeInfo info = new TreeXmlNodeInfo(n);
                    sb.Insert(0 , "/" + info.Element.Name);
                    n = n.Parent;
                }
                while ( n != null );

                return sb.ToString();
            }
        }
        /// <summary>
        /// Only ever counts up; RemoveKey and RemoveKeyAll do not reset it, so keys stay unique for
        /// the form's lifetime.
        /// </summary>
        int _iNodeKey = 0;
        /// <summary>
        /// Maps each XmlElement to the key of its tree node.
        /// </summary>
        Hashtable _hsElement = new Hashtable();
        public string NextNodeKey(XmlElement el)
        {
            // "D10" pads to ten digits, so 7 becomes "0000000007".
            string key = _iNodeKey.ToString("D10");
            _iNodeKey++;
            // Overwrites any earlier key for the same element, so the table points at the
            // element's latest node.
            _hsElement[el] = key;

            return key;
        }
        /// <summary>
        /// Drops the table entries for a whole subtree, children first and last to first. Only the
        /// table entries go; the nodes stay in the tree.
        /// </summary>
        internal void RemoveKey (UltraTreeNode n)
        {
            if (n.Nodes != null && n.Nodes.Count > 0)
            {
                int nNode = n.Nodes.Count;
                for ( int i = nNode-1; i >= 0; i-- )
                {
                    RemoveKey(n.Nodes[i]);
                }
            }

            TreeXmlNodeInfo info = new TreeXmlNodeInfo(n);
            
            if ( _hsElement.ContainsKey(info.Element) )
            {
                _hsElement.Remove(info.Element);
            }
        }
        internal void RemoveKeyAll()
        {
            // Empties the table but leaves the counter, so later keys do not repeat earlier ones.
            _hsElement.Clear();
        }
        public string GetKey(XmlElement el)
        {
            // The Hashtable indexer gives null for an element with no key.
            return _hsElement[el] as string;
        }
        public UltraTreeNode GetNode(XmlElement el)
        {
            string key = GetKey(el);
            if ( key == null )
            {
                return null;
            }
            return Tree.GetNodeByKey(key);
        }
        public TreeXmlNodeInfo GetInfo(XmlElement el)
        {
            UltraTreeNode n = GetNode(el);
            if ( n == null )
            {
                return null;
            }
            return new TreeXmlNodeInfo(n);
        }
        /// <summary>
        /// Rebuilds the whole tree from the document root. The root node gets its text from
        /// GetJNameFromPath and its tag from the root schema element named by
        /// MainDoc.RootElementName. Children are then built recursively, minimum occurrences are
        /// filled in, and the root's icon is set last. Child icons are set as the AddNode overloads
        /// create those nodes.
        /// </summary>
        public void Init()
        {
            Tree.Nodes.Clear();
            XmlElement rootElement = Doc.Xml.DocumentElement;
            XmlSchemaElement rootXSE = Doc.Xsd.Elements[MainDoc.RootElementName] as XmlSchemaElement;
            UltraTreeNode n = Tree.Nodes.Add(NextNodeKey(rootElement), Doc.GetJNameFromPath(MainDoc.RootElementName.Name));
            n.Tag = new TreeXmlNodeTag(rootElement, rootXSE);
            Init(n);
            CheckMinOcc(n);
            SetIcon(n);

            n.Expanded = true;
            n.Selected = true;
        }
        /// <summary>
        /// Replaces nParent's children with nodes for the child elements of its tag's element,
        /// recursing into each. Text and other non-element nodes are skipped. When AddNode finds no
        /// schema item with a matching name, it returns null, and that element and its subtree get
        /// no nodes.
        /// </summary>
        internal void Init(UltraTreeNode nParent)
        {
            nParent.Nodes.Clear();
            TreeXmlNodeTag tag = nParent.Tag as TreeXmlNodeTag;
            XmlElement el;
            UltraTreeNode n;
            foreach ( XmlNode node in tag.Element.ChildNodes )
            {
                el = node as XmlElement;
                if ( el != null )
                {
                    n = AddNode(nParent, el);
                    if (n != null)
                    {
                        Init(n);
                    }
                }
            }
        }
        /// <summary>
        /// For each element in this node's schema sequence, counts the existing sub-items and asks
        /// the info to add one per missing occurrence. For example, MinOccurs 2 with one present
        /// adds one. The recursion runs after the additions, so new children are checked too.
        /// </summary>
        internal void CheckMinOcc(UltraTreeNode n)
        {
            TreeXmlNodeInfo info = new TreeXmlNodeInfo(n);
            if ( info.XSchemaElement != null && info.XSchemaElement.SchemaSequence != null )
            {
                foreach ( XmlSchemaObject obj in info.XSchemaElement.SchemaItems )
                {
                    XmlSchemaElement xse = obj as XmlSchemaElement;
                    if ( xse != null )
                    {
                        TreeXmlNodeInfo[] subInfo = info.GetSubInfo(xse);
                        if ( xse.MinOccurs > subInfo.Length )
                        {
                            for ( int i = subInfo.Length; i < xse.MinOccurs; i++)
                            {
                                info.AddSubElement(xse);
                            }
                        }
                    }
                }
            }

            int nNode = n.Nodes.Count;
            for ( int i = nNode-1; i >= 0; i-- )
            {
                CheckMinOcc(n.Nodes[i]);
            }
        }
        /// <summary>
        /// Null when the tag is missing or not a TreeXmlNodeTag.
        /// </summary>
        public static TreeXmlNodeTag GetTreeXmlNodeTagFromNode(UltraTreeNode node)
        {
            return node.Tag as TreeXmlNodeTag;
        }
        /// <summary>
        /// nPosCurSchemaChild indexes the parent's schema sequence. When that item is a choice,
        /// nChoice_ picks its branch; the other overloads pass -1 when the item is a plain element.
        /// </summary>
        public UltraTreeNode AddNode(UltraTreeNode parentNode , XmlElement el , int nPosCurSchemaChild, int nChoice_)
        {
            TreeXmlNodeInfo info = new TreeXmlNodeInfo(parentNode);
            XmlElement elParent = info.Element;
            XmlSchemaElement schemaParent = info.SchemaElement;
            XmlSchemaComplexType ct = info.SchemaElement.ElementType as XmlSchemaComplexType;
            XmlSchemaSequence ss = ct.ContentTypeParticle as XmlSchemaSequence;
            XmlSchemaObjectCollection xsoc = ss.Items;
            // Keeps the sequence index, because nPosCurSchemaChild is replaced below by the branch
            // index.
            int nPosSeq = nPosCurSchemaChild;
            // When the target slot is a choice, the lookup switches to the choice's own items and
            // nChoice_ picks the branch.
            if ( xsoc[nPosCurSchemaChild] is XmlSchemaChoice )
            {
                XmlSchemaChoice ch = (XmlSchemaChoice)xsoc[nPosCurSchemaChild];
                xsoc = ch.Items;
                nPosCurSchemaChild = nChoice_;
            }
            XmlSchemaElement xse = xsoc[nPosCurSchemaChild] as XmlSchemaElement;
            XXmlSchemaElement XSchemaElement = new XXmlSchemaElement(xse);

            StringCollection scTags = new StringCollection();
            // The loop runs over the sequence up to and including the target, so siblings with the
            // same name as the new element are skipped and the new node lands after them. A choice
            // gives the names of all its items, the target's own choice those up to the branch.
            for ( int i = 0; i <= nPosSeq; i++ )
            {
                XmlSchemaChoice ch1 = ss.Items[i] as XmlSchemaChoice;
                int n1 = ( ch1 == null ) ? 1 : ( ( i == nPosSeq ) ? nChoice_ + 1 : ch1.Items.Count );
                for ( int i1 = 0; i1 < n1; i1++ )
                {
                    XmlSchemaElement xse1 = ( ( ch1 == null ) ? ss.Items[i] : ch1.Items[i1] ) as XmlSchemaElement;
                    XXmlSchemaElement newSchemaElement = new XXmlSchemaElement(xse1);

                    scTags.Add(newSchemaElement.Name);
                }
            }

            // Inserts before the first child whose name is not in scTags. For example, take a
            // sequence [a, choice(b,c), d] and insert c with position 1 and branch 1: the tags are
            // a, b and c. With children a, a, b, d, the first outsider is d at index 3, so c goes
            // in at 3.
            int pos = -1;
            for (int i = 0; i < parentNode.Nodes.Count; i++ )
            {
                TreeXmlNodeTag tag = GetTreeXmlNodeTagFromNode(parentNode.Nodes[i]);
                string name = tag.Element.Name;
                if ( scTags.IndexOf(name) == -1 )
                {
                    pos = i;
                    break;
                }

                if ( pos != -1 )
                    break;
            }

            // Every child matched a tag, so the new node is appended.
            if ( pos == -1 )
                pos = parentNode.Nodes.Count;

            return AddNode(info , pos , el , xse);
        }
        /// <summary>
        /// Inserts a keyed node at insertPos, with its display text from parentInfo.GetJName.
        /// Elements whose name contains "exterior" are hidden. The parent is expanded, and the icon
        /// is set last.
        /// </summary>
        internal UltraTreeNode AddNode(TreeXmlNodeInfo parentInfo , int insertPos , XmlElement el , XmlSchemaElement sel)
        {
            UltraTreeNode n = parentInfo.Node.Nodes.Insert(insertPos, NextNodeKey(el), parentInfo.GetJName(el.Name));

            n.Tag = new TreeXmlNodeTag(el , sel);
            if ( el.Name.IndexOf ( "exterior" ) != -1 )
            {
                n.Visible = false;
            }
            n.Parent.Expanded = true;

            SetIcon(n);

            return n;
        }
        /// <summary>
        /// Uses the static MainDoc.Doc rather than a form field. An image is added only for a
        /// non-negative index, and the form is told about the element on every call, including
        /// during Init.
        /// </summary>
        internal static void SetIcon (UltraTreeNode n)
        {
            TreeXmlNodeInfo info = new TreeXmlNodeInfo(n);
            int i = MainDoc.Doc.GetImageIndexFromPath(info.GetElementPath());
            
            if ( i >= 0 )
            {
                n.LeftImages.Add(i);
            }
            MainDoc.Doc.f.UpdatedElement(info.Element);
        }
        public void CheckNodeStatus(TreeXmlNodeInfo info)
        {
            
            
        }
        /// <summary>
        /// Finds sel among the direct sequence items by reference, so elements inside a choice are
        /// not found. Returns null when sel is absent.
        /// </summary>
        public UltraTreeNode AddNode(UltraTreeNode parentNode , XmlElement el , XmlSchemaElement sel)
        {
            UltraTreeNode ret = null;
            TreeXmlNodeTag tag = GetTreeXmlNodeTagFromNode(parentNode);
            XmlSchemaElement schemaParent = tag.SchemaElement;
            XmlSchemaComplexType ct = tag.SchemaElement.ElementType as XmlSchemaComplexType;
            XmlSchemaSequence ss = ct.ContentTypeParticle as XmlSchemaSequence;
            int n = ss.Items.Count;
            for ( int i = 0; i < n; i++ )
            {
                XmlSchemaElement xse = ss.Items[i] as XmlSchemaElement;
                if ( xse == sel )
                {
                    ret = AddNode(parentNode, el , i , -1 );
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Matches el.Name against the schema names of the parent's content, whether that content
        /// is a sequence or a choice. Returns null when nothing matches.
        /// </summary>
        public UltraTreeNode AddNode(UltraTreeNode parentNode , XmlElement el)
        {
            UltraTreeNode ret = null;
            TreeXmlNodeInfo info = new TreeXmlNodeInfo(parentNode);
            XmlSchemaElement schemaParent = info.SchemaElement;
            XmlSchemaComplexType ct = info.SchemaElement.ElementType as XmlSchemaComplexType;
            XmlSchemaSequence ss = ct.ContentTypeParticle as XmlSchemaSequence;
            XmlSchemaChoice ch = ct.ContentTypeParticle as XmlSchemaChoice;

            if ( ss != null )
            {
                XmlSchemaObjectCollection xsoc = ss.Items;
                int n = xsoc.Count;
                for ( int i = 0; i < n; i++ )
                {
                    // For a choice, each branch is tried by name; a miss moves on to the next
                    // sequence item and a hit ends the outer search.
                    if ( xsoc[i] is XmlSchemaChoice )
                    {
                        ret = null;
                        XmlSchemaChoice ch1 = (XmlSchemaChoice)xsoc[i];
                        XmlSchemaObjectCollection xsoc1 = ch1.Items;
                        int n1 = xsoc1.Count;
                        for ( int i1 = 0; i1 < n1; i1++ )
                        {
                            XmlSchemaElement xse1 = xsoc1[i1] as XmlSchemaElement;
                            XXmlSchemaElement XSchemaElement1 = new XXmlSchemaElement(xse1);
                            if ( XSchemaElement1.Name == el.Name )
                            {
                                ret = AddNode(parentNode, el , i , i1 );
                                break;
                            }
                        }

                        if ( ret == null )
                        {
                            continue;
                        }
                        
                        break;

                    }

                    XmlSchemaElement xse = xsoc[i] as XmlSchemaElement;
                    XXmlSchemaElement XSchemaElement = new XXmlSchemaElement(xse);
                    if ( XSchemaElement.Name == el.Name )
                    {
                        ret = AddNode(parentNode, el , i , -1 );
                        break;
                    }

                }
            }
            else if ( ch != null )
            {
                int n = ch.Items.Count;
                for ( int i = 0; i < n; i++ )
                {
                    XmlSchemaElement xse = ch.Items[i] as XmlSchemaElement;
                    XXmlSchemaElement XSchemaElement = new XXmlSchemaElement(xse);
                    if ( XSchemaElement.Name == el.Name )
                    {
                        ret = parentNode.Nodes.Add(NextNodeKey(el), info.GetJName(el.Name));
                        ret.Tag = new TreeXmlNodeTag(el , xse);
                        ret.Expanded = true;
                        SetIcon(ret);
                        break;
                    }
                }
            }
        
            return ret;
        }
        /// <summary>
        /// Searches only the direct children of the current node, comparing elements by reference.
        /// Returns null with no selection or no match.
        /// </summary>
        public UltraTreeNode FindInCurChildNodes(XmlElement el)
        {
            UltraTreeNode curNode = CurNode;
            if ( curNode == null )
            {
                return null;
            }

            foreach ( UltraTreeNode childNode in curNode.Nodes )
            {
                if ( childNode != null )
                {
                    TreeXmlNodeTag tag = childNode.Tag as TreeXmlNodeTag;
                    if ( tag.Element == el )
                    {
                        return childNode;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Passes a found node to the form's ChangeNodeFromOther and returns it, or returns null
        /// without calling the form.
        /// </summary>
        public UltraTreeNode SelectCurNodeInCur (XmlElement el)
        {
            UltraTreeNode n = FindInCurChildNodes(el);
            if ( n != null )
            {
                f.ChangeNodeFromOther(n);
            }
            return n;
        }
        /// <summary>
        /// Wraps each direct child of the current node in a new info object; requires a selection.
        /// </summary>
        public TreeXmlNodeInfo[] GetCurSubInfo()
        {
            int n = CurNode.Nodes.Count;
            TreeXmlNodeInfo[] sub = new TreeXmlNodeInfo[n];
            for ( int i = 0; i < n; i++ )
            {
                sub[i] = new TreeXmlNodeInfo(CurNode.Nodes[i]);
            }

            return sub;
        }
        /// <summary>
        /// Same search as FindInCurChildNodes, but it requires a selection instead of returning
        /// null without one.
        /// </summary>
        public UltraTreeNode GetCurSubNode(XmlElement el)
        {
            int n = CurNode.Nodes.Count;
            for ( int i = 0; i < n; i++ )
            {
                TreeXmlNodeTag tag = GetTreeXmlNodeTagFromNode(CurNode. Nodes[i]);
                if ( tag.Element == el )
                {
                    return CurNode.Nodes[i];
                }
            }

            return null;
        }

        /// <summary>
        /// The first name must equal the document root's name, and the rest form a path below the
        /// root. For example, ("r","a","b") with root r calls the root info's AddSubElement with
        /// ("a","b"). Returns null for no names, an empty tree or a root mismatch.
        /// </summary>
        public TreeXmlNodeInfo AddSubElement(params string[] saSubElementName)
        {
            int n = saSubElementName.Length;
            if ( n < 1 || Tree.Nodes.Count < 1)
                return null;
            if ( Doc.Xml.DocumentElement.Name != saSubElementName[0] )
                return null;

            string[] saSubPath = new string[n-1];
            Array.Copy(saSubElementName, 1 , saSubPath, 0 , n-1);
            TreeXmlNodeInfo rootNodeInfo = new TreeXmlNodeInfo(Tree.Nodes[0]);
            return rootNodeInfo.AddSubElement(saSubPath);
        }
    }
}
