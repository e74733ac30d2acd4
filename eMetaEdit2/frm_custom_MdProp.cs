/*
 * Four more property-grid pages over metadata XML, each bound to one node info and reading and
 * writing child elements by relative path. PgDataScale normalises scale numbers before storing
 * them and returns null for missing or empty values. PgDescKeys exposes a keyword type and a
 * keyword list. PgDistInfo rebuilds whole repeated subtrees: its array setters remove every
 * existing child of that name, then add one child per edited item while the static
 * minimum-occurrence flag on TreeXmlNodeInfo is switched off, restoring it in a finally block.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using System.Windows.Forms;
using System.Xml;

using Infragistics.Win.UltraWinTree;
using GrapeCity.Win.ElTabelle;
using GrapeCity.Win.Input;

namespace eMetaEdit2
{
    public class PgDataScale : PgBase
    {
        #region 項目定義（Elementパスから）
        internal const string _dataScale = "dataScale";
        internal const string _equScale = "equScale";
        internal const string _rfDenom = "rfDenom";
        internal const string _scaleDist = "scaleDist";
        internal const string _value = "value";
        /// <summary>
        /// Nested paths are relative to this node's element, for example scaleDist/value and
        /// scaleDist/uom/UnitOfMeasure/name.
        /// </summary>
        internal const string PATH_value = _scaleDist + "/" + _value;

        internal const string _uom = "uom";
        internal const string _UnitOfMeasure = "UnitOfMeasure";
        internal const string _name = "name";
        internal const string PATH_name = _scaleDist + "/" + _uom + "/" + _UnitOfMeasure + "/" + _name;
        internal const string _measurementType = "measurementType";
        internal const string PATH_measurementType = _scaleDist + "/" + _uom + "/" + _UnitOfMeasure + "/" + _measurementType;
        #endregion
        #region プロパティ
        /// <summary>
        /// equScale/rfDenom	等価縮尺(分母)
        /// </summary>
        [MyElementName(_equScale + "/" + _rfDenom)]
        public string rfDenom
        {
            get
            {
                // Reads equScale/rfDenom directly with the namespace manager; a missing node or
                // empty text returns null, so the grid shows a blank.
                var node = info.Element.SelectSingleNode(_equScale + "/" + _rfDenom, MainDoc.Doc.NamespaceManager);
                if (node == null || node.InnerText == null || node.InnerText.Length < 1)
                    return null;
                else
                    return node.InnerText;
            }
            set
            {
                if (value != null && value.Length >= 1)
                {
                    // Round-trips through Int32 to normalise the text, so "0500" is stored as
                    // "500"; text that is not an integer makes Convert.ToInt32 throw before
                    // anything is written. Null or empty input skips this and is passed on
                    // unchanged.
                    value = Convert.ToInt32(value).ToString();
                }
                // Writes along both path segments, equScale then rfDenom, under this node.
                info.SetSubElementInnerText(new string[] { _equScale, _rfDenom }, value);
            }
        }
        /// <summary>
        /// scaleDist/value	縮尺　0.00
        /// </summary>
        [MyElementName(PATH_value)]
        public string ScaleValue
        {
            get
            {
                var value = GetInnerText(_scaleDist + "/" + _value);
                if (value == null || value.Length < 1)
                    return null;
                else
                    return value;
            }
            set
            {
                if (value != null && value.Length >= 1)
                {
                    // Parses as decimal in the current culture, so "001.50" becomes "1.50" because
                    // decimal keeps its trailing zeros; unparsable text throws before SetInnerText
                    // runs.
                    value = decimal.Parse(value).ToString();
                }
                SetInnerText(PATH_value, value);
            }

        }
        /// <summary>
        /// scaleDist/uom/UnitOfMeasure/name	縮尺分母単位名称
        /// </summary>
		[TypeConverter(typeof(MyEnumConverter))]
		[MyElementName(PATH_name)]
        public string name
        {
            // Read and written through GetEnumText and SetEnumText rather than plain inner text,
            // matching the MyEnumConverter on this property, while measurementType below is plain
            // text.
            get{return GetEnumText(PATH_name);}
            set{SetEnumText(PATH_name, value);}
        }
        /// <summary>
        /// scaleDist/uom/UnitOfMeasure/measurementType	縮尺分母単位測定規模
        /// </summary>
        [MyElementName(PATH_measurementType)]
		public string measurementType{
			get{return GetInnerText(PATH_measurementType);}
			set{SetInnerText(PATH_measurementType, value);}
		}

        #endregion
        public PgDataScale(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
            : base(doc, info, itemInfo)
        {
        }
    }

    /// <summary>
    /// DataProperties/itemProps/descKeys
    /// 記述的なキーワード
    /// </summary>
    public class PgDescKeys:PgBase
    {
        /// <summary>
        /// /descKeys/keyTyp
        /// 記述的なキーワードのキーワードの型
        /// </summary>
        internal static string _descKeys = "descKeys";
        [Category("識別情報/記述的なキーワード")]
        [Description("キーワードの型。キーワードに対する型を一覧から選択します。任意入力です。")]
        [MyElementName("keyTyp")]
        [TypeConverter(typeof(keyTypConverter))]
        public string keyTyp{
			// _keyTyp is a static field declared further down; it is initialised before any
			// instance exists, so the name is set whenever this runs.
			get{return GetEnumText(_keyTyp);}
			set{SetEnumText(_keyTyp, value);}
		}
        internal static string _keyword = "keyword";
        /// <summary>
        /// descKeys/keyword
        /// 記載的なキーワード：キーワード
        /// </summary>
        [MyElementName("keyword")]
        [Editor(typeof(StringCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter (typeof(DefArrayConverter))]
        public string[] keyword{
			// Each keyword child becomes one array item, and the setter writes the array back
			// through SetInnerTextAry under the same name.
			get{return GetInnerTextAry(_keyword);}
			set{SetInnerTextAry(_keyword, value);}
		}
        internal static string _keyTyp = "keyTyp";
        public PgDescKeys(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
            : base(doc, info, itemInfo)
        {
        }
    }

    public class PgDistInfo : PgBase
    {
        public const string _distFormat = "distFormat";
        internal const string _formatName = "formatName";
        internal const string _formatVer = "formatVer";
        /// <summary>
        /// Identification/ distInfo/distFormat/distTranOps
        /// 配布情報/配布フォーマット/交換任意選択
        /// </summary>
        internal const string _distTranOps = "distTranOps";
        /// <summary>
        /// /DataProperties/itemProps/distInfo/distFormat
        /// 配布情報／配布フォーマット
        /// </summary>
        [Category("配布情報")]
        [MyElementName(_distFormat)]
        [Description("データを配布する際のデータフォーマットに関する情報を入力します。複数入力でき、必須入力です。")]
        [TypeConverter(typeof(DefArrayConverter))]
        public 配布形式要素[] distFormat
        {
            get
            {
                // Each distFormat child becomes one item that carries its node info plus its
                // formatName and formatVer texts.
                var infos = info.GetSubInfo(_distFormat);
                var formatNames = new 配布形式要素[infos.Length];
                for(var i = 0; i < infos.Length; i++)
                {
                    var formatName = infos[i].GetSubElementInnerText(_formatName);
                    var formatVer = infos[i].GetSubElementInnerText(_formatVer);
                    formatNames[i] = new 配布形式要素(infos[i], formatName, formatVer);
                }
                return formatNames;
            }
            set
            {
                // All existing distFormat children are removed first, so the edited array replaces
                // them entirely and an empty array leaves none.
                var rem_infos = info.GetSubInfo(_distFormat);
                info.Remove(rem_infos);
                // This flag is static and shared by every TreeXmlNodeInfo; it is off only during
                // these adds, and the finally block sets it back to true even if an add throws.
                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
                try
                {
                    foreach(var f in value)
                    {
                        var new_info = info.AddSubElement(_distFormat);
                        // Only the name and version of each item are written into the new child;
                        // other content of a removed distFormat is not carried over.
                        new_info.SetSubElementInnerText(_formatName, f.交換形式名称);
                        new_info.SetSubElementInnerText(_formatVer, f.版);
                    }
                }
                finally
                {
                    TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
                }
            }
        }

        /// <summary>
        /// distInfo/distFormat/distTranOps
        /// 交換任意選択のリスト（多重）
        /// </summary>
        [MyElementName(_distTranOps)]
        [TypeConverter (typeof(DefArrayConverter))]
        [Category("配布情報")]
        public 交換任意選択要素[] distTranOps
        {
            get
            {
                var infos = info.GetSubInfo(_distTranOps);
                var tranOps = new 交換任意選択要素[infos.Length];
                for(var i = 0; i < infos.Length; i++)
                {
                    // Each item is built from its own node info, unlike distFormat, which also
                    // passes the extracted texts.
                    tranOps[i] = new 交換任意選択要素(infos[i]);
                }
                return tranOps;
            }
            set
            {
                var rem_infos = info.GetSubInfo(_distTranOps);
                info.Remove(rem_infos);
                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
				try{
		            foreach(var distTranOp in value)
		            {
		                // An undo save point is taken before and after each child is added and
		                // filled, so every item's addition is bracketed on its own.
		                MainDoc.Doc.f.UndoAddSavePoint();
		                var new_info = info.AddSubElement(_distTranOps);
		                // The item writes its own fields into the freshly added child.
		                distTranOp.ToInfo(new_info);
		                MainDoc.Doc.f.UndoAddSavePoint();
		            }
				}finally{
					TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
				}
            }
        }


        public PgDistInfo(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
            : base(doc, info, itemInfo)
        { }

        public override string ToString()
        {
            // Calls both getters, so each call re-reads the XML; for example, two formats and no
            // options give the counts 2 and 0.
            return string.Format("(配布形式は{0}件、交換任意選択は{1}件のデータが登録されています。)", this.distFormat.Length, this.distTranOps.Length);
        }
        
    }
}
