/*
 * Exposes the child elements of one Data-section metadata XML element as property-grid properties,
 * each read from and written to that element through the PgBase helpers. Plain text items use
 * GetInnerText and SetInnerText with a child element name, and repeated items are read into
 * arrays. Coded items first look up the sub-schema for their element path. On read they turn each
 * stored code into its display name, and on write they hand the edited array and that schema to
 * the value type's UpdateElements. Several items defer to MyArrayConverter, which reads and writes
 * through the shared node info instead of the element text.
 */
using System.ComponentModel;  //BrowsableAttribute
using System.Windows.Forms;   //DialogResult 
using System.Xml;

namespace eMetaEdit2
{
    /// <summary>
    /// カスタムプロパティ Dataセキション直下の要素
    /// </summary>
    public class PgDataIdInfo: PgBase
	{
		#region 項目定義（Elementパスから）
		
		/// <summary>
		/// Element names relative to the Data element; PATH_useLimit joins two of them into the
		/// nested resConst/useLimit path used by the resConst property.
		/// </summary>
		internal const string _idCitation = "idCitation";
		internal const string _idAbs = "idAbs";
		internal const string _idPurp = "idPurp";
		internal const string _resConst = "resConst";
		internal const string _useLimit  ="useLimit";
		internal const string PATH_useLimit = _resConst + "/" + _useLimit;
		internal const string _dataLang = "dataLang";
		internal const string _dataChar = "dataChar";
		#endregion
		#region プロパティ
		/// <summary>
		/// idCitation	引用
		/// </summary>
		[MyElementName(_idCitation)]
		[Editor(typeof(JumpEditor), typeof(System.Drawing.Design.UITypeEditor))]
		
		public string idCitation
		{
			// Always returns an empty string and has no setter, so nothing is read from or written
			// to an idCitation element by this property.
			get{return "";}
		}
		
		/// <summary>
		/// idAbs	概要
		/// </summary>
		[MyElementName(_idAbs)]
		public string  idAbs{
			// Reads and writes the text of the direct idAbs child; idPurp below follows the same
			// pattern with its own name.
			get{return GetInnerText(_idAbs);}
			set{ SetInnerText(_idAbs, value);}
		}
		/// <summary>
		/// idPurp	目的
		/// </summary>
		[MyElementName(_idPurp)]
		public string idPurp{
			get{return GetInnerText(_idPurp);}
			set{ SetInnerText(_idPurp, value);}
		}
		/// <summary>
		/// idStatus 進捗状況の0..*
		/// 単一要素Elementにコードが記録されていても、編集しやすい表示名で返す
		/// </summary>
		[MyElementName("idStatus")]
		[TypeConverter(typeof(DefArrayConverter))]
		public MD_ProgressCode[] idStatus {
			get
			{
				var elementpath = _idStatus;
				// The sub-schema for this path holds the code list that maps each stored code to
				// the display name shown in the grid.
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				
				// One entry per idStatus element, so two stored elements give a two-item array and
				// none gives an empty array.
				var codes = GetInnerTextAry(elementpath);
				var ary = new MD_ProgressCode[codes.Length];
				for(int i = 0; i < codes.Length ; i++)
				{
					ary[i] = new MD_ProgressCode(xschem.GetEnumDisplayFromCode(codes[i]));
				}
				return ary;
			}
			set
			{
				var elementpath = _idStatus;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				// The edited values and the same schema go to the value type, so turning display
				// names back into codes happens there and not in this setter.
				MD_ProgressCode.UpdateElements(this, value, xschem);
			}
		}

		
		/// <summary>
		/// idPoC	作成者
		/// </summary>
		[MyElementName("idPoC")]
		[TypeConverter(typeof(MyArrayConverter))]
		public string idPoC{
			// Returns a display string built by the converter from the node info rather than the
			// element text; the setter passes the edited string back through the same converter.
			get{return MyArrayConverter.GetDisplayValue(info,_idPoC);}
			set{ MyArrayConverter.SetValue(info, value, _idPoC);}
		}
		/// <summary>
		/// graphOver	ブラウズグラフ
		/// </summary>
		
