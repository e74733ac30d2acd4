/*
 * Wraps single code-list values as grid items that display their text. Each subclass ties its 値
 * property to one XML element and to an enum converter. UpdateElements turns a whole array of such
 * items back into codes and writes them as the element's repeated inner texts.
 */
using System;
using System.ComponentModel;

namespace eMetaEdit2
{
    /// <summary>
    /// 一覧から選択する値(コードリスト)の配列の1要素。表示文字列を持ち、配列ごとコードにしてXMLに書き戻す。
    /// </summary>
    [TypeConverter(typeof(DefExpandableObjectConverter))]
    public class コードリスト要素 : PgBase
    {
        /// <summary>
        /// Holds the display string, not the code. Conversion to a code happens only in
        /// UpdateElements.
        /// </summary>
        protected string _値 = "";

        /// <summary>
        /// プロパティのパスは、グリッドで選択中のテンプレートの要素からの相対パス。
        /// </summary>
        public コードリスト要素(string s)
            : base(MainDoc.Doc, ((PgBase)MainDoc.Doc.f.pg.SelectedObject).info, null)
        {
            // The base call requires the grid's SelectedObject to be a PgBase. Any other type
            // makes the cast throw, and null makes the info access throw NullReferenceException.
            _値 = s;
        }

        public override string ToString()
        {
            return _値;
        }

        /// <summary>
        /// xseの要素をすべて、配列の表示文字列をコードにしたもので作り直す。
        /// </summary>
        public static void UpdateElements(PgBase pg, コードリスト要素[] ary, XXmlSchemaElement xse)
        {
            // A null array yields a zero-length code array rather than an exception.
            string[] saCode = new string[ary == null ? 0 : ary.Length];
            for (int i = 0; i < saCode.Length; i++)
            {
                // A null display string is looked up as "", so GetCodeFromEnumDisplay never
                // receives null.
                saCode[i] = xse.GetCodeFromEnumDisplay(ary[i]._値 == null ? "" : ary[i]._値);
            }
            // The codes are passed in array order under the schema element's name.
            pg.SetInnerTextAry(xse.Name, saCode);
        }
    }

    /// <summary>メタデータの階層レベル(mdHrLv)</summary>
    public class 階層レベル要素 : コードリスト要素
    {
        /// <summary>
        /// The parameterless constructor starts with an empty value, and the string constructor
        /// takes a display string.
        /// </summary>
        public 階層レベル要素() : base("") { }
        public 階層レベル要素(string s) : base(s) { }
        [MyElementName(PgMetadata._mdHrLv), TypeConverter(typeof(MyEnumConverter))]
        public string 値 { get { return _値; } set { _値 = value; } }
    }

    /// <summary>識別情報の進捗状況(idStatus)</summary>
    public class MD_ProgressCode : コードリスト要素
    {
        public MD_ProgressCode() : base("") { }
        public MD_ProgressCode(string s) : base(s) { }
        [MyElementName("idStatus"), TypeConverter(typeof(MyEnumConverter))]
        public string 値 { get { return _値; } set { _値 = value; } }
    }

    /// <summary>識別情報の空間表現型(spatRpType)</summary>
    public class 空間表現型要素 : コードリスト要素
    {
        public 空間表現型要素() : base("") { }
        public 空間表現型要素(string s) : base(s) { }
        [MyElementName("spatRpType"), TypeConverter(typeof(MyEnumConverter))]
        public string 値 { get { return _値; } set { _値 = value; } }
    }

    /// <summary>識別情報のデータの言語(dataLang)</summary>
    public class MD_LanguageCode : コードリスト要素
    {
        public MD_LanguageCode() : base("") { }
        public MD_LanguageCode(string s) : base(s) { }
        [MyElementName(PgDataIdInfo._dataLang), TypeConverter(typeof(MyEnumConverter))]
        public string 値 { get { return _値; } set { _値 = value; } }
    }

    /// <summary>識別情報のデータの文字セット(dataChar)</summary>
    public class MD_CharacterSetCode : コードリスト要素
    {
        public MD_CharacterSetCode() : base("") { }
        public MD_CharacterSetCode(string s) : base(s) { }
        [MyElementName(PgDataIdInfo._dataChar), TypeConverter(typeof(MyEnumConverter))]
        public string 値 { get { return _値; } set { _値 = value; } }
    }

    /// <summary>識別情報の主題分類(tpCat)</summary>
    public class 主題分類要素 : コードリスト要素
    {
        public 主題分類要素() : base("") { }
        public 主題分類要素(string s) : base(s) { }
        [MyElementName("tpCat"), TypeConverter(typeof(MyEnumConverter))]
        public string 値 { get { return _値; } set { _値 = value; } }
    }
}
