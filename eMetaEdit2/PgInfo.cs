/*
 * Exposes metadata XML elements as typed properties for a property grid: each PgBase subclass
 * reads and writes child elements of its TreeXmlNodeInfo `info` through base helpers such as
 * GetInnerText, SetInnerText, GetDate and SetDate. The nested 日付要素 classes each wrap one
 * resRefDate element. They read refDate and refDateType once when built, keep the type as schema
 * display text, and write edits straight back to the XML between undo save points while
 * _bUpdateRealTime is true. Assigning a whole 日付要素 array goes through the static UpdateElements
 * instead, which deletes every existing resRefDate element and rebuilds them from the array's
 * fields. PgMetadata's refSysInfo setter either appends a new refSysInfo entry or jumps to an
 * existing one, chosen by the drop-down text it receives.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;

namespace eMetaEdit2 {
    /// <summary>
    /// Citation page whose title and publication dates are direct children of `info`.
    /// </summary>
    public class PgIdCitation : PgBase {
        #region 属性
        internal const string _resTitle = "resTitle";
        internal const string _resRefDate = "resRefDate";
        //--識別--
        [MyElementName("resTitle")]
        public string resTitle {
            get { return GetInnerText(_resTitle); }
            set { SetInnerText(_resTitle, value); }
        }
        //--識別--
        [MyElementName(_resRefDate)]
        //--出版資料--
        [TypeConverter(typeof(DefArrayConverter))]
        public 日付要素[] resRefDate {
            get {
                // The path has no slash, so Split yields the single segment "resRefDate"; one
                // wrapper is built per matching element, in the order GetSubInfo returns them.
                TreeXmlNodeInfo[] ary = info.GetSubInfo(_resRefDate.Split('/'));
                日付要素[] aryDt = new 日付要素[ary.Length];
                for (int i = 0; i < ary.Length; i++) {
                    aryDt[i] = new 日付要素(ary[i]);
                }
                return aryDt;
            }
            set {
                // Replacing the array rewrites the XML as a whole rather than editing entries in
                // place, so removed or reordered entries are reflected.
                日付要素.UpdateElements(this, value);
            }
        }
        #endregion

        public PgIdCitation(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
            : base(doc, info, itemInfo) {

        }

        //--識別、出版資料--

        #region 日付要素

        [TypeConverter(typeof(DefExpandableObjectConverter))]
        public class 日付要素 : PgBase {
            /// <summary>
            /// Child element names, resolved relative to the resRefDate node held in _subInfo.
            /// </summary>
            internal const string _refDate = "refDate";
            internal const string _refDateType = "refDateType";

            //--出版資料--
            private DateTime _dt = MainDoc.NullDate;
            /// <summary>
            /// Holds the schema display text, not the stored code; conversion happens on read and
            /// on write.
            /// </summary>
            private string _sDateType = "";
            /// <summary>
            /// When false, the setters change only the fields and leave the XML alone.
            /// </summary>
            public bool _bUpdateRealTime = true;
            //--出版資料、識別--
            TreeXmlNodeInfo _subInfo = null;

            /// <summary>
            /// With no node, _subInfo stays null, so setters just fill the fields; the values reach
            /// the XML only when UpdateElements copies them into new elements.
            /// </summary>
            public 日付要素()
                : base(MainDoc.Doc, null, null) {
            }

            public 日付要素(TreeXmlNodeInfo ninfo_)
                : base(MainDoc.Doc, ninfo_, null) {
                _subInfo = ninfo_;
                // A missing refDate leaves _dt at NullDate. Empty text also maps to NullDate, the
                // same value the setter writes back as empty text. Any other text goes through
                // DateTime.Parse, which throws on text it cannot parse.
                XmlElement[] ary = ninfo_.GetSubElement(_refDate);
                if (ary.Length >= 1) {
                    if (ary == null || ary.Length < 1) {
                        _dt = MainDoc.NullDate;
                    }
                    else if (ary[0].InnerText == "") {
                        _dt = MainDoc.NullDate;
                    }
                    else {
                        _dt = DateTime.Parse(ary[0].InnerText);
                    }
                }
                //--出版資料、識別--
                XmlNode nd_refDateType = null;
                // Looks for a direct refDateType child using the document's namespace manager; if
                // there is none, the type is empty text.
                if ((nd_refDateType = ninfo_.Element.SelectSingleNode("./refDateType", MainDoc.Doc.NamespaceManager)) == null) {
                    _sDateType = "";
                }
                else {
                    _sDateType = nd_refDateType.InnerText;
                }

                // If the schema defines refDateType, the stored code is turned into its display
                // text, so the grid shows the same text the enum converter offers.
                XXmlSchemaElement subXse = ninfo_.XSchemaElement.GetSubSchemaElement2(_refDateType);
                if (subXse != null) {
                    _sDateType = subXse.GetEnumDisplayFromCode(_sDateType);
                }
            }

            #region プロパティ

            [MyElementName("refDate")]
            public DateTime refDate {
                get { return _dt; }
                set {
                    _dt = value;
                    //--出版資料、識別--
                    if (_subInfo != null && _bUpdateRealTime) {
                        // Undo save points are recorded on both sides of the XML write.
                        MainDoc.Doc.f.UndoAddSavePoint();
                        // Only the first refDate child is updated. If none exists, _dt still
                        // changes but nothing is written.
                        XmlElement[] ary = _subInfo.GetSubElement(_refDate);
                        if (ary.Length >= 1 && ary != null && ary.Length > 0) {
                            string s;
                            // NullDate is written as empty text so the constructor reads it back
                            // as NullDate; other dates use MainDoc.DateFormat.
                            if (_dt == MainDoc.NullDate)
                                s = "";
                            else
                                s = _dt.ToString(MainDoc.DateFormat);

                            ary[0].InnerText = s;
                        }
                        MainDoc.Doc.f.UndoAddSavePoint();
                    }
                }
            }

            [MyElementName("refDateType")]
            [TypeConverter(typeof(MyEnumConverter))]
            public string refDateType {
                get { return _sDateType; }
                set {
                    //--出版資料、識別--
                    _sDateType = value;
                    if (_subInfo != null && _bUpdateRealTime) {
                        MainDoc.Doc.f.UndoAddSavePoint();
                        // The display text is mapped back to its code when the schema defines the
                        // element. Otherwise the text is stored as it is.
                        XXmlSchemaElement subXse = _subInfo.XSchemaElement.GetSubSchemaElement2(_refDateType);
                        if (subXse == null) {
                            _subInfo.SetSubElementInnerText(_refDateType, _sDateType);
                        }
                        else {
                            _subInfo.SetSubElementInnerText(_refDateType, subXse.GetCodeFromEnumDisplay(_sDateType));
                        }
                        MainDoc.Doc.f.UndoAddSavePoint();
                    }
                }
            }

            #endregion

            /// <summary>
            /// Yields "date,type" when a date is set. When the date is NullDate it yields just the
            /// type text, which may be empty.
            /// </summary>
            public override string ToString() {
                string s = "";
                if (_dt != MainDoc.NullDate) {
                    s = _dt.ToString(MainDoc.DateFormat);
                }
                if (s == "") {
                    return _sDateType;
                }
                else {
                    return _dt.ToString(MainDoc.DateFormat) + "," + _sDateType;
                }
            }

            /// <summary>
            /// Removes every resRefDate under pg.info by asking the first one's parent to remove
            /// the whole set. It then adds one new element per array entry, writing the refDateType
            /// code and then refDate. A null or empty array leaves no resRefDate at all. It reads
            /// the entries' private fields, so entries built without a node are written too.
            /// </summary>
            public static void UpdateElements(PgBase pg, 日付要素[] ary) {
                TreeXmlNodeInfo[] aryInfo = pg.info.GetSubInfo(_resRefDate.Split('/'));
                if (aryInfo.Length > 0) {
                    aryInfo[0].Parent.Remove(aryInfo);
                }
                if (ary != null && ary.Length > 0) {
                    foreach (日付要素 r in ary) {
                        TreeXmlNodeInfo subInfo = pg.info.AddSubElement(PgIdCitation._resRefDate);
                        XXmlSchemaElement subXse = subInfo.XSchemaElement.GetSubSchemaElement2(_refDateType);
                        if (subXse == null) {
                            subInfo.SetSubElementInnerText(_refDateType, r._sDateType);
                        }
                        else {
                            subInfo.SetSubElementInnerText(_refDateType, subXse.GetCodeFromEnumDisplay(r._sDateType));
                        }
                        string s;
                        if (r._dt == MainDoc.NullDate)
                            s = "";
                        else
                            s = r._dt.ToString(MainDoc.DateFormat);
                        subInfo.SetSubElementInnerText(_refDate, s);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Top-level metadata page; most properties map one-to-one to a named child element.
    /// </summary>
    public class PgMetadata : PgBase {
        #region 属性
        //-- メタデータ ＜mdb＞----

        //--メタデータ ファイル識別子＜文字列＞------
        private const string _mdFileID = "mdFileID";
        [MyElementName(_mdFileID)]
        public string mdFileID {
            get { return GetInnerText(_mdFileID); }
            set { SetInnerText(_mdFileID, value); }
        }

        //--メタデータ 言語＜文字列＞--------
        private const string _mdLang = "mdLang";
        [MyElementName(_mdLang)]
        public string mdLang {
            get { return GetInnerText(_mdLang); }
            set { SetInnerText(_mdLang, value); }
        }

        //--メタデータ 文字セット＜文字列－選択＞------
        internal const string _mdChar = "mdChar";
        [MyElementName(_mdChar)]
        [TypeConverter(typeof(mdCharConverter))]
        public string mdChar {
            // Enumerated value read and written as display text through the base enum helpers.
            get { return GetEnumText(_mdChar); }
            set { SetEnumText(_mdChar, value); }
        }

        //--メタデータ 親識別子＜文字列＞------
        private const string _mdParentID = "mdParentID";
        [MyElementName(_mdParentID)]
        public string mdParentID {
            get { return GetInnerText(_mdParentID); }
            set { SetInnerText(_mdParentID, value); }
        }

        //--メタデータ 階層レベル＜文字列－選択＞--
        internal const string _mdHrLv = "mdHrLv";
        [MyElementName(_mdHrLv)]
        [TypeConverter(typeof(DefArrayConverter))]
        public 階層レベル要素[] mdHrLv {
            get {
                // Each stored hierarchy-level code is converted to display text using the mdHrLv
                // schema element before being wrapped.
                XXmlSchemaElement xse = info.XSchemaElement.GetSubSchemaElement2(_mdHrLv);
                string[] ary = GetInnerTextAry(_mdHrLv);
                階層レベル要素[] aryHr = new 階層レベル要素[ary.Length];
                for (int i = 0; i < ary.Length; i++) {
                    aryHr[i] = new 階層レベル要素(xse.GetEnumDisplayFromCode(ary[i]));
                }
                return aryHr;
            }
            set {
                // The schema element is passed along with the new values so the rewrite can use
                // it.
                XXmlSchemaElement subXse = info.XSchemaElement.GetSubSchemaElement2(_mdHrLv);
                階層レベル要素.UpdateElements(this, value, subXse);
            }
        }

        //--メタデータ 階層レベル名称＜文字列＞--
        private const string _mdHrLvName = "mdHrLvName";
        [MyElementName(_mdHrLvName)]
        [TypeConverter(typeof(DefArrayConverter))]
        [Editor(typeof(StringCollectionEditor), typeof(UITypeEditor))]
        public string[] mdHrLvName {
            get {
                // Every mdHrLvName child is returned as one string, in element order.
                return GetInnerTextAry(_mdHrLvName);
            }
            set {
                SetInnerTextAry(_mdHrLvName, value);
            }
        }

        //--メタデータ 問い合わせ先＜連絡先要素＞--
        internal const string _mdContact = "mdContact";
        [MyElementName(_mdContact)]
        [Editor(typeof(JumpEditor), typeof(UITypeEditor))]
        public string mdContact {
            // The getter returns an empty string rather than any XML content; the Editor attribute
            // supplies the interaction.
            get { return ""; }
        }

        //--メタデータ 日付情報  ＜日時＞ ------
        internal const string _mdDateSt = "mdDateSt";
        [MyElementName(_mdDateSt)]
        public DateTime mdDateSt {
            get {
                return GetDate(_mdDateSt);
            }
            set {
                // Assigning NullDate clears the element through SetDateNull instead of storing a
                // date.
                if (value == MainDoc.NullDate)
                    SetDateNull(_mdDateSt);
                else
                    SetDate(_mdDateSt, value);
            }
        }

        //--メタデータ 使用標準名＜文字列＞--------
        internal const string _mdStanName = "mdStanName";
        [MyElementName(_mdStanName)]
        public string mdStanName {
            get { return GetInnerText(_mdStanName); }
            set { SetInnerText(_mdStanName, value); }
        }

        //--メタデータ 使用標準版番号＜文字列＞--------
        internal const string _mdStanVer = "mdStanVer";
        [MyElementName(_mdStanVer)]
        public string mdStanVer {
            get { return GetInnerText(_mdStanVer); }
            set { SetInnerText(_mdStanVer, value); }
        }

        //--地理情報参照系情報 ＜参照系情報要素＞------
        internal const string _refSysInfo = "refSysInfo";
        internal const string _refSysID = "refSysID";
        internal const string _mdExtInfo = "mdExtInfo";
         /// <summary>関連コード（リストから選択）</summary>
        [MyElementName(_refSysInfo)]
        [TypeConverter(typeof(MyArrayConverter))]
        public string refSysInfo {
            get {
                // The display text is built by MyArrayConverter from the refSysInfo children of
                // `info`.
                return MyArrayConverter.GetDisplayValue(info, _refSysInfo);
            }
            set {
                // An empty string is ignored and changes nothing.
                if (value.Length < 1)
                    return;
                // The "add" drop-down entry appends a new refSysInfo with a refSysID child.
                // Automatic creation of min-occurs children is turned off for those two adds. The
                // finally block restores the static flag even if an add throws, so later
                // AddSubElement calls are not left without it.
                if (CollectionCell.IsDropDownText_Add(value)) {
                    TreeXmlNodeInfo targetItemInfo = null;
                    TreeXmlNodeInfo targetItemInfoChildRefSysID = null;
                    try {
                        TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
                        targetItemInfo = info.AddSubElement(_refSysInfo);
                        targetItemInfoChildRefSysID = targetItemInfo.AddSubElement(_refSysID);
                    }
                    finally {
                        TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
                    }
                    // The new refSysID element is then loaded from a template, min-occurs is
                    // checked on the new node, and the tab is switched.
                    if (targetItemInfoChildRefSysID != null)
                        Doc.f.ChangeNodeFromTemplate(targetItemInfoChildRefSysID.Element);
                    Doc.f.TreeXml.CheckMinOcc(targetItemInfo.Node);
                    Doc.f.ChangeSelectTab(false, true);
                } else {
                    // Any other text is turned into an index into the existing entries; for
                    // example, index 0 opens the first refSysInfo's refSysID.
                    int index = CollectionCell.DropDownText_Text2Number(value);
                    TreeXmlNodeInfo[] ary = info.GetSubInfo(PgMetadata._refSysInfo);//参照系情報
                    // A number past the last refSysInfo entry selects nothing.
                    if (index < ary.Length) {
                        TreeXmlNodeInfo[] aryChild = ary[index].GetSubInfo(_refSysID);
                        if (aryChild.Length > 0)
                            Doc.f.ChangeNodeFromTemplate(aryChild[0].Element);
                        Doc.f.ChangeSelectTab(false, true);
                    }
                }

            }
        }
        //--地理識別情報 ＜地理識別情報要素＞------
        internal const string _dataIdInfo = "dataIdInfo";
        [MyElementName(_dataIdInfo)]
        [Editor(typeof(JumpEditor), typeof(UITypeEditor))]
        public string dataIdInfo {
            // Returns an empty string; the property exists to carry the jump editor.
            get {
                return "";
            }
        }
        //--配布情報 ＜配布情報要素＞------
        internal const string _distInfo = "distInfo";
        [MyElementName(_distInfo)]
        [Editor(typeof(JumpEditor), typeof(UITypeEditor))]
        public string distInfo {
            get {
                return "";
            }
        }

        //--データ品質情報 ＜データ品質＞--------
        internal const string _dqInfo = "dqInfo";
        [MyElementName(_dqInfo)]
        [TypeConverter(typeof(MyArrayConverter))]
        public string dqInfo {
            get {
                // Display and assignment both go through MyArrayConverter on the dqInfo children.
                return MyArrayConverter.GetDisplayValue(info, _dqInfo);
            }
            set {
                MyArrayConverter.SetValue(info, value, _dqInfo);
            }
        }

        #endregion

        public PgMetadata(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
            : base(doc, info, itemInfo) {

        }

    }

    /// <summary>
    /// Reference-system page whose citation fields sit one level down, under identAuth.
    /// </summary>
    public class PgRefSysInfo : PgBase {
        #region 属性

        //--参照系情報　＜関連コード＞------
        internal const string _identAuth = "identAuth";
        //--書誌情報　＜citation＞------
        internal const string _resTitle = "resTitle";
        /// <summary>
        /// Resolves to "identAuth/resTitle", so the title is read and written below identAuth
        /// rather than under `info` directly.
        /// </summary>
        internal const string _PATH_resTitle = _identAuth + "/" + _resTitle;
        //--書誌情報　＜出版資料＞------
        internal const string _resRefDate = "resRefDate";
        internal const string _PATH_resRefDate = _identAuth + "/" + _resRefDate;

        [MyElementName(_PATH_resTitle)]
        public string resTitle {
            get { return GetInnerText(_PATH_resTitle); }
            set { SetInnerText(_PATH_resTitle, value); }
        }

        [MyElementName(_PATH_resRefDate)]
        //--出版資料--		
        [TypeConverter(typeof(DefArrayConverter))]
        public 日付要素[] resRefDate {
            get {
                // Splitting gives ["identAuth", "resRefDate"], so GetSubInfo walks two levels to
                // reach the date entries.
                TreeXmlNodeInfo[] ary = info.GetSubInfo(_PATH_resRefDate.Split('/'));
                日付要素[] aryDt = new 日付要素[ary.Length];
                for (int i = 0; i < ary.Length; i++) {
                    aryDt[i] = new 日付要素(ary[i]);
                }
                return aryDt;
            }
            set {
                // Obtains the identAuth node under `info`; UpdateElements then uses it as the
                // parent for the rebuilt resRefDate elements.
                TreeXmlNodeInfo infoReg = info.SetSubElementInnerText(_identAuth.Split('/'), null);
                日付要素.UpdateElements(this, infoReg, value);
            }
        }

        //--参照系情報　＜識別コード  ＞------
        private const string _identCode = "identCode";
        [MyElementName(_identCode)]
        public string identCode {
            get { return GetInnerText(_identCode); }
            set { SetInnerText(_identCode, value); }
        }

        #endregion

        public PgRefSysInfo(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
            : base(doc, info, itemInfo) {

        }

        #region 日付要素

        [TypeConverter(typeof(DefExpandableObjectConverter))]
        public class 日付要素 : PgBase {
            internal const string _refDate = "refDate";
            /// <summary>
            /// The full paths serve as the properties' MyElementName labels. The data itself is
            /// read and written with the short names, relative to _subInfo.
            /// </summary>
            internal const string _PATH_refDate = _identAuth + "/" + _resRefDate + "/" + _refDate;
            internal const string _refDateType = "refDateType";
            internal const string _PATH_refDateType = _identAuth + "/" + _resRefDate + "/" + _refDateType;

            //--出版資料--
            private DateTime _dt = MainDoc.NullDate;
            private string _sDateType = "";
            public bool _bUpdateRealTime = true;
            //--出版資料、識別--
            TreeXmlNodeInfo _subInfo = null;

            /// <summary>
            /// The base is given the `info` of the object currently selected in the property grid,
            /// not a date node, so a PgBase must be selected when a wrapper is built.
            /// </summary>
            public 日付要素()
                : base(MainDoc.Doc, ((PgBase)MainDoc.Doc.f.pg.SelectedObject).info, null) {
            }

            public 日付要素(TreeXmlNodeInfo ninfo_)
                : base(MainDoc.Doc, ((PgBase)MainDoc.Doc.f.pg.SelectedObject).info, null) {
                _subInfo = ninfo_;
                // Same reading rules as the citation wrapper: a missing or empty refDate gives
                // NullDate, and other text is parsed.
                XmlElement[] ary = ninfo_.GetSubElement(_refDate);
                if (ary.Length >= 1) {
                    if (ary == null || ary.Length < 1) {
                        _dt = MainDoc.NullDate;
                    }
                    else if (ary[0].InnerText == "") {
                        _dt = MainDoc.NullDate;
                    }
                    else {
                        _dt = DateTime.Parse(ary[0].InnerText);
                    }
                }
                //--出版資料、識別--
                XmlNode nd_refDateType = null;
                // A missing refDateType child gives empty text; a present code is converted to
                // display text below when the schema defines it.
                if ((nd_refDateType = ninfo_.Element.SelectSingleNode("./refDateType", MainDoc.Doc.NamespaceManager)) == null) {
                    _sDateType = "";
                }
                else {
                    _sDateType = nd_refDateType.InnerText;
                }

                XXmlSchemaElement subXse = ninfo_.XSchemaElement.GetSubSchemaElement2(_refDateType);
                if (subXse != null) {
                    _sDateType = subXse.GetEnumDisplayFromCode(_sDateType);
                }
            }

            #region プロパティ

            [MyElementName(_PATH_refDate)]
            public DateTime refDate {
                get { return _dt; }
                set {
                    _dt = value;
                    //--出版資料、識別--
                    if (_subInfo != null && _bUpdateRealTime) {
                        MainDoc.Doc.f.UndoAddSavePoint();
                        // Only the first refDate child is written, with NullDate stored as empty
                        // text.
                        XmlElement[] ary = _subInfo.GetSubElement(_refDate);
                        if (ary.Length >= 1 && ary != null && ary.Length > 0) {
                            string s;
                            if (_dt == MainDoc.NullDate)
                                s = "";
                            else
                                s = _dt.ToString(MainDoc.DateFormat);

                            ary[0].InnerText = s;
                        }
                        MainDoc.Doc.f.UndoAddSavePoint();
                    }
                }
            }

            [MyElementName(_PATH_refDateType)]
            [TypeConverter(typeof(MyEnumConverter))]
            public string refDateType {
                get { return _sDateType; }
                set {
                    //--出版資料--
                    _sDateType = value;

                    //--出版資料、識別--
                    if (_subInfo != null && _bUpdateRealTime) {
                        MainDoc.Doc.f.UndoAddSavePoint();
                        // The display text is stored as its schema code when the schema defines
                        // refDateType, otherwise as it is.
                        XXmlSchemaElement subXse = _subInfo.XSchemaElement.GetSubSchemaElement2(_refDateType);
                        if (subXse == null) {
                            _subInfo.SetSubElementInnerText(_refDateType, _sDateType);
                        }
                        else {
                            _subInfo.SetSubElementInnerText(_refDateType, subXse.GetCodeFromEnumDisplay(_sDateType));
                        }
                        MainDoc.Doc.f.UndoAddSavePoint();
                    }
                }
            }

            #endregion

            public override string ToString() {
                // Each entry's summary text is empty here, unlike the citation wrapper, which
                // shows the date and type.
                return "";
            }

            /// <summary>
            /// Works like the citation version, but the rebuild happens under infoReg (the
            /// identAuth node) rather than pg.info. All old resRefDate elements are removed, then
            /// one is added per entry with refDateType written before refDate.
            /// </summary>
            public static void UpdateElements(PgBase pg, TreeXmlNodeInfo infoReg, 日付要素[] ary) {
                TreeXmlNodeInfo[] aryInfo = infoReg.GetSubInfo(_resRefDate.Split('/'));//出版資料
                if (aryInfo.Length > 0) {
                    aryInfo[0].Parent.Remove(aryInfo);
                }
                if (ary != null && ary.Length > 0) {
                    foreach (日付要素 r in ary) {
                        TreeXmlNodeInfo subInfo = infoReg.AddSubElement(_resRefDate);//出版資料
                        XXmlSchemaElement subXse = subInfo.XSchemaElement.GetSubSchemaElement2(_refDateType);
                        if (subXse == null) {
                            subInfo.SetSubElementInnerText(_refDateType, r._sDateType);
                        }
                        else {
                            subInfo.SetSubElementInnerText(_refDateType, subXse.GetCodeFromEnumDisplay(r._sDateType));
                        }
                        string s;
                        if (r._dt == MainDoc.NullDate)
                            s = "";
                        else
                            s = r._dt.ToString(MainDoc.DateFormat);
                        subInfo.SetSubElementInnerText(_refDate, s);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Time-period page with begin and end dates; assigning NullDate to either one clears that
    /// element.
    /// </summary>
    public class PgStartEndTime : PgBase {
        public const string _begin = "begin";
        [MyElementName(_begin)]
        public DateTime begin {
            get {
                return GetDate(_begin);
            }
            set {
                if (value == MainDoc.NullDate)
                    SetDateNull(_begin);
                else
                    SetDate(_begin, value);
            }
        }
        public const string _end = "end";
        [MyElementName(_end)]
        public DateTime end {
            get {
                return GetDate(_end);
            }
            set {
                if (value == MainDoc.NullDate)
                    SetDateNull(_end);
                else
                    SetDate(_end, value);
            }
        }
        public PgStartEndTime(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
            : base(doc, info, itemInfo) {
        }
    }
}
