/*
 * Maps a node picked in the XML tree to an object shown in the document's PropertyGrid, then
 * expands and selects the grid row for that node. SelectPgBase is the entry point. It first tries
 * to stay inside the object already shown (SelectMember). If that fails, it finds the nearest node
 * with a template through the _AryTemp table (GetTypeFromInfo, IsPropertyPgBaseObject) and builds
 * a new object with TemplateInfo.CreateInstance. It sets that object on the grid and runs
 * SelectMember on it. SelectMember matches the node to a property with CheckSubElement and walks
 * down the grid items one XML level at a time. GridItemOpen then re-finds the chosen item in the
 * grid's current item tree after expanding its ancestors.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using BZ.Text;

namespace eMetaEdit2 {
	/// <summary>
	/// Pgの基底クラス
	/// </summary>
	public partial class PgBase : PgBaseTypeDescriptor {
        
        //
        // 静的メソッド.
        //
        /// <summary>
        /// tに対応するテンプレート情報を返す.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        internal static TemplateInfo GetTemplateInfo(Type t) {
            // Plain linear search, so the first entry whose type equals t wins; null when no entry
            // was built for t.
            foreach(TemplateInfo ti in _AryTemp) {
                if(ti.t == t) {
                    return ti;
                }
            }
            return null;
        }
        /// <summary>
        /// XML情報からテンプレートの適切なInfoを見つけて返す.XSD情報からサブクラスを特定.
        /// </summary>
        /// <param name="info_"></param>
        /// <returns></returns>
        internal static TemplateInfo GetTemplateInfoFromComplexType(TreeXmlNodeInfo info_) {
            // Only the XSD complex type name counts here, never the element name; an element
            // without a complex type gets null.
            XmlSchemaComplexType type = info_.XSchemaElement.SchemaComplexType;
            if(type == null) {
                return null;
            }
            foreach(TemplateInfo ti in _AryTemp) {
                // Example: an element typed CI_ResponsibleParty matches the saType list of the
                // PgContact entry.
                int iFind = Array.IndexOf(ti.saType, type.Name);
                if(iFind != -1) {
                    return ti;
                }
            }
            return null;
        }
        /// <summary>
        /// XML情報からテンプレートの適切なInfoを見つけて返す.XSD情報とXML情報からサブクラスを特定.
        /// </summary>
        /// <param name="info_"></param>
        /// <returns></returns>
        internal static TemplateInfo GetTypeFromInfo(TreeXmlNodeInfo info_) {
            // The element's local name is matched against saElement, and the complex type name
            // (null when the schema element has none) against saType.
            string sName = info_.Element.LocalName;
            string sType;
            if(info_.XSchemaElement.SchemaComplexType != null) {
                sType = info_.XSchemaElement.SchemaComplexType.Name;
            } else {
                sType = null;
            }
            if(info_.Element != null) {
                // These names equal the element list of the PgRefSysInfo entry. A node whose
                // parent or grandparent has one of these names gets no template of its own, so it
                // stays a member of the reference-system object above it.
                string[] saDontSelectTemplateName = {
                                                        "refSysID",
                                                        "exRefSys",
                                                        "RS_Identifier",
                                                        "datumID",
                                                        "geoId",
                                                    };
                // Only the parent and the grandparent are checked; a node three levels below one
                // of these names can still match a template.
                XmlElement xe = info_.Element.ParentNode as XmlElement;
                if(xe != null) {
                    if(Array.IndexOf(saDontSelectTemplateName, xe.Name) != -1) {
                        return null;
                    }
                    xe = xe.ParentNode as XmlElement;
                    if(xe != null) {
                        if(Array.IndexOf(saDontSelectTemplateName, xe.Name) != -1) {
                            return null;
                        }
                    }
                }
            }
            // Entries are tried in table order, and for each entry the element name before the
            // type name. An earlier entry matching by type therefore beats a later one matching by
            // name. A null sType never matches, because saType holds no nulls.
            foreach(TemplateInfo ti in _AryTemp) {
                int iFind;
                iFind = Array.IndexOf(ti.saElement, sName);
                if(iFind != -1) {
                    return ti;
                }
                iFind = Array.IndexOf(ti.saType, sType);
                if(iFind != -1) {
                    return ti;
                }
            }
            return null;
        }
        private static void SelectMember2(PgBase pgNow, MainDoc doc, TreeXmlNodeInfo info) {

            if(pgNow == null) {
                return;
            }

            XmlNode node = info.Element;
            ArrayList aryNode = new ArrayList();
            for(; node != pgNow.info.Element; node = node.ParentNode) {
                if(node is XmlDocument) {
                    return;
                }
                aryNode.Add(node);
            }

            int count = aryNode.Count;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for(int i = 0; i < count; i++) {
                if(sb.Length < 1) {
                    sb.Append(((XmlNode)aryNode[i]).Name);
                } else {
                    sb.Append('/');
                    sb.Append(((XmlNode)aryNode[i]).Name);
                }
            }
            foreach(XmlNode n in aryNode) {
            }

        }

        /// <summary>
        /// タグの名前をプロパティ名に変換して、該当する場所を選択状態にする.
        /// 適切なプロパティが見つからなかったらfalseを返す.見つかったら選択してtrueを返す.
        /// </summary>
        /// <param name="pgNow"></param>
        /// <param name="doc"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        private static bool SelectMember(PgBase pgNow, MainDoc doc, TreeXmlNodeInfo info) {
            // Works only when an object is already shown; pgNow is expected to be that object,
            // because its properties are matched against the grid rows.
            PropertyGrid pg = doc.f.pg;
            
            if(pgNow != null && pg != null && pg.SelectedObject != null) {
                string sPropertyName = null;              
                Stack stack = new Stack();
                TreeXmlNodeInfo work = info;
                // For a data-scale object, an rfDenom node is looked up through its parent element
                // instead of itself.
                if(pg.SelectedObject is PgDataScale) {
                    if(work.Element.Name == "rfDenom") {
                        work = info.Parent;
                    }
                }                
                // CheckSubElement gives a property name, "" when work is pgNow's own root, or null
                // when work is outside pgNow or maps to no property.
                sPropertyName = pgNow.CheckSubElement(work);
                if(sPropertyName == null) {
                    // Climbs toward the root until some ancestor maps to a property. Reaching a
                    // node with its own template means the node belongs to another object, so
                    // false is returned and the caller can switch objects.
                    while(true) {
                        TemplateInfo ti = GetTypeFromInfo(work);
                        if(ti != null) {  //d適切なので、このままにしておく.
                            return false;   
                        }
                        sPropertyName = pgNow.CheckSubElement(work);
                        if(sPropertyName != null) {
                            break;
                        }
                        // The stack holds the levels walked past, with the target at the bottom,
                        // so popping later gives the levels from just below the matched property
                        // down to the target.
                        stack.Push(work);
                        work = work.Parent;                   
                        if(work == null) {
                            return false;
                        }
                    }
                }
                // An empty name means the target is pgNow's root itself; nothing is selected and
                // false is returned.
                if(sPropertyName.Length >= 1) {
                    // The grid is refreshed first so SelectedGridItem and its tree reflect current
                    // values before the tree is searched.
                    pg.Update();
                    pg.Refresh();
                    GridItem gitem = pg.SelectedGridItem;
                    // The search always starts from the grid root, whatever row is selected now.
                    gitem = GetRootGridItem(gitem);
                    gitem = GetGridItemFromPropertyName(gitem, sPropertyName);
                    if(gitem != null) {
                        for(; ; ) {
                            if(gitem.GridItems.Count > 0) {
                                // Each pass descends one XML level: work is the node for the
                                // current level and gitem its row. The value's kind decides how
                                // the child row is chosen.
                                if(gitem.Value is Array) { //コレクション型
                                    gitem.Expanded = true;
                                    int iFind = -1; //item.Element.ParentNode.Nameと同じ名前の兄弟　

                                    // Counts the run of same-named siblings ending at
                                    // work.Element, starting from -1. Example: the third of three
                                    // consecutive same-named elements gives 2 and picks
                                    // GridItems[2]. A differently named sibling ends the count.
                                    XmlNode nodeParent = work.Element; //work.parent.Element.下から順に同名要素を数えて、何番目かを見ている                     
                                    for(; ; ) {        //３，４ページの構造(ドロドロなのでほっておけ)
                                        if(nodeParent == null || nodeParent.Name != work.Element.Name) { break; }
                                        nodeParent = nodeParent.PreviousSibling;
                                        iFind++;
                                    }
                                    // An index outside the child rows leaves gitem on the
                                    // collection row itself.
                                    if(iFind >= 0 && iFind < gitem.GridItems.Count) {
                                        gitem = gitem.GridItems[iFind];
                                    }
                                } else if(gitem.Value is DefTypeDescriptor) { //データ型
                                    // Child rows are matched by the last segment of their
                                    // MyElementNameAttribute path against the element name.
                                    // Example: a path "a/b" is compared as "b".
                                    gitem.Expanded = true;
                                    int count = gitem.GridItems.Count;
                                    for(int i = 0; i < count; i++) {
                                        MyElementNameAttribute ma = (MyElementNameAttribute)gitem.GridItems[i].PropertyDescriptor.Attributes[typeof(MyElementNameAttribute)];
                                        string sYourself = ma.ElementPath;
                                        int iFind = sYourself.LastIndexOf('/');
                                        if(iFind != -1) {
                                            sYourself = sYourself.Substring(iFind + 1);
                                        }
                                        if(ma != null && work.Element.Name == sYourself) {
                                            gitem = gitem.GridItems[i];
                                            // When the matched property holds an array, the item
                                            // row for this exact element is chosen next, by object
                                            // identity or by position.
                                            if(gitem.Value is Array) {
                                                Array ary = ((Array)gitem.Value);
                                                int iLength = ary.Length;
                                                if(iLength > 0) {
                                                    // Items that wrap their own node are matched by
                                                    // identity of _info.Element. The break leaves the
                                                    // search over child rows.
                                                    if(ary.GetValue(0) is DefTypeDescriptor) { //配列だけど、値型は配列じゃない場合.
                                                        for(int k = 0; k < iLength; k++) {
                                                            DefTypeDescriptor d = ary.GetValue(k) as DefTypeDescriptor;
                                                            if(d != null && d._info.Element == work.Element) {
                                                                gitem.Expanded = true;
                                                                gitem = gitem.GridItems[k];
                                                                break;
                                                            }
                                                        }
                                                        break;

                                                    }                                                    

                                                    //配列でした.
                                                    TreeXmlNodeInfo parent_ = work.Parent;
                                                    // Plain values: the element's position among all
                                                    // same-named children of its parent gives the item
                                                    // row. Example: the second match picks GridItems[1].
                                                    XmlNodeList nodeList = parent_.Element.SelectNodes("./" + work.Element.Name, MainDoc.Doc.NamespaceManager);
                                                    int iPosition = 0;
                                                    foreach(XmlNode nn in nodeList) {
                                                        if(nn == work.Element) {
                                                            gitem.Expanded = true;
                                                            if(gitem.GridItems.Count > iPosition) {
                                                                gitem = gitem.GridItems[iPosition];
                                                                break;
                                                            }
                                                        }
                                                        iPosition++;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    }
                                } else { 
                                    // Other value types: first by last path segment, then by the
                                    // element's 1-based position among all its siblings.
                                    gitem.Expanded = true;   //その他型.
                                    bool bFind = false;
                                    foreach(GridItem item in gitem.GridItems) {
                                        MyElementNameAttribute ma = (MyElementNameAttribute)item.PropertyDescriptor.Attributes[typeof(MyElementNameAttribute)];
                                        string sYourself = ma.ElementPath;
                                        int ii = sYourself.LastIndexOf('/');
                                        if(ii != -1) {
                                            sYourself = sYourself.Substring(ii + 1);
                                        }
                                        if(sYourself == work.Element.Name) {
                                            gitem = item;
                                            bFind = true;
                                            break;
                                        }
                                    }
                                    // Example: an element with two preceding siblings gives iOcc 3
                                    // and GridItems[2]. Too few rows returns true without changing
                                    // the selection.
                                    if(!bFind) {
                                        int iOcc = 0;
                                        for(XmlNode nn = work.Element; nn != null; nn = nn.PreviousSibling) {
                                            iOcc++;
                                        }
                                        if(gitem.GridItems.Count >= iOcc) {
                                            gitem = gitem.GridItems[iOcc - 1];
                                        } else {
                                            return true; //あきらめて帰ろう
                                        }
                                    }
                                }
                            }
                            // Stops once the target level is reached; otherwise it descends to the
                            // next deeper node from the current row.
                            if(stack.Count < 1) {
                                break;
                            }
                            work = (TreeXmlNodeInfo)stack.Pop();
                        }

                        // gitem may come from an item tree that expanding rebuilt, so GridItemOpen
                        // looks up the live item; the stale one is used only when nothing had to
                        // be expanded.
                        GridItem gitemReal = null;
                        if(GridItemOpen(doc.f.pg, gitem, ref gitemReal)) {
                            pg.SelectedGridItem = gitemReal;
                        } else {
                            pg.SelectedGridItem = gitem;
                        }
                        return true;
                    }
                }
            }
            return false;
        }
        // AddSubElementで追加された場合、展開してないと、表示されるまでに時間がかかる.
        private static bool GridItemOpen(PropertyGrid pg, GridItem gitem, ref GridItem curParentItem) {
            // The label is used to find this item again among its parent's children after the
            // parent is expanded and the grid refreshed.
            string sLabel = gitem.Label;
            if(gitem.Parent != null) {
                // Recurses to the root first. An item is re-fetched when any ancestor had to be
                // expanded, or its own parent is collapsed. In that case curParentItem holds the
                // parent's live item and true is returned to the level below.
                if((GridItemOpen(pg, gitem.Parent, ref curParentItem)) || !gitem.Parent.Expanded) { 
                    curParentItem.Expanded = true;
                    pg.Update();
                    pg.Refresh();
                    // Looks the child up by label in the fresh collection; if that label is not
                    // found, the first child row is used.
                    GridItem giNow = curParentItem.GridItems[sLabel];
                    if(giNow == null) {
                        giNow = curParentItem.GridItems[0];
                    }
                    curParentItem = giNow;
                    return true;
                }  else {
                    curParentItem = gitem; //gitem.Parent.Expanded == true;
                    return false;
                }
            } else {
                // The root needs no expansion; it becomes the starting item for the levels below.
                curParentItem = gitem;
                return false;
            }
        }
        /// <summary>
        /// xmlNodeに対応するプロパティ値(PgBaseオブジェクト)を選択し、該当する箇所を選択状態にする.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="info"></param>
        /// <param name="bRootSelectTemplate">
        /// type=root.selectTemplFem=trueのとき、ノードが属性であっても要素の属性を表示する.
        /// type=root.selectTempFem=falseのとき、ノードに最も近い要素の属性を表示する.
        /// </param>
        /// <returns></returns>
        internal static bool SelectPgBase(PgBase pgNow, MainDoc doc, TreeXmlNodeInfo info, bool bRootSelectTemplate) {
            // Returns true when the grid ends up showing the node, false when no template object
            // could be built for it.
            if(info == null) {
                return false;
            }
            TreeXmlNodeInfo infoRoot = info;
            TreeXmlNodeInfo infoItemRoot = info;
            // When the node is already the root of the shown object, only a refresh is needed and
            // no new object is built.
            if(bRootSelectTemplate && pgNow != null) {
                if(pgNow.info != null) {
                    if(pgNow.info.Node == info.Node) {
                        doc.f.pg.Update();
                        doc.f.pg.Refresh();
                        return true;
                    }
                }
            }
            TemplateInfo ti = null;
            if(bRootSelectTemplate) {
                // In root mode the node itself may own a template. Then infoRoot stays equal to
                // info, and no member is selected later.
                ti = GetTypeFromInfo(info);
            }
            
            
            // Staying inside the current object is preferred; a new object is built only when
            // SelectMember cannot place the node.
            if(ti == null) {
                if(SelectMember(pgNow, doc, info)) {
                    return true;
                }
            }
            if(ti == null) {
                // Special paths and property paths of the nearest templated ancestor are checked
                // next; on success infoRoot is that ancestor.
                ti = IsPropertyPgBaseObject(info, out infoRoot);
            }
            TreeXmlNodeInfo infoItem = null;
            if(ti == null) {
                TemplateInfo tiItem = null;
                TreeXmlNodeInfo infoWork = info;
                ArrayList aryPassed = new ArrayList();

                // Outside root mode the node itself is skipped, so a templated node is shown as a
                // member of the object above it rather than as its own root.
                if(!bRootSelectTemplate && infoWork != null && infoWork.Parent != null) {
                    infoItem = infoWork;
                    infoWork = infoWork.Parent;
                    aryPassed.Add(infoItem);
                } 
                // Walks up to the nearest node with a template. aryPassed collects the nodes below
                // it, nearest to the target first.
                for(; infoWork != null; ) {
                    if(null != (tiItem = GetTypeFromInfo(infoWork))) { //からのbreak
                        break;
                    }
                    aryPassed.Add(infoWork);
                    infoItem = infoWork;
                    infoWork = infoWork.Parent;
                }

                // No templated ancestor leaves ti null and the method returns false.
                infoRoot = infoWork;
                if(infoWork == null) {
                    infoItem = null;
                } else {
                    // Builds the path downward from just below the templated ancestor, e.g. "a",
                    // then "a/b". The first prefix listed as a property path by any template picks
                    // that template, with the matching node as its item.
                    int count = aryPassed.Count;
                    System.Text.StringBuilder sbPath = new System.Text.StringBuilder();
                    for(int ix = count - 1; ix >= 0; ix--) {
                        TreeXmlNodeInfo infoPassed = (TreeXmlNodeInfo)aryPassed[ix];
                        if(sbPath.Length > 0) {
                            sbPath.Append("/");
                        }
                        sbPath.Append((infoPassed.Element).LocalName);
                        foreach(TemplateInfo tiT in _AryTemp) {
                            string[] saElement = tiT.GetElementMember();
                            int iFind = Array.IndexOf(saElement, sbPath.ToString());
                            if(iFind != -1) {
                                info = infoPassed;
                                ti = tiT;
                                break;
                            }
                        }
                        if(ti != null) { break; }
                    }
                    // With no prefix match, the templated ancestor's own template is used, with
                    // the ancestor as item.
                    if(ti == null) {
                        info = infoRoot;
                        ti = tiItem; //tiItemはnullかもしれない.
                    }
                }

            }
            PgBase pg = null;
            if(ti != null) {
                // The new object gets fresh TreeXmlNodeInfo wrappers for the root node and the
                // item node.
                pg = ti.CreateInstance(doc, new TreeXmlNodeInfo(infoRoot.Node), new TreeXmlNodeInfo(info.Node));
            }
            if(pg == null) {
                return false;
            }
            PropertyGrid pgCtl = doc.f.pg;
            pgCtl.SelectedObject = pg;
            // infoItemRoot still holds the node originally passed in, so it is the node selected
            // inside the new object below.
            if(bRootSelectTemplate || infoItem == null) {
                infoItem = info;
            }
            // A reference comparison; when the item is the root itself, showing the object is
            // enough.
            if(infoItem != infoRoot) {
                pgCtl.Update();
                pgCtl.Refresh();
                SelectMember(pg, doc, infoItemRoot);
            }
            return true;
        }
        /// <summary>
        /// ルート位置を返す
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal static GridItem GetRootGridItem(GridItem item) {
            // Follows Parent links to the top; null only for null input.
            if(item == null) {
                return null;
            }
            for(; ; ) {
                if(item.Parent == null) {
                    return item;
                }
                item = item.Parent;
            }
        }
        /// <summary>
        /// 指定したプロパティ名に対応するGridItemを返す.
        /// ネストの中には配列になっているものもあるので注意. <br>
        /// 見つからなかったらnullを返す.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="sName"></param>
        /// <returns></returns>
        private static GridItem GetGridItemFromPropertyName(GridItem item, string sName) {
            // Depth-first over the whole tree, so the first row in display order whose descriptor
            // name matches wins; category rows have no descriptor and are only searched through.
            if(item.PropertyDescriptor != null) {
                 
                if(item.PropertyDescriptor.Name == sName) {
                    return item;
                }
            }
            int count = item.GridItems.Count;
            for(int i = 0; i < count; i++) {
                GridItem work = GetGridItemFromPropertyName(item.GridItems[i], sName);
                if(work != null) {
                    return work;
                }
            }
            return null;
        }
        /// <summary>
        /// info_の要素パスがテンプレートのプロパティに適合しているか?
        /// </summary>
        /// <param name="info_"></param>
        /// <param name="rootInfo_"></param>
        /// <returns>
        /// 適合すればテンプレート情報を返す.
        /// </returns>
        private static TemplateInfo IsPropertyPgBaseObject(TreeXmlNodeInfo info_, out TreeXmlNodeInfo rootInfo_) {
            rootInfo_ = null;

            // These three box types own exRefSys, whose name alone would match the
            // reference-system entry. At these two fixed locations it is shown as a member of the
            // box, with the box as root.
            string sPath = info_.GetElementPath();
            if(sPath == "/jmp20:Metadata/dataIdInfo/dataExt/GeoBndBox/exRefSys"
                    || sPath == "/jmp20:Metadata/dqInfo/dqScope/scpExt/GeoBndBox/exRefSys") {
                foreach(TemplateInfo t in _AryTemp) {
                    if(t.t == typeof(PgGeoBndBox)) {
                        rootInfo_ = info_.Parent;
                        return t;
                    }
                }
            } else if(sPath == "/jmp20:Metadata/dataIdInfo/dataExt/CoordBndBox/exRefSys"
                    || sPath == "/jmp20:Metadata/dqInfo/dqScope/scpExt/CoordBndBox/exRefSys") {
                foreach(TemplateInfo t in _AryTemp) {
                    if(t.t == typeof(PgCoordBndBox)) {
                        rootInfo_ = info_.Parent;
                        return t;
                    }
                }
            } else if(sPath == "/jmp20:Metadata/dataIdInfo/dataExt/BoundPoly/exRefSys"
                    || sPath == "/jmp20:Metadata/dqInfo/dqScope/scpExt/BoundPoly/exRefSys") {
                foreach(TemplateInfo t in _AryTemp) {
                    if(t.t == typeof(PgBoundPoly)) {
                        rootInfo_ = info_.Parent;
                        return t;
                    }
                }
            }
            // The nearest node, the node itself included, that has a template becomes the
            // candidate root.
            TemplateInfo pgSelected = null;
            for(TreeXmlNodeInfo p = info_; p != null; p = p.Parent) {
                pgSelected = GetTypeFromInfo(p);
                if(pgSelected != null) {
                    rootInfo_ = p;
                    break;
                }
            }
            if(pgSelected == null) {
                return null;
            }
            // A property matches when root path + "/" + its element path equals the node's path
            // exactly. Example: root "/r", property path "x/y" and node "/r/x/y".
            string sMyElementPath = rootInfo_.GetElementPath();
            PropertyInfo[] pis = pgSelected.t.GetProperties();
            foreach(PropertyInfo pi in pis) {
                object[] oo;
                oo = pi.GetCustomAttributes(typeof(MyElementNameAttribute), true);
                foreach(object o in oo) {
                    MyElementNameAttribute xa = (MyElementNameAttribute)o;
                    string sYourself = sMyElementPath + "/" + xa.ElementPath;
                    if(sYourself == sPath) {
                        return pgSelected;
                    }
                }
            }
            // The root is cleared again so a null result never comes with a root set.
            rootInfo_ = null;
            return null;
        }

    }
}
