/*
 * Pairs each tree node with its XML element and schema element and keeps the tree and the XML in
 * step. TreeXmlNodeTag rides in the node's Tag, and TreeXmlNodeInfo is a light wrapper around a
 * node that is built on demand. To add a child, the code adds it to the tree first, where
 * TreeXml.AddNode picks the position, and then places the XML element at the matching place; to
 * remove one, it removes the XML first and the tree node last. Lookups by name walk either the
 * tree (GetSubInfo) or the XML (GetSubElement). Path strings made of element names serve as keys
 * into the dictionary in MainDoc for Japanese names, read-only flags, descriptions, categories and
 * sort order.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using Infragistics.Win.UltraWinTree;

namespace eMetaEdit2
{
    /// <summary>
    /// ツリーノード(UltraTreeNode.Tag)に保持する、XML要素とそのスキーマ要素の組。
    /// </summary>
    public class TreeXmlNodeTag
    {
        private XmlElement _el;
        private XmlSchemaElement _sel;

        public TreeXmlNodeTag(XmlElement el, XmlSchemaElement sel)
        {
            _el = el;
            _sel = sel;
        }
        public XmlElement Element
        {
            get { return _el; }
        }
        public XmlSchemaElement SchemaElement
        {
            get { return _sel; }
        }
    }

    /// <summary>
    /// ツリーの1ノードを、そのXML要素とスキーマ要素を通して扱うクラス。
    /// 子要素の追加・削除は、XMLとツリーの両方に反映する。
    /// </summary>
    public class TreeXmlNodeInfo
    {
        /// <summary>
        /// 真のとき、AddSubElementは追加した要素の必須(MinOccurs以上)の子孫も作成する。
        /// </summary>
        public static bool bAddSubElementWithMinOccElement = true;

        /// <summary>
        /// May be null; the properties below then yield null instead of throwing.
        /// </summary>
        private UltraTreeNode _node = null;

        public TreeXmlNodeInfo(UltraTreeNode n)
        {
            _node = n;
        }

        #region プロパティ
        public UltraTreeNode Node
        {
            get { return _node; }
        }
        private TreeXmlNodeTag Tag
        {
            // Also null when the node's Tag holds something other than a TreeXmlNodeTag, so
            // Element and SchemaElement are null for such nodes.
            get { return _node == null ? null : _node.Tag as TreeXmlNodeTag; }
        }
        public XmlElement Element
        {
            get { return Tag == null ? null : Tag.Element; }
        }
        public XmlSchemaElement SchemaElement
        {
            get { return Tag == null ? null : Tag.SchemaElement; }
        }
        public XXmlSchemaElement XSchemaElement
        {
            // Builds a new wrapper on each read.
            get { return SchemaElement == null ? null : new XXmlSchemaElement(SchemaElement); }
        }
        /// <summary>
        /// 親ノードの情報。ルートならnull。
        /// </summary>
        public TreeXmlNodeInfo Parent
        {
            get
            {
                if (_node == null || _node.Parent == null)
                    return null;
                // Builds a new wrapper on each call, so two wrappers of the same node are not
                // reference-equal; compare their Node instead.
                return new TreeXmlNodeInfo(_node.Parent);
            }
        }
        private static TreeXml TreeXml
        {
            // Static, so every instance goes through the one MainDoc.Doc.
            get { return MainDoc.Doc.f.TreeXml; }
        }
        #endregion

        #region 子要素の追加
        /// <summary>
        /// スキーマ要素selの子要素を、スキーマの順序の位置に追加し、その情報を返す。
        /// スキーマにない名前のときはnull。
        /// </summary>
        public TreeXmlNodeInfo AddSubElement(XmlSchemaElement sel)
        {
            XXmlSchemaElement xse = new XXmlSchemaElement(sel);
            string sName = xse.Name;
            XmlDocument xml = Element.OwnerDocument;
            // A prefixed name is created in the schema element's namespace URI; an unprefixed one
            // is created with no namespace.
            XmlElement el = (sName.IndexOf(':') == -1) ? xml.CreateElement(sName) : xml.CreateElement(sName, xse.namespaceURI);

            // ツリーの挿入位置を決めてから、同じ位置にXMLの要素を挿入する
            UltraTreeNode n = TreeXml.AddNode(_node, el);
            // With no tree node, nothing is added to the XML, and the element created above is
            // left unattached.
            if (n == null)
                return null;
            int i = 0;
            // Finds n's index among this node's children; the loop takes for granted that n is one
            // of them.
            while (_node.Nodes[i] != n)
                i++;
            // Example: with n at index 1 of three children, el goes before the element of child 2;
            // with n at index 2 it is appended. This makes the XML sibling order match the tree
            // order that AddNode chose.
            if (i + 1 < _node.Nodes.Count)
                Element.InsertBefore(el, new TreeXmlNodeInfo(_node.Nodes[i + 1]).Element);
            else
                Element.AppendChild(el);

            // CheckMinOcc runs on the new node only after that node sits in both the tree and the
            // XML.
            if (bAddSubElementWithMinOccElement)
                TreeXml.CheckMinOcc(n);

            return new TreeXmlNodeInfo(n);
        }
        /// <summary>
        /// 子要素を追加して、その値を設定する。
        /// </summary>
        public TreeXmlNodeInfo AddSubElement(XmlSchemaElement sel, string sText)
        {
            TreeXmlNodeInfo info = AddSubElement(sel);
            // A null text leaves the new element's content as AddSubElement made it.
            if (info != null && sText != null)
                info.Element.InnerText = sText;
            return info;
        }
        /// <summary>
        /// シーケンスのiIndex番目のスキーマ要素を子要素として追加する。
        /// </summary>
        public TreeXmlNodeInfo AddSubElement(int iIndex)
        {
            // Items that are not elements, such as a nested choice or sequence, give null; iIndex
            // must lie within Items.
            XmlSchemaElement sel = XSchemaElement.SchemaSequence.Items[iIndex] as XmlSchemaElement;
            if (sel == null)
                return null;
            return AddSubElement(sel);
        }
        /// <summary>
        /// 要素名のパスで追加する。途中の要素は最初のものを使い、無ければ作成する。最後の要素は常に追加する。
        /// </summary>
        public TreeXmlNodeInfo AddSubElement(params string[] saPath)
        {
            TreeXmlNodeInfo info = this;
            // Walks one level per name; a null info (a name the schema lacks) stops the loop and
            // is returned, and an empty path returns this.
            for (int i = 0; i < saPath.Length && info != null; i++)
            {
                TreeXmlNodeInfo[] sub = info.GetSubInfo(saPath[i]);
                // Intermediate names reuse the first existing child, while the last name ignores
                // the lookup and always adds. Example: for {"a","b"} with one a present, a new b
                // is added under that a even if it already has b children.
                if (i < saPath.Length - 1 && sub.Length > 0)
                {
                    info = sub[0];
                    continue;
                }
                // A missing element is created from the schema of the current level, so a name
                // that schema lacks ends the walk with null.
                XmlSchemaElement sel = info.XSchemaElement.GetSubSchemaElement(saPath[i]);
                info = (sel == null) ? null : info.AddSubElement(sel);
            }
            return info;
        }
        #endregion

        #region 子要素の取得
        /// <summary>
        /// 子ノードすべての情報。
        /// </summary>
        public TreeXmlNodeInfo[] GetSubInfo()
        {
            // Follows tree order, which AddSubElement keeps in step with XML order.
            TreeXmlNodeInfo[] sub = new TreeXmlNodeInfo[_node.Nodes.Count];
            for (int i = 0; i < sub.Length; i++)
                sub[i] = new TreeXmlNodeInfo(_node.Nodes[i]);
            return sub;
        }
        /// <summary>
        /// スキーマ要素selに当たる子ノードの情報。
        /// </summary>
        public TreeXmlNodeInfo[] GetSubInfo(XmlSchemaElement sel)
        {
            // Matches children by the schema element's name through the path overload.
            return GetSubInfo(new XXmlSchemaElement(sel).Name);
        }
        /// <summary>
        /// 要素名のパスに一致する子孫ノードの情報。見つからなければ空の配列。
        /// </summary>
        public TreeXmlNodeInfo[] GetSubInfo(params string[] saPath)
        {
            ArrayList al = new ArrayList();
            // Level-by-level search: al starts with this node, and each name replaces al with all
            // matching children of every node in it. Example: {"a","b"} gives every b under every
            // a, and an empty path gives just this.
            al.Add(this);
            foreach (string sName in saPath)
            {
                ArrayList alNext = new ArrayList();
                foreach (TreeXmlNodeInfo info in al)
                {
                    foreach (TreeXmlNodeInfo sub in info.GetSubInfo())
                    {
                        // Compares the qualified name, prefix included, as it appears in the XML.
                        if (sub.Element.Name == sName)
                            alNext.Add(sub);
                    }
                }
                al = alNext;
            }
            return (TreeXmlNodeInfo[])al.ToArray(typeof(TreeXmlNodeInfo));
        }
        /// <summary>
        /// 名前が一致する子要素(XML)。
        /// </summary>
        public XmlElement[] GetSubElement(string sName)
        {
            return GetSubElement(Element, sName);
        }
        /// <summary>
        /// パスの最初に一致する要素の値。無ければnull。
        /// </summary>
        public string GetSubElementInnerText(params string[] saPath)
        {
            // Unlike GetSubInfo, this walks the XML itself and takes the first match at each step;
            // an empty path gives this element's own text.
            XmlElement el = Element;
            foreach (string sName in saPath)
            {
                XmlElement[] els = GetSubElement(el, sName);
                if (els.Length < 1)
                    return null;
                el = els[0];
            }
            return el.InnerText;
        }
        private static XmlElement[] GetSubElement(XmlElement el, string sName)
        {
            ArrayList al = new ArrayList();
            foreach (XmlNode n in el.ChildNodes)
            {
                // Only element children count; text, comments and other nodes are skipped.
                if (n is XmlElement && n.Name == sName)
                    al.Add(n);
            }
            return (XmlElement[])al.ToArray(typeof(XmlElement));
        }
        #endregion

        #region 値の設定
        public TreeXmlNodeInfo SetSubElementInnerText(string sName, string sText)
        {
            return SetSubElementInnerText(new string[] { sName }, sText);
        }
        /// <summary>
        /// パスの要素(無ければ作成)に値を設定し、その情報を返す。sTextがnullなら要素を用意するだけ。
        /// </summary>
        public TreeXmlNodeInfo SetSubElementInnerText(string[] saPath, string sText)
        {
            TreeXmlNodeInfo info = this;
            foreach (string sName in saPath)
            {
                TreeXmlNodeInfo[] sub = info.GetSubInfo(sName);
                // Reuses the first existing child, or else adds one through the one-name path
                // overload of AddSubElement, which returns null for a name the schema lacks.
                info = (sub.Length > 0) ? sub[0] : info.AddSubElement(sName);
                if (info == null)
                    return null;
            }
            // Writes only when the value really changes, so an equal value leaves the XML
            // untouched.
            if (sText != null && info.Element.InnerText != sText)
                info.Element.InnerText = sText;
            return info;
        }
        /// <summary>
        /// bAddが真なら、既存の要素があっても新しく追加して値を設定する。
        /// </summary>
        public TreeXmlNodeInfo SetSubElementInnerText(string sName, string sText, bool bAdd)
        {
            // With bAdd false, the first existing element is reused, or created when there is
            // none.
            if (!bAdd)
                return SetSubElementInnerText(sName, sText);
            // The path overload with a single name always adds a new element, even when siblings
            // of that name already exist.
            TreeXmlNodeInfo info = AddSubElement(sName);
            if (info != null && sText != null)
                info.Element.InnerText = sText;
            return info;
        }
        #endregion

        #region 子要素の削除
        /// <summary>
        /// 子要素をXMLとツリーから削除する。
        /// </summary>
        public void Remove(TreeXmlNodeInfo sub)
        {
            // XMLを先に削除する(削除イベントのUndo記録はまだツリーにあるノードを引く)
            Element.RemoveChild(sub.Element);
            // RemoveKey runs while sub.Node is still attached; the tree node is detached last.
            TreeXml.RemoveKey(sub.Node);
            sub.Node.Remove();
        }
        public void Remove(TreeXmlNodeInfo[] subs)
        {
            // Each sub is removed through its own parent, so the array may mix children of
            // different nodes.
            foreach (TreeXmlNodeInfo sub in subs)
                sub.Parent.Remove(sub);
        }
        public void Remove(string sName)
        {
            Remove(GetSubInfo(sName));
        }
        public void RemoveAll()
        {
            // GetSubInfo copies the children into an array first, so removing them does not
            // disturb the loop.
            Remove(GetSubInfo());
        }
        #endregion

        #region 辞書(dd.csv)
        /// <summary>
        /// ルートからの要素名のパス。例 "/jmp20:Metadata/dataIdInfo/idCitation"
        /// </summary>
        public string GetElementPath()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Climbs parents while they are elements, stopping at the document node, or at null
            // for a detached element; names keep their prefixes.
            for (XmlNode n = Element; n is XmlElement; n = n.ParentNode)
                sb.Insert(0, "/" + n.Name);
            return sb.ToString();
        }
        private string GetSubPath(string sSubPath)
        {
            return GetElementPath() + "/" + sSubPath;
        }
        /// <summary>
        /// 日本語名。辞書に無ければ要素名。
        /// </summary>
        public string GetJName()
        {
            string s = MainDoc.Doc.GetJNameFromPath(GetElementPath());
            // Falls back to the element name when the dictionary entry is missing or empty.
            return (s == null || s.Length < 1) ? Element.Name : s;
        }
        public string GetJName(string sSubPath)
        {
            string s = MainDoc.Doc.GetJNameFromPath(GetSubPath(sSubPath));
            // The fallback is the last segment of sSubPath: "a/b" gives "b", and a path without
            // '/' is used whole, since LastIndexOf then gives -1.
            return (s == null || s.Length < 1) ? sSubPath.Substring(sSubPath.LastIndexOf('/') + 1) : s;
        }
        public bool GetReadOnly()
        {
            return MainDoc.Doc.IsReadOnlyFromPath(GetElementPath());
        }
        public bool GetReadOnly(string sSubPath)
        {
            return MainDoc.Doc.IsReadOnlyFromPath(GetSubPath(sSubPath));
        }
        public string GetDescription(string sSubPath)
        {
            return MainDoc.Doc.GetDescriptionFromPath(GetSubPath(sSubPath));
        }
        /// <summary>
        /// グリッドの分類。日本語パスの親の部分(先頭の"JMP2.0/"を除く)。例 "識別情報/概要の図示"
        /// </summary>
        public string GetCategory(string sSubPath)
        {
            string s = MainDoc.Doc.GetJPathFromPath(GetSubPath(sSubPath));
            // Null when no Japanese path is found or it has no '/'. Example: "JMP2.0/A/B/C" loses
            // its last segment to become "JMP2.0/A/B", then loses the prefix, giving "A/B".
            if (s == null || s.LastIndexOf('/') < 0)
                return null;
            s = s.Substring(0, s.LastIndexOf('/'));
            if (s.StartsWith("JMP2.0/"))
                s = s.Substring("JMP2.0/".Length);
            return s;
        }
        /// <summary>
        /// パスの一覧を辞書の項目番号(ID)の順に並べて返す。辞書に無いものは元の順で後ろに付く。
        /// </summary>
        public string[] GetSortOrderFromPath(string[] saPath)
        {
            ArrayList al = new ArrayList();
            foreach (string s in saPath)
            {
                // Null entries are dropped from the result.
                if (s != null)
                    al.Add(s);
            }
            string[] sa = (string[])al.ToArray(typeof(string));
            long[] keys = new long[sa.Length];
            for (int i = 0; i < sa.Length; i++)
            {
                long id = MainDoc.Doc.GetCodeFromPath(GetSubPath(sa[i]));
                // Each key is the id times the count plus the original index; since the index is
                // below the count, every key is unique, and sorting orders by id while keeping
                // input order among equal ids. Paths without an id (a negative one) get
                // int.MaxValue and go last. Example with three paths of ids 5, -1 and 2: keys 15,
                // 6442450942 and 8 give the order third, first, second.
                keys[i] = ((id < 0) ? int.MaxValue : id) * sa.Length + i;
            }
            // Sorts sa alongside keys.
            Array.Sort(keys, sa);
            return sa;
        }
        #endregion
    }
}
