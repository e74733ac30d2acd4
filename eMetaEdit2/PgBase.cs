/*
 * Base class of the objects shown in the PropertyGrid. Each wraps a root XML node (info) and an
 * item node (itemInfo) of the MainDoc. Getters and setters read or write the text of sub-elements
 * by slash-separated paths below the root. Each write is bracketed by undo save points and
 * reported through ChangeNodeFromTemplate. Strings, repeated elements, enum display texts, dates
 * and decimals are handled. The lazily built template table ties element and XSD type names to
 * PgBase subclasses, and CheckSubElement maps a node back to a property name for the selection
 * code.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Collections.Specialized;
using System.Windows.Forms;
using BZ.Text;

namespace eMetaEdit2 {
	
	/// <summary>
	/// Pgの基底クラス
	/// </summary>
	public partial class PgBase : PgBaseTypeDescriptor {

        /// <summary>
        /// テンプレート情報の一覧.
        /// </summary>
        private static TemplateInfo[] _aryTemp = null;

        /// <summary>
        /// テンプレート情報の一覧. 初回アクセス時に作成する.
        /// </summary>
        private static TemplateInfo[] _AryTemp {
            get {
                // Built once on first read and then reused. Order matters, because every lookup
                // returns the first matching entry.
                if(_aryTemp == null) {
                    ArrayList al = new ArrayList();
                    // Second argument: element local names; third: XSD complex type names. null
                    // stands for an empty list.
                    al.Add(new TemplateInfo(typeof(PgMetadata), new string[] { "Metadata" }, null));
                    // Matched only through its complex type, so any element of that type, whatever
                    // its name, gets this template.
                    al.Add(new TemplateInfo(typeof(PgContact), null, new string[] { "CI_ResponsibleParty" }));
                    al.Add(new TemplateInfo(typeof(PgRefSysInfo), new string[] { "refSysID", "exRefSys", "RS_Identifier", "datumID", "geoId" }, null));
                    al.Add(new TemplateInfo(typeof(PgDataIdInfo), new string[] { "dataIdInfo" }, null));
                    al.Add(new TemplateInfo(typeof(PgDistInfo), new string[] { "distInfo" }, null));
                    al.Add(new TemplateInfo(typeof(PgDqInfo), new string[] { "dqInfo" }, null));
                    al.Add(new TemplateInfo(typeof(PgGraphOver), new string[] { "graphOver" }, null));
                    al.Add(new TemplateInfo(typeof(PgDescKeys), new string[] { "descKeys" }, null));
                    al.Add(new TemplateInfo(typeof(PgDqReport), new string[] { "dqReport" }, null));
                    al.Add(new TemplateInfo(typeof(PgDataScale), new string[] { "dataScale" }, null));
                    al.Add(new TemplateInfo(typeof(PgExExtent), new string[] { "dataExt", "scpExt", "Extent" }, null));
                    al.Add(new TemplateInfo(typeof(PgBoundPoly), new string[] { "BoundPoly" }, null));
                    al.Add(new TemplateInfo(typeof(PgGeoBndBox), new string[] { "GeoBndBox" }, null));
                    al.Add(new TemplateInfo(typeof(PgCoordBndBox), new string[] { "CoordBndBox" }, null));
                    al.Add(new TemplateInfo(typeof(PgGeoDesc), new string[] { "GeoDesc" }, null));
                    al.Add(new TemplateInfo(typeof(PgStartEndTime), new string[] { "exTemp", "startEndTime", "beginEnd" }, null));
                    al.Add(new TemplateInfo(typeof(PgExVerticalExtent), new string[] { "vertEle" }, null));
                    // Matched by element name or by complex type name.
                    al.Add(new TemplateInfo(typeof(PgIdCitation), new string[] { "idCitation", "specification" }, new string[] { "CI_Citation" }));
                    _aryTemp = (TemplateInfo[])al.ToArray(typeof(TemplateInfo));
                }
                return _aryTemp;
            }
        }

        /// <summary>
        /// ドキュメント
        /// </summary>
        [Browsable(false)]
        public MainDoc Doc {
            get {
                return _doc;
            }
        }
        /// <summary>
        /// ルートのノード情報
        /// </summary>
        [Browsable(false)]
        public TreeXmlNodeInfo info {
            get {
                return _info;
            }
        }
        /// <summary>
        /// 項目のノード情報
        /// </summary>
        [Browsable(false)]
        public TreeXmlNodeInfo itemInfo {
            get {
                return _itemInfo;
            }
        }
        /// <summary>
        /// itemInfo is the node the object was opened for, while info is the root the property
        /// paths are relative to.
        /// </summary>
        private TreeXmlNodeInfo _itemInfo = null;

        /// <summary>
        /// The constructor signature must stay (MainDoc, TreeXmlNodeInfo, TreeXmlNodeInfo), because
        /// TemplateInfo.CreateInstance finds it by reflection.
        /// </summary>
        public PgBase(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo) : base(doc, info) {
            _info = info;
            _itemInfo = itemInfo;
        }

        /// <summary>
        /// サブ要素(パス指定可)の値を返す.
        /// </summary>
        /// <param name="sElement"></param>
        /// <returns></returns>
        protected string GetInnerText(string sElement) {
            // Example: "a/b" is passed as the two segments "a" and "b", read relative to the root
            // node.
            string[] saPath = sElement.Split('/');
            if(saPath.Length < 1) {
                return "";
            }
            if(saPath.Length == 1) {
                return info.GetSubElementInnerText(new string[] { sElement });
            }
            return info.GetSubElementInnerText(saPath);
        }
        /// <summary>
        /// サブ要素パスに一致する要素の一覧を返す.
        /// </summary>
        /// <param name="sElementPath"></param>
        /// <returns></returns>
        protected XmlNodeList GetElementAry(string sElementPath) {
            XmlNodeList nodeList = null;
            // The path is an XPath relative to the root element and is resolved with the
            // document's namespace manager, so prefixed names resolve; a path with no match yields
            // an empty list.
            nodeList = info.Element.SelectNodes("./" + sElementPath, MainDoc.Doc.NamespaceManager);
            return nodeList;
        }
        /// <summary>
        /// サブ要素パスに一致する要素の値を配列で返す.
        /// </summary>
        /// <param name="sElementPath"></param>
        /// <returns></returns>
        protected string[] GetInnerTextAry(string sElementPath) {
            XmlNodeList nodeList = GetElementAry(sElementPath);
            StringCollection sc = new StringCollection();
            // Texts are returned in document order, one per matching element.
            foreach(XmlNode node in nodeList) {
                sc.Add(node.InnerText);
            }
            return XString.ToArray(sc);
        }
        /// <summary>
        /// サブ要素(パス指定可)に値を設定する.
        /// </summary>
        /// <param name="sElement"></param>
        /// <param name="sValue"></param>
        protected void SetInnerText(string sElement, string sValue) {
            // The save points before and after make the edit one undo step.
            TreeXmlNodeInfo infoChanged = null;
            try {
                Doc.f.UndoAddSavePoint();
                // The flag is off only while this edit runs. The finally block restores it even on
                // an exception or the early return.
                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
                string[] saPath = sElement.Split('/');
                if(saPath.Length < 1) {
                    return;
                }
                if(saPath.Length == 1) {
                    infoChanged = info.SetSubElementInnerText(sElement, sValue);
                } else {
                    infoChanged = info.SetSubElementInnerText(saPath, sValue);
                }
            } finally {
                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
                Doc.f.UndoAddSavePoint();
            }
            // Runs after the flag is restored, and only when the set call returned a node.
            if(infoChanged != null) {
                Doc.f.ChangeNodeFromTemplate(infoChanged.Element);
            }
        }
        /// <summary>
        /// サブ要素パスの最後の要素を置き換えて、値の数だけ作り直す.
        /// </summary>
        /// <param name="sElementPath"></param>
        /// <param name="saValue"></param>
        internal void SetInnerTextAry(string sElementPath, string[] saValue) {
            // Example: "a/b" with {"1","2"} reuses the first existing a or creates one, removes
            // every b under it, then adds two b elements in value order.
            string[] saPath = sElementPath.Split('/');
            TreeXmlNodeInfo[] aryAdded = null;
            try {
                Doc.f.UndoAddSavePoint();
                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
                TreeXmlNodeInfo infoNow = info;
                int count = saPath.Length;
                for(int i = 0; i < count; i++) {
                    // Existing children and the schema element are looked up per segment, the
                    // schema element relative to the current node's schema.
                    TreeXmlNodeInfo[] aryExists = infoNow.GetSubInfo(new string[] { saPath[i] });
                    XmlSchemaElement xse = infoNow.XSchemaElement.GetSubSchemaElement(saPath[i]);
                    // Only the last segment is replaced; earlier segments are never removed.
                    if(i == count - 1) {
                        if(aryExists.Length > 0) {
                            infoNow.Remove(aryExists);
                        }
                        // An empty value array removes every existing element and adds none.
                        int iLength = saValue.Length;
                        aryAdded = new TreeXmlNodeInfo[iLength];
                        for(int k = 0; k < iLength; k++) {
                            aryAdded[k] = infoNow.AddSubElement(xse, saValue[k]);
                        }
                        break;
                    }
                    if(aryExists.Length < 1) {
                        infoNow = infoNow.AddSubElement(xse);
                    } else {
                        infoNow = aryExists[0];
                    }
                }
            } finally {
                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
                Doc.f.UndoAddSavePoint();
            }
            // Only the last added element is reported; with no values added nothing is reported.
            if(aryAdded != null && aryAdded.Length > 0) {
                Doc.f.ChangeNodeFromTemplate(aryAdded[aryAdded.Length - 1].Element);
            }
        }
        /// <summary>
        /// 列挙型サブ要素の表示文字列一覧を返す.
        /// </summary>
        /// <param name="sSingleSubElement"></param>
        /// <returns></returns>
        internal string[] GetEnumDisplays(string sSingleSubElement) {
            // Looks up the schema of a single child element and returns its list of display texts.
            XXmlSchemaElement xse = info.XSchemaElement.GetSubSchemaElement2(sSingleSubElement);
            return xse.GetEnumDisplays();
        }
        /// <summary>
        /// 列挙型サブ要素のコードを表示文字列にして返す.
        /// </summary>
        /// <param name="sSubElement"></param>
        /// <returns></returns>
        internal string GetEnumText(string sSubElement) {
            string sCode = GetInnerText(sSubElement);
            // The stored code is read first and turned into its display text through the same
            // schema element.
            XXmlSchemaElement xse = info.XSchemaElement.GetSubSchemaElement2(sSubElement);
            return xse.GetEnumDisplayFromCode(sCode);
        }
        /// <summary>
        /// 表示文字列をコードに変換して列挙型サブ要素に設定する.
        /// </summary>
        /// <param name="sSubElement"></param>
        /// <param name="sDisplayValue"></param>
        internal void SetEnumText(string sSubElement, string sDisplayValue) {
            // The outer save points bracket SetInnerText's own pair, so the enum change is still
            // grouped for undo.
            Doc.f.UndoAddSavePoint();
            XXmlSchemaElement xse = info.XSchemaElement.GetSubSchemaElement2(sSubElement);
            string sCode = xse.GetCodeFromEnumDisplay(sDisplayValue);
            SetInnerText(sSubElement, sCode);
            Doc.f.UndoAddSavePoint();
        }
        /// <summary>
        /// 日付を返す. 値が無いか解釈できないときは0001/01/01.
        /// </summary>
        /// <param name="sElement_"></param>
        /// <returns></returns>
        internal DateTime GetDate(string sElement_) {
            // Empty text and unparseable text both give MainDoc.NullDate, so callers cannot tell
            // them apart.
            string sValue = GetInnerText(sElement_);
            if(sValue == null || sValue.Length < 1) {
                return MainDoc.NullDate;
            }
            try {
                // DateTime.Parse follows the current culture, while SetDate writes with
                // MainDoc.DateFormat.
                return DateTime.Parse(sValue);
            } catch(Exception) {
                return MainDoc.NullDate;
            }
        }
        internal void SetDate(string sElement_, DateTime dt) {
            SetInnerText(sElement_, dt.ToString(MainDoc.DateFormat));
        }
        internal void SetDateNull(string sElement_) {
            SetInnerText(sElement_, "");
        }
        /// <summary>
        /// 数値を返す. 解釈できないときは0.
        /// </summary>
        /// <param name="sElement_"></param>
        /// <returns></returns>
        internal decimal GetDecimal(string sElement_) {
            // Any failure of decimal.Parse, including null or empty text, gives 0, the same as a
            // stored zero.
            try {
                return decimal.Parse(GetInnerText(sElement_));
            } catch(Exception) {
                return 0m;
            }
        }
        internal void SetDecimal(string sElement_, decimal value) {
            SetInnerText(sElement_, value.ToString());
        }
        /// <summary>
        /// 数値の文字列を返す. 値が無いときはnull.
        /// </summary>
        /// <param name="sElement_"></param>
        /// <returns></returns>
        internal string GetDecimalString(string sElement_) {
            // Text is returned unchanged; null means the element text is missing or empty.
            string sValue = GetInnerText(sElement_);
            if(sValue == null || sValue.Length < 1) {
                return null;
            }
            return sValue;
        }
        internal void SetDecimalString(string sElement_, string value) {
            // A non-empty value is normalized through decimal before it is written, e.g. " 007 "
            // becomes "7". Text that is not a number throws before anything is written. null and
            // "" are written as they are.
            if(value != null && value.Length >= 1) {
                value = decimal.Parse(value).ToString();
            }
            SetInnerText(sElement_, value);
        }
        /// <summary>
        /// infoTargetがこのオブジェクトのサブ要素なら、対応するプロパティ名を返す.
        /// 自分自身なら空文字列、該当しなければnull.
        /// </summary>
        /// <param name="infoTarget"></param>
        /// <returns></returns>
        public string CheckSubElement(TreeXmlNodeInfo infoTarget) {
            // Path strings are compared first; element identity is checked afterwards, because
            // same-named siblings share a path.
            string sMyPath = _info.GetElementPath();
            string sTargetPath = infoTarget.GetElementPath();
            if(sTargetPath.Length < sMyPath.Length) {
                return null;
            }
            // A plain prefix also accepts "/x/ab" for "/x/a"; the walk below only accepts the root
            // when an ancestor has exactly the root's path.
            if(!sTargetPath.StartsWith(sMyPath)) {
                return null;
            }
            TreeXmlNodeInfo work = infoTarget;
            while(work.GetElementPath() != sMyPath) {
                work = work.Parent;
                if(work == null) {
                    return null;
                }
            }
            // The ancestor with the root's path must be this object's own element, not a
            // same-named sibling.
            if(work.Element != info.Element) {
                return null;
            }
            if(sTargetPath == sMyPath) {
                return "";
            }
            // Only the first MyElementNameAttribute of each property is used. Properties are tried
            // in reflection order, and the first match wins.
            PropertyInfo[] pis = GetType().GetProperties();
            foreach(PropertyInfo pi in pis) {
                object[] oo = pi.GetCustomAttributes(typeof(MyElementNameAttribute), true);
                if(oo.Length > 0) {
                    MyElementNameAttribute ma = (MyElementNameAttribute)oo[0];
                    string sPath = ma.ElementPath;
                    // Tries the full path and then ever shorter prefixes. Example: for "a/b/c", a
                    // target at root + "/a/b" still maps to this property.
                    while(true) {
                        if(sTargetPath == sMyPath + "/" + sPath) {
                            return pi.Name;
                        }
                        int iFind = sPath.LastIndexOf('/');
                        if(iFind == -1) {
                            break;
                        }
                        sPath = sPath.Substring(0, iFind);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 親コレクションのHashtableに対するInsertDelete.
        /// </summary>
        public class CollectionCell {
            /// <summary>
            /// 配列要素コレクションのドロップボックスの[追加...]文字列
            /// </summary>
            public static string DropDownText_Add {
                get {
                    return ("追加...");
                }
            }
            /// <summary>
            /// [追加...]文字列と一致するか？
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public static bool IsDropDownText_Add(string value) {
                // Compares with the exact add text; null never matches.
                if(value != null) {
                    if(value == DropDownText_Add) {
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// XmlTreeでの配列要素アイコンの表示ラベル文字列
            /// </summary>
            /// <param name="iNum">0 origin. 要素インデックス</param>
            /// <returns>1 origin. 要素インデックス</returns>
            public static string DropDownText_Number2Text(int iNum) {
                // Turns a 0-based index into a 1-based label: 0 gives "1".
                return ((iNum + 1).ToString());
            }
            /// <summary>
            /// XmlTreeでの配列要素アイコンの表示ラベル文字列
            /// </summary>
            /// <param name="sText">1 origin. 要素インデックス</param>
            /// <returns>0 origin. 要素インデックス</returns>
            public static int DropDownText_Text2Number(string sText) {
                // Turns a 1-based label into a 0-based index: "3" gives 2; non-numeric text makes
                // int.Parse throw.
                int iNum = int.Parse(sText);
                iNum--;
                return iNum;
            }
        }

        /// <summary>
        /// テンプレート(PgBaseのサブクラス)と、対応する要素名・型名.
        /// </summary>
        internal class TemplateInfo {
            /// <summary>
            /// Subclass type, element local names and XSD complex type names that select this
            /// template.
            /// </summary>
            public Type t;
            public string[] saElement;
            public string[] saType;

            public TemplateInfo(Type t_, string[] saElement_, string[] saType_) {
                t = t_;
                // Null lists become empty arrays, so the Array.IndexOf lookups never get a null
                // array.
                if(saElement_ == null) {
                    saElement = new string[0];
                } else {
                    saElement = saElement_;
                }
                if(saType_ == null) {
                    saType = new string[0];
                } else {
                    saType = saType_;
                }
            }
            /// <summary>
            /// テンプレートのインスタンスを作成する.
            /// </summary>
            /// <param name="doc"></param>
            /// <param name="info"></param>
            /// <param name="itemInfo"></param>
            /// <returns></returns>
            public PgBase CreateInstance(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo) {
                // Looks up the (MainDoc, TreeXmlNodeInfo, TreeXmlNodeInfo) constructor and invokes
                // it with these arguments; as PgBase gives null when the object is not a PgBase.
                ConstructorInfo ci = t.GetConstructor(new Type[] { typeof(MainDoc), typeof(TreeXmlNodeInfo), typeof(TreeXmlNodeInfo) });
                object o = ci.Invoke(new object[] { doc, info, itemInfo });
                return o as PgBase;
            }
            /// <summary>
            /// テンプレートのプロパティが持つ要素パスの一覧を返す.
            /// </summary>
            /// <returns></returns>
            public string[] GetElementMember() {
                // Gathers every MyElementNameAttribute path of every public property, all
                // attributes of a property included; SelectPgBase compares its built paths against
                // this list.
                StringCollection sc = new StringCollection();
                PropertyInfo[] pis = t.GetProperties();
                foreach(PropertyInfo pi in pis) {
                    object[] oo = pi.GetCustomAttributes(typeof(MyElementNameAttribute), true);
                    foreach(object o in oo) {
                        MyElementNameAttribute ma = o as MyElementNameAttribute;
                        if(ma != null) {
                            sc.Add(ma.ElementPath);
                        }
                    }
                }
                string[] sa = new string[sc.Count];
                sc.CopyTo(sa, 0);
                return sa;
            }
        }

	}
}