		[MyElementName("graphOver")]
		[TypeConverter(typeof(MyArrayConverter))]
		public string graphOver{
			get{return MyArrayConverter.GetDisplayValue(info,_graphOver);}
			set{ MyArrayConverter.SetValue(info, value, _graphOver);}
		}
		/// <summary>
		/// XmlPath:/metadata/Esri/DataProperties/itemProps/descKeys/keyword
		/// 補助ページ名：キーワード
		/// </summary>
		[MyElementName("descKeys")]
		[TypeConverter(typeof(MyArrayConverter))]
		public string descKeys{
			get{return MyArrayConverter.GetDisplayValue(info,_descKeys);}
			set{ MyArrayConverter.SetValue(info, value, _descKeys);}
		}
		/// <summary>
		/// resConst/useLimit	利用制限
		/// </summary>
		[MyElementName(PATH_useLimit)]
		[TypeConverter(typeof(DefArrayConverter))]
		[Editor(typeof(StringCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string[] resConst{
			get
			{
				// Selects every useLimit under every resConst, using the document's namespace
				// manager, and copies each inner text in document order; no match gives an empty
				// array.
				var useLimits = info.Element.SelectNodes(_resConst + "/" + _useLimit, MainDoc.Doc.NamespaceManager);
				var vals = new string[useLimits.Count];
				for(var i = 0; i < vals.Length; i++)
					vals[i] = useLimits[i].InnerText;
				return vals;
			}
			// Writes through the same nested path that the getter reads, so values read and
			// written stay on the same elements.
			set{ SetInnerTextAry(PATH_useLimit, value);}
		}
		/// <summary>
		/// 空間表現型要素
		/// データの空間表現型。一覧から選択することで入力できる。複数入力でき、任意入力である
		/// </summary>
		[TypeConverter(typeof(DefArrayConverter))]
		[MyElementName("spatRpType")]
		public 空間表現型要素[] spatRpType{
			get
			{
				var elementpath = _spatRpType;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				// Same read pattern as idStatus: each stored code is mapped to its display name
				// through the schema and wrapped in the value type.
				var codes = GetInnerTextAry(elementpath);
				var ary = new 空間表現型要素[codes.Length];
				for(int i = 0; i < codes.Length ; i++)
				{
					ary[i] = new 空間表現型要素(xschem.GetEnumDisplayFromCode(codes[i]));
				}
				return ary;
			}
			set
			{
				var elementpath = _spatRpType;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				
				空間表現型要素.UpdateElements(this, value, xschem);
			}
		}
		
		/// <summary>
		/// Static rather than const and declared after its use; static initializers run before any
		/// instance exists, so the properties above always see the assigned names.
		/// </summary>
		internal static string _spatRpType = "spatRpType";
		internal static string _dataScale = "dataScale";
		/// <summary>
		/// dataScale	内部縮尺
		/// </summary>
		[MyElementName("dataScale")]
		[TypeConverter(typeof(MyArrayConverter))]
		public string dataScale{
			get{return MyArrayConverter.GetDisplayValue(info,_dataScale);}
			set{ MyArrayConverter.SetValue(info, value, _dataScale);}
		}
		/// <summary>
		/// dataLang	データの言語
		/// </summary>
		[MyElementName(_dataLang)]
		[TypeConverter(typeof(DefArrayConverter))]
		public MD_LanguageCode[] dataLang{
			get
			{
				var elementpath = _dataLang;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				var codes = GetInnerTextAry(elementpath);
				var ary = new MD_LanguageCode[codes.Length];
				for(int i = 0; i < codes.Length ; i++)
				{
					ary[i] = new MD_LanguageCode(xschem.GetEnumDisplayFromCode(codes[i]));
				}
				return ary;
			}
			set
			{
				var elementpath = _dataLang;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				MD_LanguageCode.UpdateElements(this, value, xschem);
			}
		}
		/// <summary>
		/// dataChar	データの文字セット
		/// </summary>
		[MyElementName(_dataChar)]
		[TypeConverter(typeof(DefArrayConverter))]
		public MD_CharacterSetCode[] dataChar{
			get
			{
				var elementpath = _dataChar;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				var codes = GetInnerTextAry(elementpath);
				var ary = new MD_CharacterSetCode[codes.Length];
				for(int i = 0; i < codes.Length ; i++)
				{
					ary[i] = new MD_CharacterSetCode(xschem.GetEnumDisplayFromCode(codes[i]));
				}
				return ary;
			}
			set
			{
				var elementpath = _dataChar;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				MD_CharacterSetCode.UpdateElements(this, value, xschem);
			}
		}
		/// <summary>
		/// tpCat	主題分類
		/// </summary>
		[TypeConverter(typeof(DefArrayConverter))]
		[MyElementName("tpCat")]
		public 主題分類要素[] tpCat{
			get
			{
				var elementpath = _tpCat;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				var codes = GetInnerTextAry(elementpath);
				var ary = new 主題分類要素[codes.Length];
				for(int i = 0; i < codes.Length ; i++)
				{
					ary[i] = new 主題分類要素(xschem.GetEnumDisplayFromCode(codes[i]));
				}
				return ary;
			}
			set
			{
				var elementpath = _tpCat;
				var xschem = info.XSchemaElement.GetSubSchemaElement2(elementpath);
				主題分類要素.UpdateElements(this, value, xschem);
			}
		}
		/// <summary>
		/// dataExt	範囲
		/// </summary>
		[Description("データの空間的、時間的な範囲を入力します。複数入力でき、任意入力です。")]
		[MyElementName("dataExt")]
		[TypeConverter(typeof(MyArrayConverter))]
		public string dataExt{
			get{return MyArrayConverter.GetDisplayValue(info,_dataExt);}
			set{ MyArrayConverter.SetValue(info, value, _dataExt);}
		}
		#endregion
		/// <summary>
		/// Passes the document and both node infos to PgBase, whose helpers back every property
		/// read and write in this class.
		/// </summary>
		public PgDataIdInfo(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
			: base(doc, info, itemInfo)
		{
		}
		/// <summary>
		/// Element names for the coded and converter-backed properties above, initialised before
		/// any instance is created.
		/// </summary>
		internal static string _idStatus = "idStatus";
		internal static string _idPoC = "idPoC";
		internal static string _graphOver = "graphOver";
		internal static string _descKeys = "descKeys";
		internal static string _tpCat = "tpCat";
		internal static string _dataExt = "dataExt";
	}
}
