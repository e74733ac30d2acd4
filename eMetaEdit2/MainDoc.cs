/*
 * Keeps the metadata document being edited together with its XML Schema and a dictionary loaded
 * from CSV, and provides the loading, saving, checking and lookup services built on them. The
 * constructor stores the instance in the static Doc field and fills the form's dd table from
 * dd.csv, so the static helpers here reach the live document and dictionary through Doc. Xml, Xsd
 * and NamespaceManager are created on first access, and the schema is read from the startup
 * folder. Saving and checking both swap the mdLang value to "jpn" before writing; checking
 * validates a pruned copy and adds rules the schema cannot express, translating element names in
 * messages through the dictionary. Coordinate conversion and template insertion change the tree
 * through TreeXmlNodeInfo and set its static bAddSubElementWithMinOccElement flag around their
 * inserts.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using BZ.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Specialized;
using System.IO;


namespace eMetaEdit2
{
	/// <summary>
	/// XMLドキュメントクラス
	/// </summary>
	public class MainDoc
    {
		#region プロパティ
		/// <summary>
		/// File name of the schema that LoadXsd reads from the startup folder; CreateXmlDocument
		/// also writes this name into the schemaLocation of a new document.
		/// </summary>
		public const string DefaultXsdFileName="JMP20_prototype_shortTag.xsd";
		/// <summary>
		/// Text form of the date used as the "no date" value; NullDate is parsed from it once.
		/// </summary>
		public const string NullDateText = "0001/01/01";

        /// <summary>
        /// Setting the file name also retitles the main form, so the form reference f must exist
        /// before the setter runs.
        /// </summary>
        public string DocumentFileName
        {
            get { return _DocumentFileName; }
            set
            {
                _DocumentFileName = value;
                // An empty name means an unsaved document, and the title shows only the project
                // title.
                if (_DocumentFileName == "")
                    f.Text = AppX.ProjectTitle;
                else
                {
                    // FileInfo is used only to take the bare file name: "C:\data\meta.xml" gives
                    // the title ProjectTitle + " -  meta.xml".
                    FileInfo fi = new FileInfo(_DocumentFileName);
                    f.Text = AppX.ProjectTitle + " -  " + fi.Name;
                }
            }
        }

        /// <summary>
        /// 編集中の文書ファイル名を調べ，binファイル名があれば真，無ければ偽を返す
        /// </summary>
        public bool IsDocumentFileName
        {
            // True only when the name is neither null nor empty, the same test that CheckXml uses
            // to decide whether to borrow the name for its temporary file.
            get
            {
                if (_DocumentFileName == null)
                    return false;
                if ( _DocumentFileName .Length < 1)
                    return false ;
                return true;
            }
        }


		/// <summary>
		/// スキーマチェック処理のみ１にすると内部でスキーマチェックを行い、正しくなければロードを行わない。
		/// 合格した場合は真が返る。
		/// </summary>
		public bool XsdCheck
		{
			get { return _XsdCheck; }
			set { _XsdCheck = value; }
		}
		/// <summary>
		/// XslT変換出力時のディファイルのファイル名
		/// </summary>
		public static string XsltOutputFileName
		{
			// The stylesheet that SaveXml applies to the outgoing document when the file exists;
			// when it is absent the document is saved as it is.
			get
			{
				System.Text.StringBuilder sb =new System.Text.StringBuilder(AppX.StartupFolder);
				sb.Append("\\JMP20toISO19139.xsl");
				return sb.ToString() ;
			}
		}

		/// <summary>
		/// XslT変換入力時のディファイルのファイル名
		/// </summary>
		public static string XsltInputFileName
		{
			// The stylesheet for the opposite direction, addressed in the same way from the
			// startup folder.
			get
			{
				System.Text.StringBuilder sb =new System.Text.StringBuilder(AppX.StartupFolder);
				sb.Append("\\ISO19139toJMP20.xsl");
				return sb.ToString() ;
			}
		}

		/// <summary>
		/// The qualified name "Metadata" in the JMP20 namespace, used to find the root element
		/// definition in the schema and to name the root of a new document.
		/// </summary>
		public static System.Xml.XmlQualifiedName RootElementName
		{ get { return _RootElement; } }
		/// <summary>
		/// ルートエレメント定義
		/// </summary>
		public System.Xml.Schema.XmlSchemaElement RootSchemaElement
		{ get { return Xsd.Elements[RootElementName ] as XmlSchemaElement ;} }
		/// <summary>
		/// ルートエレメント定義
		/// </summary>
		public XXmlSchemaElement RootXSchemaElement
		{ get { return new XXmlSchemaElement(RootSchemaElement ) ;} }

		/// <summary>
		/// Built once and then cached, so every later call returns the same manager that was made
		/// over the name table of the Xml document current at that first call.
		/// </summary>
		public System.Xml.XmlNamespaceManager NamespaceManager
		{
			get 
			{ 
				if (_NamespaceManager== null)
				{
					_NamespaceManager = new XmlNamespaceManager(this.Xml.NameTable);
					// Each prefix/namespace pair declared in the schema is registered, which lets
					// the relative XPath queries in this class resolve prefixed names.
					XmlQualifiedName [] atts = Doc.Xsd.Namespaces.ToArray();
					for (int i=0;i < atts.Length ;i++)
					{
						_NamespaceManager.AddNamespace(atts[i].Name ,atts[i].Namespace );
					}
				}
				return _NamespaceManager;
			}
		}

		/// <summary>
		/// Namespace of the root element and of the jmp20 prefix in the document that
		/// CreateXmlDocument builds.
		/// </summary>
		public static string XmlNameSpaceJmp20
		{ get { return "http://zgate.gsi.go.jp/ch/jmp/" ;} }

        /// <summary>
        /// 参照系情報の出版資料の日付。PgRefSysInfoの要素からの相対パス。
        /// </summary>
        public static string xsdName_PgRefSysInfo_citation_date_date
        { get { return "./" + PgRefSysInfo.日付要素._PATH_refDate; } }

        /// <summary>
        /// Pattern for dates written into the document, for example 2009-04-01.
        /// </summary>
        public static string DateFormat
        { get { return "yyyy-MM-dd"; } }


		/// <summary>
		/// メインフォームクラスへの参照
		/// </summary>
		public MainForm f
		{ get { return _f ;} }

		/// <summary>
		/// XSDドキュメント
		/// </summary>
		public System.Xml.Schema.XmlSchema  Xsd
		{
			// When loading fails, _xsd stays null, so each later access calls LoadXsd again and
			// shows its message again.
			get 
			{
				if (_xsd == null)
					LoadXsd();
				return _xsd; 
			}
		}

		/// <summary>
		/// XMLドキュメント
		/// </summary>
		public System.Xml.XmlDocument Xml
		{
            set { _xml = value; }
			// A document created here holds only the empty root element from CreateXmlDocument.
			get 
			{
				if (_xml == null)
					_xml=CreateXmlDocument() ;
				return _xml; 
			}
		}

        /// <summary>
        /// A new format object is returned on each access, so callers can change their copy without
        /// affecting others.
        /// </summary>
        public static GrapeCity.Win.Editors.NumberFormat NumberFormatForDicimal
        {
            get
            {
                // Twenty integer digits and eight decimal places, so a fraction is kept.
                return new GrapeCity.Win.Editors.NumberFormat("###################0.########", "", "", "-", "", "", "0");
            }
        }


		/// <summary>
		/// XMLドキュメント仕様文字コード
		/// </summary>
		public string  XmlEncoding
		{
			get 
			{
                // The first mdChar child of the root is read; when it is absent, the null node
                // makes GetMdChar2Encoding return "UTF-8".
                XmlNode n = Xml.DocumentElement.SelectSingleNode("./mdChar", Doc.NamespaceManager);
                return MainDoc.GetMdChar2Encoding(n);
			}
		}

		/// <summary>
		/// Created on first use and bound to this document.
		/// </summary>
		public MoveHistory MoveHistory
		{
			get 
			{ 
				if (_MoveHistory == null)
					_MoveHistory = new MoveHistory(this);
				return _MoveHistory ;
			}
		}
		#endregion

        #region メンバー変数
		/// <summary>
		/// Empty string rather than null means no file name; DocumentFileName and
		/// IsDocumentFileName both test for it.
		/// </summary>
		public string _DocumentFileName = "";
		/// <summary>
		/// Defaults to true; read and written only through XsdCheck.
		/// </summary>
		private bool _XsdCheck = true;
		/// <summary>
		/// Filled in lazily by the NamespaceManager property.
		/// </summary>
		private XmlNamespaceManager _NamespaceManager = null;
		private MainForm _f = null;
		private XmlSchema _xsd = null;
		private XmlDocument _xml = null;
		/// <summary>
		/// 移動履歴へのリンク
		/// </summary>
		private MoveHistory _MoveHistory = null;
        /// <summary>
        /// Cache of NAME to shortened JPATH pairs built the first time a validation message is
        /// translated; it is built once and never rebuilt, even if the dictionary changes.
        /// </summary>
        private ArrayList _alCheckXml_Elements = null;
        /// <summary>
        /// Set by the constructor; the static members of this class that use it need a MainDoc to
        /// have been constructed first.
        /// </summary>
        public static MainDoc Doc = null;
		/// <summary>
		/// ルート要素
		/// </summary>
		private static System.Xml.XmlQualifiedName _RootElement	=new XmlQualifiedName ("Metadata",XmlNameSpaceJmp20 );
		/// <summary>
		/// Parsed once when the type is initialised, from NullDateText.
		/// </summary>
		public static DateTime NullDate = System.DateTime.Parse(NullDateText);

        /// <summary>
        /// Links one kind of area (geographic box, bounding polygon or coordinate box) to the XPath
        /// of the identCode element that names its reference system.
        /// </summary>
        private class cRec
        {
            public enum Type { Unknown=0, 地理境界ボックス=1, 境界ポリゴン=2, 座標境界ボックス=3 }

            public Type _eType = Type.Unknown;
            public string _sPath = "";
            public cRec(Type eType, string sPath)
            {
                _eType = eType;
                _sPath = sPath;
            }
        }

        private class ElementInfoType
        {
            public string sNText = "";
            public int image = -1;
        }

        /// <summary>
        /// Two entries for each area kind: one under dataIdInfo/dataExt and one under
        /// dqInfo/dqScope/scpExt. SaveXml_CoordinateTransform visits them in this order.
        /// </summary>
        private static cRec[] cRecs = new cRec[]
                    {
                      new cRec(cRec.Type.地理境界ボックス, "./dataIdInfo/dataExt/GeoBndBox/exRefSys/identCode"),
                      new cRec(cRec.Type.地理境界ボックス, "./dqInfo/dqScope/scpExt/GeoBndBox/exRefSys/identCode"),

                      new cRec(cRec.Type.境界ポリゴン, "./dataIdInfo/dataExt/BoundPoly/exRefSys/identCode"),
                      new cRec(cRec.Type.境界ポリゴン, "./dqInfo/dqScope/scpExt/BoundPoly/exRefSys/identCode"),

                      new cRec(cRec.Type.座標境界ボックス, "./dataIdInfo/dataExt/CoordBndBox/exRefSys/identCode"),
                      new cRec(cRec.Type.座標境界ボックス, "./dqInfo/dqScope/scpExt/CoordBndBox/exRefSys/identCode"),
                    };

        #endregion

        #region コンストラクタ
        /// <summary>
        /// _f must be set before LoadCsvDD, because that method reaches the dictionary through
        /// f.dd.
        /// </summary>
        public MainDoc(MainForm f)
        {
            _f = f;
            // Any earlier instance stops being the one that the static helpers reach.
            Doc = this;

            // csvファイルから辞書データを取得
            LoadCsvDD();
        }

        /// <summary>
        /// Maps an mdChar code to an encoding name for the XML declaration, falling back to "UTF-8"
        /// when the node is missing, empty, not a number or outside the table.
        /// </summary>
        public static string GetMdChar2Encoding(XmlNode n)
        {
            // The table maps each three-digit code "001" to "029" to the case number used in the
            // switch below.
            System.Collections.Hashtable htData
                = new System.Collections.Hashtable(58 , 0.5f );
            htData.Add("001", 0);
            htData.Add("002", 1);
            htData.Add("003", 2);
            htData.Add("004", 3);
            htData.Add("005", 4);
            htData.Add("006", 5);
            htData.Add("007", 6);
            htData.Add("008", 7);
            htData.Add("009", 8);
            htData.Add("010", 9);
            htData.Add("011", 10);
            htData.Add("012", 11);
            htData.Add("013", 12);
            htData.Add("014", 13);
            htData.Add("015", 14);
            htData.Add("016", 15);
            htData.Add("017", 16);
            htData.Add("018", 17);
            htData.Add("019", 18);
            htData.Add("020", 19);
            htData.Add("021", 20);
            htData.Add("022", 21);
            htData.Add("023", 22);
            htData.Add("024", 23);
            htData.Add("025", 24);
            htData.Add("026", 25);
            htData.Add("027", 26);
            htData.Add("028", 27);
            htData.Add("029", 28);

            // Default used for a null node, empty text, a parse failure or a code with no table
            // entry.
            string sEncoding = "UTF-8";

            if (n != null && n.InnerText != null && n.InnerText.Length >= 1)
            {
                try
                {
                    // エンコードのコードが001～029のみ対象とする。
                    int num = int.Parse(n.InnerText);
                    // Normalises the number to three digits, so "23" and "023" both become "023",
                    // which selects case 22, "shift_jis". "30" gives "030", which is not in the
                    // table, so no case matches and UTF-8 stays.
                    string code = num.ToString("d3");
                    // A code with no entry makes the lookup return null, which matches no case; a
                    // negative number gives a string such as "-005" and is not found either.
                    switch (htData [code])
                    {
                        case 0: sEncoding = "ISO-10646-UCS-2"; break;
                        case 1: sEncoding = "ISO-10646-UCS-4"; break;
                        case 2: sEncoding = "UTF-7"; break;
                        case 3: sEncoding = "UTF-8"; break;
                        case 4: sEncoding = "UTF-16"; break;
                        case 5: sEncoding = "ISO-8859-1"; break;
                        case 6: sEncoding = "ISO-8859-2"; break;
                        case 7: sEncoding = "ISO-8859-3"; break;
                        case 8: sEncoding = "ISO-8859-4"; break;
                        case 9: sEncoding = "ISO-8859-5"; break;
                        case 10: sEncoding = "ISO-8859-6"; break;
                        case 11: sEncoding = "ISO-8859-7"; break;
                        case 12: sEncoding = "ISO-8859-8"; break;
                        case 13: sEncoding = "ISO-8859-9"; break;
                        case 14: sEncoding = "ISO-8859-10"; break;
                        case 15: sEncoding = "ISO-8859-11"; break;
                        case 16: sEncoding = "ISO-8859-12"; break;
                        case 17: sEncoding = "ISO-8859-13"; break;
                        case 18: sEncoding = "ISO-8859-14"; break;
                        case 19: sEncoding = "ISO-8859-15"; break;
                        case 20: sEncoding = "ISO-8859-16"; break;
                        case 21: sEncoding = "ISO-2022-JP"; break;
                        case 22: sEncoding = "shift_jis"; break;
                        case 23: sEncoding = "EUC-JP"; break;
                        case 24: sEncoding = "us-ascii"; break;
                        case 25: sEncoding = "EBCDIC"; break;
                        case 26: sEncoding = "ISO-2022-KR"; break;
                        case 27: sEncoding = "big5"; break;
                        case 28: sEncoding = "gb2312"; break;

                    }
                }
                catch (System.Exception)
                { }
            }

            return sEncoding;
        }

        /// <summary>
        /// csv辞書ファイルから辞書データを取得
        /// </summary>
        void LoadCsvDD()
        {
            // Rows are added to the dictionary table on the main form, which the lookup methods
            // below query.
            eMetaEdit2.dd dd = f.dd;
            string sExeFolder = Application.StartupPath;
            // Read from the application startup path. When the file is missing, the method returns
            // and the dictionary stays empty, so every lookup finds no rows.
            string sCsvFileName = sExeFolder + "\\dd.csv";

            // ファイルが存在するかどうかチェック
            if (System.IO.File.Exists(sCsvFileName) == false)
            {
                return ;
            }

            // ファイル読み込みストリーム作成
            FileStream fs = new FileStream(sCsvFileName,
                                            System.IO.FileMode.Open,
                                            System.IO.FileAccess.Read,
                                            System.IO.FileShare.ReadWrite);

            // 文字コードを指定する
            System.Text.Encoding enc =
                    System.Text.Encoding.GetEncoding("shift-jis");

            // 入力用テキスト作成
            StreamReader sr = new StreamReader(fs, enc);
            // A line whose first field is not an integer makes int.Parse throw; the finally block
            // still closes both streams, and the exception passes out of the constructor.
            try
            {

                string []sWks;

                // テキストファイル読み込みループ
                string sLin;
                while ((sLin = sr.ReadLine()) != null)
                {
                    // Columns are placed by position; a short line fills only the columns it has
                    // and leaves the rest at their defaults.
                    sWks = BZ.Text.XString.SplitCsv(sLin);
                    if (sWks.Length > 0)
                    {
                        eMetaEdit2.dd._dd_csvRow r = dd._dd_csv.New_dd_csvRow();
                        int nCols = sWks.Length ;

                        r.ID = int.Parse(sWks[0]);
                        if (nCols > 1) r.JNAME = sWks[1];
                        if (nCols > 2) r.NAME = sWks[2];
                        if (nCols > 3) r.JPATH = sWks[3];
                        if (nCols > 4) r.PATH = sWks[4];
                        if (nCols > 5) r.FIELD6 = sWks[5];
                        if (nCols > 6) r.FIELD7 = sWks[6];
                        if (nCols > 7) r.DEFAULTVALUE = sWks[7];

                        // Fields 9 and 10 (indexes 8 and 9) are not read into the row.
                        if (nCols > 10) r.FIELD11 = sWks[10];
                        if (nCols > 11) r.DESCRIPTION = sWks[11];
                        // A blank bitmap field becomes -1, the same "no image" value
                        // GetImageIndexFromPath returns when no row matches.
                        if (nCols > 12) r.BITMAPID = sWks[12] == "" ? -1 : int.Parse(sWks[12]);
                        // Only the exact text "1" marks a row read-only; any other value stores 0.
                        if (nCols > 13) r.READONLY = sWks[13] == "1" ? 1 : 0;
                        if (nCols > 14) r.TYPENAME = sWks[14];
                        if (nCols > 15) r.PATH2 = sWks[15];

                        dd._dd_csv.Rows.Add(r);
                    }
                }
            }
            finally
            {
                sr.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// 辞書検索式の文字列値をエスケープする
        /// </summary>
        private static string EscapeFilterValue(string s)
        {
            // Doubles single quotes so a value can sit inside a quoted DataTable.Select literal:
            // O'Neil becomes 'O''Neil'.
            if (s == null)
                return null;
            return s.Replace("'", "''");
        }

        /// <summary>
        /// Finds dictionary rows by bare element name, with no path; names repeated across paths
        /// return several rows in table order.
        /// </summary>
        public static dd._dd_csvRow[] GetDdCnvRowFromElement(string sElement)
        {
            dd dd = Doc.f .dd ;

            dd._dd_csvRow[] r
                = (dd._dd_csvRow[])dd._dd_csv.Select("NAME='" + EscapeFilterValue(sElement) + "'");

            return r;
        }

        /// <summary>
        /// 辞書レコードを取得
        /// </summary>
        public dd._dd_csvRow[] GetDdCnvRowFromPath(string sElementPath)
        {
            // 名前空間プレフィックスを除いたパスで引き当てる
            string[] saSteps = sElementPath.Split('/');
            // Rebuilds the path without namespace prefixes and without empty steps:
            // "/jmp20:Metadata//jmp20:mdContact" becomes "Metadata/mdContact".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string sStep in saSteps)
            {
                if (sStep.Length > 0)
                {
                    // Only the part after the last colon of a step is kept.
                    int i = sStep.LastIndexOf(':');
                    sb.Append('/');
                    if (i != -1)
                        sb.Append(sStep.Substring(i + 1));
                    else
                        sb.Append(sStep);
                }
            }

            // Drops the leading slash added before the first step; a path with no non-empty steps
            // leaves the builder empty, and Substring(1) throws.
            string sPath = sb.ToString().Substring(1);

            return GetDdCnvRowFromPath_2(sPath);
        }

        /// <summary>
        /// Exact match on the PATH column; the argument must already be in the prefix-free form
        /// that GetDdCnvRowFromPath produces.
        /// </summary>
        public dd._dd_csvRow[] GetDdCnvRowFromPath_2(string sElementPath)
        {
            // PATHで引当てる

            string sWhere = "PATH='" + EscapeFilterValue(sElementPath) + "'";

            dd dd = f.dd;
            dd._dd_csvRow[] r
                = (dd._dd_csvRow[])dd._dd_csv.Select(sWhere);

            return r;
        }

        /// <summary>
        /// Same lookup as GetDdCnvRowFromPath_2 but on the PATH2 column, and the path is used as
        /// given, without removing prefixes.
        /// </summary>
        public dd._dd_csvRow[] GetDdCnvRowFromPath2_2(string sElementPath)
        {
            // PATH2で引当てる

            string sWhere = "PATH2='" + EscapeFilterValue(sElementPath) + "'";

            dd dd = f.dd;
            dd._dd_csvRow[] r
                = (dd._dd_csvRow[])dd._dd_csv.Select(sWhere);

            return r;
        }

        /// <summary>
        /// エレメント名からコードを取得する
        /// </summary>
        public int GetCodeFromPath(string sElementPath)
        {
            // When several rows share a path, only the first row's value is used here and in the
            // lookups that follow.
            System.Data.DataRow[] r = GetDdCnvRowFromPath(sElementPath);
            // -1 means the path is not in the dictionary.
            if (r.Length < 1) return -1;

            return (int)r[0]["ID"];
        }

        /// <summary>
        /// エレメント名からガイド説明文字列を取得する
        /// </summary>
        public string GetGuideText(string sElement)
        {
            // Looked up by element name alone, unlike GetDescriptionFromPath, which reads the same
            // column by full path.
            System.Data.DataRow[] r = GetDdCnvRowFromElement(sElement);
            if (r.Length < 1) return null;

            return r[0]["DESCRIPTION"].ToString();
        }

        /// <summary>
        /// エレメント名から日本語名を取得する
        /// </summary>
        public string GetJNameFromPath(string sElementPath)
        {
            System.Data.DataRow[] r = GetDdCnvRowFromPath(sElementPath);
            if (r.Length < 1) return null;

            return r[0]["JNAME"].ToString();
        }

        /// <summary>
        /// エレメントのパスからイメージインデックスを取得する
        /// </summary>
        public int GetImageIndexFromPath(string sElementPath)
        {
            System.Data.DataRow[] r = GetDdCnvRowFromPath(sElementPath);
            if (r.Length < 1) return -1;

            // -1 when the path is unknown, and also when the row's bitmap field was blank.
            return (int)r[0]["BITMAPID"];
        }

        /// <summary>
        /// エレメントのパスから日本語パスを取得する
        /// </summary>
        public string GetJPathFromPath(string sElementPath)
        {
            System.Data.DataRow[] r = GetDdCnvRowFromPath(sElementPath);
            if (r.Length < 1) return null;

            return r[0]["JPATH"].ToString();
        }

        /// <summary>
        /// エレメントのパスから辞書上のガイド説明文字列を取得する
        /// </summary>
        public string GetDescriptionFromPath(string sElementPath)
        {
            System.Data.DataRow[] r = GetDdCnvRowFromPath(sElementPath);
            if (r.Length < 1) return null;

            return r[0]["DESCRIPTION"].ToString();
        }

        /// <summary>
        /// エレメントのパスから辞書上の読み取り専用フラグを調べる。
        /// 編集が可能な場合はfalseを返す。
        /// </summary>
        public bool IsReadOnlyFromPath(string sElementPath)
        {
            // READONLYフラグをチェック
            dd._dd_csvRow[] r = GetDdCnvRowFromPath(sElementPath);
            // A path not found in the dictionary counts as editable.
            if (r.Length < 1) return false;

            int n = r[0].READONLY;

            if (n == 1) return true;

            return false;
        }
        #endregion

        #region 座標変換メソッド
        /// <summary>
        /// For each reference-system identCode in cRecs that names the Tokyo datum, either as
        /// latitude/longitude "TD/(B,L)" or as a plane rectangular zone "TD/n(X,Y)", adds a sibling
        /// area element holding the same extent in JGD2000 together with a reference system from
        /// the JGD2000 template.
        /// </summary>
        internal void SaveXml_CoordinateTransform()
        {
            // 日本測地系の平面直角座標系の場合
            string sMatch = @"^TD/(?<num>([1-9]|1[0-9]))\(X,Y\)$";

            // Template whose content is loaded under each new exRefSys by InsertTemplate.
            string sTemplateJgd2000 = f.TemlateFolder + "\\日本測地系2000：緯度経度.xml";

            // Each path is evaluated from the root element of the current document, so both the
            // identification extents and the data-quality scope extents are visited.
            foreach (cRec o in cRecs)
            {
                XmlElement root = Xml.DocumentElement;
                XmlNodeList list = root.SelectNodes(o._sPath, Doc.NamespaceManager);
                foreach (XmlNode xn in list)
                {
                    // 第１段階，日本測地系の参照系かどうかを調べる
                    int nKind = -1;
                    // nKind 0 marks Tokyo latitude/longitude, 1 a Tokyo plane rectangular zone,
                    // and -1 anything else, which is left alone.
                    if (xn.InnerText != null)
                    {
                        // Spaces are removed first, so "TD / 9 (X, Y)" is read as "TD/9(X,Y)",
                        // which the pattern accepts with zone 9; zones 1 to 19 match, while
                        // "TD/0(X,Y)" and "TD/20(X,Y)" do not.
                        string sText = xn.InnerText.Replace(" ", "");
                        if (sText == "TD/(B,L)")
                        {
                            nKind = 0;
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(sText, sMatch) == true)
                        {
                            nKind = 1;
                        }
                        else
                        {
                            nKind = -1;
                        }
                    }

                    if (nKind == 0 || nKind == 1)
                    {
                        // 第２段階，地理図郭以下がすでに同じ系の編集値として存在するかどうかを調べる
                        XmlNode no1 = xn.ParentNode.ParentNode;
                        // no1 is the area element (two levels up from identCode) and no2 is the
                        // node right after it, which is where a converted copy made by an earlier
                        // save is expected.
                        XmlNode no2 = null, no3 = null;
                        if (no1 != null)
                        {
                            no2 = no1.NextSibling;  // 地理図郭以下
                            if (no2 != null)
                                no3 = no2.SelectSingleNode("./exRefSys/identCode", Doc.NamespaceManager);   // 地理図郭以下地理参照系
                        }

                        // A following sibling with the same name whose reference system is already
                        // "JGD2000/(B,L)" means the conversion was done before; skipping it stops
                        // every save from adding another copy.
                        if (no3 != null && no1.Name == no2.Name && no3.InnerText.Replace(" ", "") == "JGD2000/(B,L)")
                            continue;	// また地理図郭以下があるので処理しない

                        // 第３段階，日本測地系2000に変換して情報を格納
                        if (o._eType == cRec.Type.地理境界ボックス)
                        {
                            #region 処理
                            // The four bounds are read relative to identCode, two levels up in the
                            // area element.
                            XmlNode noS = xn.SelectSingleNode("../../southBL", Doc.NamespaceManager);
                            double dS = 0.0;
                            if (noS != null)
                            {
                                // A bound that is missing or not a number is used as 0.0.
                                try { dS = double.Parse(noS.InnerText); } catch (Exception) { }
                            }

                            XmlNode noW = xn.SelectSingleNode("../../westBL", Doc.NamespaceManager);
                            double dW = 0.0;
                            if (noW != null)
                            {
                                try { dW = double.Parse(noW.InnerText); } catch (Exception) { }
                            }

                            XmlNode noN = xn.SelectSingleNode("../../northBL", Doc.NamespaceManager);
                            double dN = 0.0;
                            if (noN != null)
                            {
                                try { dN = double.Parse(noN.InnerText); } catch (Exception) { }
                            }

                            XmlNode noE = xn.SelectSingleNode("../../eastBL", Doc.NamespaceManager);
                            double dE = 0.0;
                            if (noE != null)
                            {
                                try { dE = double.Parse(noE.InnerText); } catch (Exception) { }
                            }

                            double resultS = 0.0;
                            double resultW = 0.0;
                            double resultN = 0.0;
                            double resultE = 0.0;
                            // For latitude/longitude input, the south-west corner and the
                            // north-east corner are each shifted from the Tokyo datum to JGD2000
                            // as one point.
                            if (nKind == 0)
                            {
                                // 日本測地系緯度経度の数値を日本測地系2000に変換する。
                                Tky2JgdX.Convert.Tky2Jgd2kBL(dS, dW, false, ref resultS, ref resultW);
                                Tky2JgdX.Convert.Tky2Jgd2kBL(dN, dE, false, ref resultN, ref resultE);
                            }
                            else if (nKind == 1)
                            {
                                // 日本測地系平面直角座標系の場合
                                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(xn.InnerText.Replace(" ", ""), sMatch);
                                // The zone number captured by the named group "num" is passed to
                                // the plane-to-geographic conversion.
                                string sZone = match.Groups["num"].Value;
                                int n = int.Parse(sZone);
                                // The west and south values go in as the coordinate pair of one
                                // corner, and the results are written back into resultS and
                                // resultW; the next line does the same for the east and north
                                // corner.
                                Tky2JgdX.Convert.Xy2bl(Tky2JgdX.Convert.Ellip.BESSEL, (short)n, dW, dS, ref resultS, ref resultW);
                                Tky2JgdX.Convert.Xy2bl(Tky2JgdX.Convert.Ellip.BESSEL, (short)n, dE, dN, ref resultN, ref resultE);
                                // Xy2bl gives Tokyo-datum latitude/longitude: the datum change makes them JGD2000.
                                Tky2JgdX.Convert.Tky2Jgd2kBL(resultS, resultW, false, ref resultS, ref resultW);
                                Tky2JgdX.Convert.Tky2Jgd2kBL(resultN, resultE, false, ref resultN, ref resultE);
                            }

                            // From the identCode node, three Parent steps reach the node that
                            // contains the area element (identCode, then exRefSys, then the area
                            // element, then its container).
                            TreeXmlNodeInfo ti = f.TreeXml.GetInfo((XmlElement)xn);
                            ti = ti.Parent;
                            ti = ti.Parent;
                            ti = ti.Parent;

                            // The new box is added beside the old one under the same parent, which
                            // is the position the skip test above looks at on the next save.
                            TreeXmlNodeInfo tiN1 = ti.AddSubElement("GeoBndBox");
                            tiN1.SetSubElementInnerText("southBL", resultS.ToString());
                            tiN1.SetSubElementInnerText("westBL", resultW.ToString());
                            tiN1.SetSubElementInnerText("northBL", resultN.ToString());
                            tiN1.SetSubElementInnerText("eastBL", resultE.ToString());

                            // ここで地理図郭地理参照系
                            TreeXmlNodeInfo[] subRefSys = tiN1.GetSubInfo("exRefSys");
                            // A reference system already created with the new box is reused;
                            // otherwise one is added, and in either case the template replaces its
                            // content.
                            TreeXmlNodeInfo tiN1R = null;
                            if (subRefSys.Length > 0) tiN1R = subRefSys[0];
                            if (tiN1R == null)
                                tiN1R = tiN1.AddSubElement("exRefSys");

                            InsertTemplate(sTemplateJgd2000, tiN1R);
                            #endregion
                        }
                        else if (o._eType == cRec.Type.境界ポリゴン)
                        {
                            #region 処理
                            // Each point of the polygon's coordinate string is converted one by
                            // one, and the results are collected in alConverted in the original
                            // order.
                            BZ.Draw.XPoints nodes = new BZ.Draw.XPoints();
                            // Only the first exterior ring is converted; without one, or with
                            // empty text, nothing is added for this polygon.
                            XmlNode no = xn.SelectSingleNode("../../polygon/polygon/exterior/LinearRing/coordinates", Doc.NamespaceManager);
                            if (no != null)
                            {
                                if (no.InnerText != null && no.InnerText.Length > 0)
                                {
                                    AppX.DecimalXY[] points = AppX.CoordinatesToXY(no.InnerText);
                                    System.Collections.ArrayList alConverted = new System.Collections.ArrayList();
                                    if (nKind == 0)
                                    {
                                        // 日本測地系緯度経度の数値を日本測地系2000に変換する。
                                        for (int n = 0; n < points.Length; n++)
                                        {
                                            double dLon = 0.0;
                                            double dLat = 0.0;
                                            // Points are stored as x = longitude and y = latitude.
                                            // The converter takes latitude first and returns
                                            // latitude in dLat and longitude in dLon, so the new point
                                            // is built back as (dLon, dLat).
                                            Tky2JgdX.Convert.Tky2Jgd2kBL(Convert.ToDouble(points[n]._y), Convert.ToDouble(points[n]._x), false, ref dLat, ref dLon);
                                            alConverted.Add(new AppX.DecimalXY(Convert.ToDecimal(dLon), Convert.ToDecimal(dLat)));
                                        }
                                    }
                                    else if (nKind == 1)
                                    {
                                        // 日本測地系平面直角座標系の場合
                                        System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(xn.InnerText.Replace(" ", ""), sMatch);
                                        string sZone = match.Groups["num"].Value;
                                        int n = int.Parse(sZone);
                                        for (int i = 0; i < points.Length; i++)
                                        {
                                            double dLon = 0.0;
                                            double dLat = 0.0;
                                            Tky2JgdX.Convert.Xy2bl(Tky2JgdX.Convert.Ellip.BESSEL, (short)n, Convert.ToDouble(points[i]._x), Convert.ToDouble(points[i]._y), ref dLat, ref dLon);
                                            Tky2JgdX.Convert.Tky2Jgd2kBL(dLat, dLon, false, ref dLat, ref dLon);
                                            alConverted.Add(new AppX.DecimalXY(Convert.ToDecimal(dLon), Convert.ToDecimal(dLat)));
                                        }
                                    }

                                    // The same three Parent steps as for the geographic box reach
                                    // the container of the polygon.
                                    TreeXmlNodeInfo ti = f.TreeXml.GetInfo((XmlElement)xn);
                                    ti = ti.Parent;
                                    ti = ti.Parent;
                                    ti = ti.Parent;

                                    // The flag is cleared so that AddSubElement does not also
                                    // create the schema's required children; the finally block
                                    // sets it back to true even if an insert throws.
                                    try
                                    {
                                        //新規挿入にする場合は必ずfalseにした後に行う
                                        TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;

                                        // 変換した数値を格納
                                        TreeXmlNodeInfo ti2 = ti.AddSubElement("BoundPoly");
                                        // The converted points are written back as one coordinate
                                        // string through AppX.CoordinatesToString, the counterpart
                                        // of the CoordinatesToXY call used to read them.
                                        string sCoordinates = AppX.CoordinatesToString((AppX.DecimalXY[])alConverted.ToArray(typeof(AppX.DecimalXY)));
                                        // The path is passed as separate steps, so
                                        // SetSubElementInnerText can walk or create polygon,
                                        // polygon, exterior, LinearRing and coordinates under the
                                        // new BoundPoly.
                                        ti2.SetSubElementInnerText("polygon/polygon/exterior/LinearRing/coordinates".Split('/'), sCoordinates);

                                        // ここで地理図郭座標図幅地理参照系
                                        TreeXmlNodeInfo ti2R = ti2.AddSubElement("exRefSys");
                                        // The reference system here is always newly added, unlike
                                        // the geographic box branch, which may reuse one.
                                        InsertTemplate(sTemplateJgd2000, ti2R);
                                    }
                                    finally
                                    {
                                        TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
                                    }
                                }
                            }
                            #endregion
                        }
                        else if (o._eType == cRec.Type.座標境界ボックス)
                        {
                            #region 処理
                            // The coordinate box uses southCoord, westCoord, northCoord and
                            // eastCoord, read and converted as in the geographic box branch.
                            XmlNode noS = xn.SelectSingleNode("../../southCoord", Doc.NamespaceManager);
                            double dS = 0.0;
                            if (noS != null)
                            {
                                try { dS = double.Parse(noS.InnerText); } catch (Exception) { }
                            }

                            XmlNode noW = xn.SelectSingleNode("../../westCoord", Doc.NamespaceManager);
                            double dW = 0.0;
                            if (noW != null)
                            {
                                try { dW = double.Parse(noW.InnerText); } catch (Exception) { }
                            }

                            XmlNode noN = xn.SelectSingleNode("../../northCoord", Doc.NamespaceManager);
                            double dN = 0.0;
                            if (noN != null)
                            {
                                try { dN = double.Parse(noN.InnerText); } catch (Exception) { }
                            }

                            XmlNode noE = xn.SelectSingleNode("../../eastCoord", Doc.NamespaceManager);
                            double dE = 0.0;
                            if (noE != null)
                            {
                                try { dE = double.Parse(noE.InnerText); } catch (Exception) { }
                            }


                            // Results stay 0 if nKind is neither 0 nor 1, although only those two
                            // values reach this branch.
                            double resultS = 0;
                            double resultW = 0;
                            double resultN = 0;
                            double resultE = 0;
                            if (nKind == 0)
                            {
                                // 日本測地系緯度経度の数値を日本測地系2000に変換する。
                                Tky2JgdX.Convert.Tky2Jgd2kBL(dS, dW, false, ref resultS, ref resultW);
                                Tky2JgdX.Convert.Tky2Jgd2kBL(dN, dE, false, ref resultN, ref resultE);
                            }
                            else if (nKind == 1)
                            {
                                // 日本測地系平面直角座標系の場合
                                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(xn.InnerText.Replace(" ", ""), sMatch);
                                string sZone = match.Groups["num"].Value;
                                int n = int.Parse(sZone);
                                Tky2JgdX.Convert.Xy2bl(Tky2JgdX.Convert.Ellip.BESSEL, (short)n, dW, dS, ref resultS, ref resultW);
                                Tky2JgdX.Convert.Xy2bl(Tky2JgdX.Convert.Ellip.BESSEL, (short)n, dE, dN, ref resultN, ref resultE);
                                Tky2JgdX.Convert.Tky2Jgd2kBL(resultS, resultW, false, ref resultS, ref resultW);
                                Tky2JgdX.Convert.Tky2Jgd2kBL(resultN, resultE, false, ref resultN, ref resultE);
                            }

                            // Three Parent steps reach the container of the CoordBndBox, where the
                            // converted box is added.
                            TreeXmlNodeInfo ti = f.TreeXml.GetInfo((XmlElement)xn);
                            ti = ti.Parent;
                            ti = ti.Parent;
                            ti = ti.Parent;

                            try
                            {
                                //新規挿入にする場合は必ずfalseにした後に行う
                                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;

                                // The converted corners are stored as latitude/longitude JGD2000
                                // values in a new CoordBndBox element.
                                TreeXmlNodeInfo tiN1 = ti.AddSubElement("CoordBndBox");
                                tiN1.SetSubElementInnerText("southCoord", resultS.ToString());
                                tiN1.SetSubElementInnerText("westCoord", resultW.ToString());
                                tiN1.SetSubElementInnerText("northCoord", resultN.ToString());
                                tiN1.SetSubElementInnerText("eastCoord", resultE.ToString());

                                // ここで地理図郭座標図幅地理参照系
                                TreeXmlNodeInfo tiN1R = tiN1.AddSubElement("exRefSys");
                                InsertTemplate(sTemplateJgd2000, tiN1R);
                            }
                            finally
                            {
                                // Restored in finally, so later inserts elsewhere in the program
                                // again create required children.
                                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
                            }
                            #endregion
                        }
                    }
                }
            }
        }
        #endregion

        #region XMLシリアライズ
        /// <summary>
        /// XMLドキュメントを指定のXMLファイル名に保存する
        /// </summary>
        public bool SaveXml(string sFileName, System.Xml.XmlDocument xml_)
        {
        	
			// Saves xml_ to sFileName and returns true on success; on any failure it shows the
			// exception message, leaves mdLang as it was, and returns false.
			bool bSuccess = false;

			// The steps are in order: swap mdLang, fix the declaration, save (through XSLT when
			// possible), then restore mdLang. The catch performs the same restore, so the document
			// in the editor always ends with "日本語".
			try
			{
				// ０）保存する前に、"日本語"は"jpn"に変換する
				XmlReplace_mdLang(xml_, "日本語",  "jpn");

				// １）XmlDeclerationのencodingを文字セットに合わせて変更する。
				string sEncoding = this.XmlEncoding ;

				// When the declared encoding cannot be used to save, the file is written as
				// "shift-jis" instead; false, false means no message and no change to mdChar.
				if (XmlEncodingCheck(false, false) == false)
				{
					// Only the declaration for this save changes; mdChar in the document keeps its
					// code.
					sEncoding = "shift-jis";
				}

				// ここで変更
				XmlDeclaration dec = xml_.CreateXmlDeclaration("1.0", sEncoding, null);

				// ２）先頭ノードがXmlDeclarationならそれを書き換え
				XmlDeclaration oldDec = null;
				// Only the first declaration among the top-level nodes is replaced.
				foreach(XmlNode node in xml_.ChildNodes)
				{
					if (node is XmlDeclaration)
					{
						oldDec = (XmlDeclaration)node;
						break;
					}
				}
				// InsertAfter with a null reference node puts the new declaration first in the
				// document, where a declaration has to be.
				if (oldDec != null)
					xml_.ReplaceChild(dec, oldDec);
				else
					//なければ先頭に直接保存
					xml_.InsertAfter (dec,null);

				// Stays null when no stylesheet is found; the original document is then saved
				// instead.
				XmlDocument xml_s= null;

				  //３）XslT変換
				if (System.IO.File.Exists(XsltOutputFileName))
				{
					// The transform result is a new document; the original xml_ keeps its
					// structure apart from the mdLang swap.
					xml_s = BZ.XML.XXslTransform.Transform(xml_, XsltOutputFileName);
                        // The transformed document gets its own declaration with the same
                        // encoding, placed first.
                        XmlDeclaration dec2 = xml_s.CreateXmlDeclaration("1.0", sEncoding, null);
                        xml_s.InsertAfter(dec2, null);
                        // The transformed document is what goes to disk, not the edited one.
                        xml_s.Save(sFileName);
				}
				else
					xml_.Save(sFileName);

                //４）"日本語"は"jpn"で保存するので、文書を"日本語"に戻す
                XmlReplace_mdLang(xml_, "jpn",  "日本語");

				// Set only after the save and the mdLang restore have both finished.
				bSuccess = true;
			}
			catch(Exception ex)
			{
				// A failed save gives the document its "日本語" back too.
				XmlReplace_mdLang(xml_, "jpn",  "日本語");
				// The form is the owner of the message box, so it stays in front of the main
				// window.
				MessageBox.Show(f ,ex.Message,"XMLファイル保存",MessageBoxButtons.OK , MessageBoxIcon.Error );
			}

			return bSuccess;
        }

        /// <summary>
        /// Replaces the text of the root's first mdLang child only when it equals sOrg exactly; a
        /// document without mdLang, or with other text, is left alone.
        /// </summary>
        public static void XmlReplace_mdLang(System.Xml.XmlDocument xml_, string sOrg, string sRep)
        {
            // mdLangはチェックの前に置き換える
            XmlElement n_doc = xml_.DocumentElement;
            string s_mdLang = "./mdLang";
            // Uses the namespace manager of the current MainDoc even when xml_ is a clone or
            // another document.
            XmlNode no_mdLang = n_doc.SelectSingleNode(s_mdLang, MainDoc.Doc.NamespaceManager);

            XmlElement n_mdLang = no_mdLang as XmlElement;
            if (n_mdLang != null && n_mdLang.InnerText == sOrg)
            {
                n_mdLang.InnerText = sRep;
            }
        }

        #endregion
        #region CheckXml
        /// <summary>
        /// Overload for callers that do not need the checked copy.
        /// </summary>
        public bool CheckXml(string sErrTitle)
        {
            System.Xml.XmlDocument xmlChecked = null;
            return CheckXml(sErrTitle, out xmlChecked);
        }

        /// <summary>
        /// 編集中のXML文書がスキーマチェックに合格するか判断する
        /// 合格した場合は真が返る
        /// </summary>
        public bool CheckXml(string sErrTitle, out System.Xml.XmlDocument reXml_)
        {
            // Returns true only when schema validation and MyCheckXml both report nothing, showing
            // a pass message in that case and the log of messages otherwise.
            bool bRet =false;
            //出力するファイル名 
            string sFileName ="Check.xml";
            // With a file name such as "C:\data\meta.xml", the temporary file becomes
            // StartupFolder + "\~meta.xml"; without one it is "\~Check.xml".
            if (DocumentFileName != null && DocumentFileName.Length >0 )
            {	//メインウィンドウでファイル名を付けていた時
                FileInfo fi = new FileInfo (DocumentFileName );
                sFileName =fi.Name ;
            }

            // The copy is written to the startup folder under the document's own file name, or
            // "Check.xml" when there is none, after a "~" that keeps a document stored there from
            // being overwritten. The validator reads from a file, and the temporary file is
            // deleted afterwards.
            string s =AppX.StartupFolder +"\\~" +sFileName ;

            
            // A copy with empty elements removed is checked, so the document being edited is not
            // changed by the check.
            reXml_ =ReXml();
            // mdLangはチェックの前に置き換える
            XmlReplace_mdLang(reXml_, "日本語", "jpn");

            //スキーマの検証にファイルが必要
            reXml_.PreserveWhitespace =true ;
            // PreserveWhitespace keeps the text nodes the way they are, so the saved file holds
            // the copy's content as it is.
            reXml_.Save (s);

            // The validator works on the saved file; its Success flag and Log hold the result.
            BZ.XML.XLoadXml load = new BZ.XML.XLoadXml();
            load.ValidateOnly (s);
            // The rule checks run on the same pruned copy, which still has mdLang set to "jpn".
            StringCollection exces = MyCheckXml(reXml_);
            // Schema errors and rule messages both lead to one log window.
            if (load.Success == false || exces.Count > 0)
            {
                if (load.Success == false)
                {
                    // 辞書追加
                    CheckXml_ReCheckLog(load);
                }

                // Schema messages come first, already translated by CheckXml_ReCheckLog, and the
                // rule messages follow.
                load.Log.AddRange(BZ.Text.XString.ToArray(exces));
                // Forced to false so the log is shown as a failure even when only the rule checks
                // found something.
                load.Success = false;
                load.ShowLog(sErrTitle);
                bRet =false;
            }
            else
            {
                MessageBox.Show(f,"スキーマチェックをパスしました。", "XMLスキーマチェック", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                bRet =true;
            }

            //一時ファイルを削除する
            System.IO.File.Delete (s);

            // Delete runs only when no exception came before it, so a failed check can leave the
            // temporary file behind.
            return bRet;
        }

        /// <summary>
        /// XMLスキーマで正しいが場合によっては入力が不要な項目チェック
        /// </summary>
        internal static StringCollection MyCheckXml(System.Xml.XmlDocument xml_)
        {
            // エラーメッセージ
            StringCollection exces = new StringCollection();

            // Each block below adds a message for one rule that a schema-valid document may still
            // break; an empty collection means every rule is met.
            XmlElement n = xml_.DocumentElement;

            // 問合せ先
            // 個人名 組織名 役割名
            // どのいずれかが入力されていればOK
            {
                // These queries use no namespace manager, so they match only unprefixed elements
                // of the names given.
                XmlNodeList nl = n.SelectNodes("./mdContact");
                foreach (XmlNode no in nl)
                {
                    XmlNode no1 = no.SelectSingleNode("./rpIndName");
                    XmlNode no2 = no.SelectSingleNode("./rpOrgName");
                    XmlNode no3 = no.SelectSingleNode("./rpPosName");
                    // A contact passes when at least one of individual name, organisation name or
                    // position name has text; each failing contact adds its own copy of the
                    // message.
                    if (no1 == null || no1.InnerText == null || no1.InnerText.Length < 1)
                    {
                        if (no2 == null || no2.InnerText == null || no2.InnerText.Length < 1)
                        {
                            if (no3 == null || no3.InnerText == null || no3.InnerText.Length < 1)
                            {
                                exces.Add("'問合せ先'内では'個人名'、'組織名'、'役職名'のいずれかに値を設定してください。");
                            }
                        }
                    }
                }
            }

            // データ品質情報
            // 系譜 報告
            // 適用範囲のレベルがデータ集合なのに
            // 系譜・報告のどれも入力されてない場合はＮＧ
            {
                // For a quality scope level of "005", the quality entry needs a report element or
                // a lineage element; this test only checks that the element exists, not that it
                // has text.
                XmlNodeList nl = n.SelectNodes("./dqInfo");
                foreach (XmlNode no in nl)
                {
                    XmlNode no1 = no.SelectSingleNode("./dqScope/scpLvl");
                    if (no1 != null)
                    {
                        // Levels other than "005" are not checked by this rule.
                        if (no1.InnerText != null && no1.InnerText == "005")
                        {
                            // Either element is enough; the message is added once for each failing
                            // quality entry.
                            if (no.SelectSingleNode("./dqReport") == null && no.SelectSingleNode("./dataLineage") == null)
                            {
                                exces.Add("'データ品質情報/適用範囲/レベルが'データ集合'のとき、'データ品質情報'に'報告'、'系譜'のいずれかに値を設定してください。");
                            }
                        }
                    }
                }
            }

            // 適用範囲
            // 適用範囲記述
            // 適用範囲のレベルがデータ集合・シリーズ以外なのに
            // 適用範囲記述が入力されてない場合はＮＧ
            {
                // Levels "005" and "006" are exempt from needing a level description; any other
                // level needs one.
                XmlNodeList nl = n.SelectNodes("./dqInfo/dqScope");
                foreach (XmlNode no in nl)
                {
                    XmlNode no1 = no.SelectSingleNode("./scpLvl");
                    if (no1 != null)
                    {
                        if (no1.InnerText != null)
                        {
                            if (no1.InnerText != "005")
                            {
                                if (no1.InnerText != "006")
                                {
                                    // Only the presence of scpLvlDesc is tested; a scope with no
                                    // scpLvl at all is not checked.
                                    if (no.SelectSingleNode("./scpLvlDesc") == null)
                                    {
                                        exces.Add("'データ品質情報/適用範囲/レベルが'データ集合'か'シリーズ'以外のとき、'データ品質情報/適用範囲'の'レベル記述'に値を設定してください。");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // 識別情報/問合せ先
            // 個人名 組織名 役割名
            // どのいずれかが入力されていればOK
            {
                // Same one-of-three rule as for mdContact, applied to each contact inside the
                // identification information.
                XmlNodeList nl = n.SelectNodes("./dataIdInfo/idPoC");
                foreach (XmlNode no in nl)
                {
                    XmlNode no1 = no.SelectSingleNode("./rpIndName");
                    XmlNode no2 = no.SelectSingleNode("./rpOrgName");
                    XmlNode no3 = no.SelectSingleNode("./rpPosName");
                    if (no1 == null || no1.InnerText == null || no1.InnerText.Length < 1)
                    {
                        if (no2 == null || no2.InnerText == null || no2.InnerText.Length < 1)
                        {
                            if (no3 == null || no3.InnerText == null || no3.InnerText.Length < 1)
                            {
                                exces.Add("'識別情報/問合せ先'内では'個人名'、'組織名'、'役職名'のいずれかに値を設定してください。");
                            }
                        }
                    }
                }
            }

            // 階層レベル
            // 階層レベルの名称
            // 階層レベルが非空で階層レベルがデータ集合が入力でないとき
            // 階層レベルの名称が入力されてない場合はＮＧ
            // 入力されてる数をカウントして判定する。
            {
                // b005 records whether any hierarchy level is "005"; iCount counts levels that
                // have text.
                XmlNodeList nl = n.SelectNodes("./mdHrLv");
                bool b005 = false;		// データ集合フラグ
                int iCount = 0;//入力されてる数
                foreach (XmlNode no in nl)
                {
                    // Levels with empty text are not counted, so iCount < 1 means none were filled
                    // in.
                    if (no.InnerText != null && no.InnerText.Length >= 1)
                    {
                        if (no.InnerText == "005")
                        {
                            b005 = true;
                            iCount++;
                        }
                        else
                            iCount++;
                    }
                }

                // Without "005", any mdHrLv element, even an empty one, requires both a level name
                // and a parent identifier.
                if (b005 == false)
                {
                    if (nl.Count >= 1)
                    {
                        // Each requirement adds its own message, so a document can receive both.
                        XmlNode no1 = n.SelectSingleNode("./mdHrLvName", MainDoc.Doc.NamespaceManager);
                        if (no1 == null || no1.InnerText == null || no1.InnerText.Length < 1)
                        {
                            exces.Add("'階層レベル'が'データ集合'または未入力以外では'階層レベルの名称'に値を設定してください。");
                        }

                    }

                    if (nl.Count >= 1)
                    {
                        // An mdParentID that is present but empty fails in the same way as a
                        // missing one.
                        XmlNode no1 = n.SelectSingleNode("./mdParentID", MainDoc.Doc.NamespaceManager);
                        if (no1 == null || no1.InnerText == null || no1.InnerText.Length <= 0)
                        {
                            exces.Add("'階層レベル'が'データ集合'または未入力以外では'親識別子'に値を設定してください。");
                        }
                    }
                }

                // 識別情報
                // 地理境界ボックス 座標境界ボックス 地理識別子
                // 空間参照系情報
                // どのいずれかが入力されていればOK
                if (b005 == true || iCount < 1)
                {
                    // With "005" among the levels, or with no level filled in, the extent needs a
                    // geographic box, a coordinate box or a geographic identifier; a bounding
                    // polygon alone does not satisfy this rule.
                    bool bFound = false;
                    // Only presence is tested: an element with no content still counts as found.
                    string[] as0 = { "./dataIdInfo/dataExt/GeoBndBox", "./dataIdInfo/dataExt/CoordBndBox", "./dataIdInfo/dataExt/GeoDesc" };
                    foreach (string s0 in as0)
                    {
                        nl = n.SelectNodes(s0, MainDoc.Doc.NamespaceManager);
                        if (nl != null && nl.Count >= 1)
                        {
                            bFound = true;
                            break;
                        }
                    }

                    if (bFound == false)
                    {
                        exces.Add("'階層レベル'が'データ集合'または未入力のとき、'識別情報/範囲/水平要素'内では'地理境界ボックス'、'座標境界ボックス'、'地理識別子'のいずれかに値を設定してください。");
                    }

                    // 階層レベル
                    // 主題分類
                    // 階層レベルが非空で階層レベルがデータ集合が入力でないとき
                    // 主題分類が入力されてない場合はＮＧ
                    {
                        if (b005 == true || iCount < 1)
                        {
                            XmlNode no = n.SelectSingleNode("./dataIdInfo/tpCat", MainDoc.Doc.NamespaceManager);
                            if (no == null || no.InnerText == null || no.InnerText.Length < 1)
                            {
                                exces.Add("'階層レベル'が'データ集合'または未入力のとき、'識別情報/主題分類'に値を設定してください。");
                            }
                        }
                    }
                }

                // データ品質情報
                // 品質評価結果
                // 適合性の結果 定量的結果
                // どちらかが入力されていればOK
                {
                    // Each report needs a conformance result or a quantitative result; the loop
                    // stops at the first report that has neither, so the message appears at most
                    // once.
                    nl = n.SelectNodes("./dqInfo/dqReport");
                    foreach (XmlNode no in nl)
                    {
                        XmlNode no1 = no.SelectSingleNode("./ConResult");
                        XmlNode no2 = no.SelectSingleNode("./QuanResult");
                        if (no1 == null && no2 == null)
                        {
                            exces.Add("'データ品質情報/報告'が存在するとき、'データ品質情報/報告/品質評価結果'内では'適合性の結果'、'定量的結果'、のいずれかに値を設定してください。");
                            break;
                        }
                    }
                }
            }
            return exces;
        }

        /// <summary>
        /// Works on a deep clone, so removing empty elements does not touch the edited document or
        /// its tree.
        /// </summary>
        private System.Xml.XmlDocument ReXml()
        {
            System.Xml.XmlDocument retValue = (System.Xml.XmlDocument)Xml.Clone();
            System.Xml.XmlElement n = retValue.DocumentElement;

            // The root is pruned in place but never removed, because the result of this call is
            // ignored.
            ReXml_RemoveEmpty(n);
            return retValue ;
        }

        /// <summary>
        /// Removes, depth first, every child element whose text is empty after its own children
        /// were pruned, and returns whether el_ itself has no text. For
        /// &lt;a&gt;&lt;b/&gt;&lt;c&gt;x&lt;/c&gt;&lt;/a&gt;, b is removed and a is kept.
        /// </summary>
        private bool ReXml_RemoveEmpty(XmlElement el_)
        {
            // Removals are collected first and applied after the loop, because removing a child
            // while enumerating ChildNodes would disturb the enumeration.
            Stack stDel = new Stack(el_.ChildNodes.Count + 1);//削除用スタック

            XmlElement ch;
            // Only element children are visited; text and other nodes are never removed here.
            foreach (XmlNode n in el_.ChildNodes)
            {
                ch = n as XmlElement;
                if (ch != null && ReXml_RemoveEmpty(ch) == true)
                    stDel.Push(ch);
            }

            while (stDel.Count > 0)
            {
                el_.RemoveChild((XmlElement)stDel.Pop());
            }

            // InnerText ignores attributes, so an element that carries only attributes counts as
            // empty and is removed by its parent.
            if (el_.InnerText == null || el_.InnerText.Length < 1)
                return true;

            return false;
        }

        /// <summary>
        /// 不要なエラー文字列を削除して、辞書テーブルを用いて日本語に戻す
        /// </summary>
        private static void CheckXml_ReCheckLog_FromErrors(BZ.XML.XLoadXml load_)
        {
            // Rebuilds the log from the validator's Exceptions, one message for each error,
            // replacing the log it had.
            string sMsg = "";
            StringCollection sc = new StringCollection();
            // Each message is first translated with help from the error's path, then shortened,
            // then translated again by bare element name.
            foreach (BZ.XML.XLoadXml.ErrorInfo err in load_.Exceptions)
            {
                // 検証のエラーメッセージ中のエレメント名を日本語に置換
                sMsg = CheckXml_ReCheckLog_RepJPATH_FromError(err);
                // Falls back to the raw exception message if the translation returns null.
                if (sMsg == null)
                    sMsg = err._ex.Message;

                // 不必要なエラーメッセージの内容を削除
                if (sMsg.StartsWith("要素 "))
                {
                    // For a message starting with "要素 ", everything up to and including the first
                    // "。" is dropped and the rest is kept.
                    int n1 = sMsg.IndexOf('。');
                    if (n1 != -1)
                        sMsg = sMsg.Substring(n1 + 1);
                }

                // 辞書テーブルを用いてエレメント名を日本語に置換
                sMsg = CheckXml_ReCheckLog_RepJPATH_FromText(sMsg);
                // Messages that translate to null are left out of the log.
                if (sMsg != null)
                {
                    sc.Add(sMsg);
                }
            }
            // The translated messages replace the validator's original log.
            load_.Log = sc;

        }

        /// <summary>
        /// Finds every dictionary NAME that occurs as a word of the message. Each occurrence
        /// is replaced with the JPATH minus its first segment, e.g. "JMP2.0/問合せ先" gives "問合せ先".
        /// </summary>
        private static string CheckXml_ReCheckLog_RepJPATH_FromError(BZ.XML.XLoadXml.ErrorInfo er)
        {
            // er._ex.Message文字列中に手続きエレメント名があるかどうかを検索
            Hashtable ht = new Hashtable();
            foreach (eMetaEdit2.dd._dd_csvRow r in MainDoc.Doc.f.dd._dd_csv.Rows)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(er._ex.Message, @"\b" + System.Text.RegularExpressions.Regex.Escape(r.NAME) + @"\b"))
                {
                    if (ht[r.NAME] == null)
                        ht[r.NAME] = new System.Collections.ArrayList();
                    ((ArrayList)ht[r.NAME]).Add(r);
                }
            }

            // 見つかった手続きエレメント名を添付文書ファイルで使われているJPATH名に置換
            System.Text.StringBuilder sb =
                new System.Text.StringBuilder(er._ex.Message);
            foreach (System.Collections.DictionaryEntry ent in ht)
            {
                eMetaEdit2.dd._dd_csvRow r =
                    CheckXml_ReCheckLog_RepJPATH_SelectRow(ent, er);
                if (r != null)
                {
                    int n = r.JPATH.IndexOf('/');
                    string s = "";
                    if (n == -1)
                        s = r.JPATH;
                    else
                        s = r.JPATH.Substring(n + 1);

                    sb = new System.Text.StringBuilder(System.Text.RegularExpressions.Regex.Replace(sb.ToString(), @"\b" + System.Text.RegularExpressions.Regex.Escape((string)ent.Key) + @"\b", s));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Chooses which dictionary row gives the Japanese text for a name found in an error
        /// message, or null to leave the name unchanged.
        /// </summary>
        private static eMetaEdit2.dd._dd_csvRow CheckXml_ReCheckLog_RepJPATH_SelectRow(
                                System.Collections.DictionaryEntry ent_,
                                BZ.XML.XLoadXml.ErrorInfo er_)
        {
            // ent_.Key=手続を実施するエレメント名
            string s = (string)ent_.Key;
            ArrayList al = (ArrayList)ent_.Value;
            // Not reached by the caller, which only creates a list when adding a row to it.
            if (al.Count < 1)
                return null;

            // A name used by only one dictionary row needs no help from the error's path.
            if (al.Count == 1)
                return (eMetaEdit2.dd._dd_csvRow)al[0];

            // 検索した中のPATHに現在のエレメントのPATHが含まれているかチェック

            int n = er_._sPath.IndexOf(':');
            // The error path loses everything up to its first colon, so a path such as
            // "jmp20:Metadata/mdContact" becomes "Metadata/mdContact" before it is compared with
            // PATH.
            string s0 = "";
            if (n == -1)
                s0 = er_._sPath;
            else
                s0 = er_._sPath.Substring(n + 1);

            // The first row in dictionary order whose PATH starts with that path wins.
            foreach (eMetaEdit2.dd._dd_csvRow r2 in al)
            {
                if (r2.PATH.StartsWith(s0))
                    return r2;
            }
            // With no match the name is left in English in the message.
            return null;
        }

        /// <summary>
        /// 検証のエラーメッセージを辞書テーブルを用いて日本語に戻す
        /// </summary>
        private static string CheckXml_ReCheckLog_RepJPATH_FromText(string s_)
        {
            // The pair list is built on the first call and reused by every later call.
            if (Doc._alCheckXml_Elements == null)
            {
                Doc._alCheckXml_Elements = new ArrayList();
                foreach (eMetaEdit2.dd._dd_csvRow r in MainDoc.Doc.f.dd._dd_csv.Rows)
                {
                    // The "JMP2.0/" part is dropped, so "JMP2.0/問合せ先" becomes "問合せ先"; other JPATH
                    // values are used whole.
                    if (r.JPATH.StartsWith("JMP2.0/"))
                    {
                        Doc._alCheckXml_Elements.Add(new BZ.Tool.PairString
                            (r.NAME, r.JPATH.Substring("JMP2.0/".Length)));
                    }
                    else
                    {
                        Doc._alCheckXml_Elements.Add(new BZ.Tool.PairString
                            (r.NAME, r.JPATH));
                    }
                }
            }



            // ノード位置を解除
            string s1 = System.Text.RegularExpressions.Regex.Replace(s_,
                                @"\s*\(\d+\s*,\s*\d+\)\s+でエラーが発生しました。",
                                "");

            // 見つかった手続きエレメント名を添付文書ファイルで使われているJPATH名に置換
            System.Text.StringBuilder sb =
                new System.Text.StringBuilder(
                    System.Text.RegularExpressions.Regex.Replace(s1,
                        @"file:///.*/\S+.(xml|xmlsave)$",
                        ""));

            // Whole words only, so that a short NAME never changes part of a longer one or of a word.
            foreach(BZ.Tool.PairString ps in Doc._alCheckXml_Elements)
            {
                // Each pair runs in dictionary order on the text left by the previous one, so text
                // inserted by an earlier replacement can be changed again by a later pair.
                sb = new System.Text.StringBuilder(System.Text.RegularExpressions.Regex.Replace(sb.ToString(), @"\b" + System.Text.RegularExpressions.Regex.Escape(ps.first) + @"\b", ps.second));
            }

            return sb.ToString();
        }



        /// <summary>
        /// 不要な文字列を削除して、辞書テーブルを用いて日本語に戻す
        /// </summary>
        internal static void CheckXml_ReCheckLog(BZ.XML.XLoadXml load_)
        {
            // Called by CheckXml only after validation has failed; it rewrites load_.Log in place.
            CheckXml_ReCheckLog_FromErrors(load_);
        }
        #endregion
        #region XMLスキーマ
        /// <summary>
        /// XSDスキーマドキュメントをロードする
        /// 成功すれば真が返る
        /// </summary>
		public bool LoadXsd()
		{
			//起動フォルダに置いてあるXMLスキーマファイルのフルパスを取得する.

			if (_xsd != null)
				_xsd = null;

			// Reads DefaultXsdFileName from the startup folder; a missing file or a failed load
			// leaves _xsd null and returns false.
			string sFolder = AppX.StartupFolder;
			string sXsd = sFolder + "\\" + DefaultXsdFileName;

			// A missing file is reported in a message box instead of by an exception.
			if (System.IO.File.Exists(sXsd) == false)
			{
				MessageBox.Show(f, "スキーマファイル'"+ sXsd +"'が起動フォルダに見つかりません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// The loader is disposed when the block ends; the schema it produced is kept in
				// _xsd.
				using ( BZ .XML .XLoadSchema load = new BZ.XML .XLoadSchema ())
				{
                    load.Load(sXsd, true);
					// On failure the loader's log is shown in a modal window, and _xsd stays null.
					if (load.Success == false)
					{
						BZ.Tool.XFormLog fl = new BZ.Tool.XFormLog(BZ.Text.XString.ToArray (load.Log) );
						fl .ShowDialog();
					}
					else
						_xsd = load.Xsd ;
				}
			}

			// Every later use of Xsd will try to load again while _xsd stays null.
			if (_xsd == null)
				return false;

			// シリアライズ時のソートのためにsschema.Itemsに含まれる"mdExtInfo"要素を削除する。
			bool bRemoved=false;
			// Looks through the top-level schema items for the complex type MD_Metadata and
			// removes the mdExtInfo element from its content sequence.
			foreach(XmlSchemaObject n in this._xsd.Items)
			{
				XmlSchemaComplexType cType = n as XmlSchemaComplexType;
				if (cType != null &&  cType.Name == "MD_Metadata")
				{
					// Only a sequence content model is searched; any other content model leaves
					// the schema as it is.
					XmlSchemaSequence seq = cType.ContentTypeParticle as XmlSchemaSequence;
					if (seq != null)
					{
						foreach (XmlSchemaObject o in seq.Items )
						{
							XmlSchemaElement el = o as XmlSchemaElement ;
							if (el != null && el.Name == "mdExtInfo")
							{
								// The inner loop stops right after Remove, because the sequence
								// cannot be enumerated any further once it has changed.
								seq.Items.Remove(o);
								bRemoved =true;
								break;
							}
						}
					}
				}

				// Only the first MD_Metadata found is changed.
				if (bRemoved)
					break;
			}
            // True whenever the schema loaded, whether or not mdExtInfo was found and removed.
            return true;
		}
		#endregion

		/// <summary>
		/// Builds a document holding only an empty jmp20:Metadata root, with the jmp20, xlink and
		/// xsi namespaces and a schemaLocation that pairs the JMP20 namespace with the schema file.
		/// </summary>
		internal static XmlDocument CreateXmlDocument()
		{
			// A new document is built on each call; the Xml property keeps the one it receives.
			System.Xml.XmlDocument xml_ = new System.Xml.XmlDocument();

			//スキーマチェックをパスしない場合があるので、以下にMetadata要素だけを書いたXMLドキュメントを設定する。
			xml_.LoadXml(
					@"<?xml version=""1.0""  encoding=""utf-8""?>" +
						@"<jmp20:"+RootElementName.Name  +" xsi:schemaLocation=" +'"'+XmlNameSpaceJmp20 +" JMP20_prototype_shortTag.xsd" +'"'+ @" xmlns:jmp20=""http://zgate.gsi.go.jp/ch/jmp/"" xmlns:xlink=""http://www.w3.org/1999/xlink"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"""
						+@"></jmp20:Metadata>"       
						);

			// The declaration says utf-8; SaveXml replaces it with the encoding taken from mdChar.
			return  xml_;
		}

        /// <summary>
        /// mc２の文字セットから動かしているエンコードが対応しているか調べる
        /// </summary>
        internal bool XmlEncodingCheck(bool bErrMsgBox, bool bChangeShiftJis)
        {
            // Saves a document that holds only a declaration with the current XmlEncoding into
            // memory; failure of that save is taken to mean the encoding cannot be used.
            System.Xml.XmlDocument xmlTest = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration dec
                = xmlTest.CreateXmlDeclaration("1.0", this.XmlEncoding, null);
            // InsertAfter with a null reference node makes the declaration the document's first
            // node.
            xmlTest.InsertAfter(dec, null);
            System.IO.MemoryStream mst = new System.IO.MemoryStream();//出力結果のXMLドキュメント

            bool bRet = true;

            try
            {
                // Save writes using the encoding named in the declaration, so a name .NET cannot
                // resolve makes it throw.
                xmlTest.Save(mst);
            }
            catch (System.Exception)
            {
                // Every exception counts as an unusable encoding, whatever its cause.
                bRet = false;

                if (bErrMsgBox)
                {
                    // エンコードがサポートされていない場合のメッセージ

                    string sErr = string.Format("'{0}'はサポートされたエンコード名ではありません。出力後のファイルはShift_JISで保存されます。", this.XmlEncoding);
                    MessageBox.Show(f, sErr, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (bChangeShiftJis)
                {
                    // mdCharをShift_JISのコードに変更する
                    System.Xml.XmlNode no = Xml.DocumentElement.SelectSingleNode("./mdChar", Doc.NamespaceManager);

                    if (no != null && no.InnerText != null)
                    {
                        // "023" is the code that GetMdChar2Encoding maps to "shift_jis", so the
                        // next save declares an encoding that passes this check.
                        no.InnerText = "023";
                        // Tells the form that the node changed, so its display shows the new code.
                        this.f.UpdatedElement(no);
                    }
                }
            }
            finally
            {
                // The stream is closed on both paths; the content written to it is not kept.
                if (mst != null)
                    mst.Close();
            }

            return bRet;
        }

        /// <summary>
        /// Replaces the children of insInfo_ with the element tree read from the template file; the
        /// template's top element must match insInfo_ by complex type name or by element name.
        /// </summary>
        public void InsertTemplate(string sFileName_, TreeXmlNodeInfo insInfo_)
		{
			TreeXmlNodeInfo ti =null;
			// An empty file name makes no change and skips the refresh.
			if (sFileName_.Length > 0)
			{
				System.Xml.XmlTextReader tr;
						tr =  new System.Xml.XmlTextReader(sFileName_);
				// 外部エンティティは解決しない
				tr.XmlResolver = null;
				
				//新規挿入にする場合は必ずfalseにした後に行う
				TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
				try
				{
					//空白ノードはそのままにする
					tr.WhitespaceHandling = WhitespaceHandling.Significant;

					// Elements, end tags and text are copied; Read does not stop on attributes, so
					// template attributes are not copied into the tree.
					while (tr.Read())
					{
						switch (tr.NodeType)
						{
							case XmlNodeType.Element:// タグ: <item>
								// ti is null only for the template's first element, which is
								// matched with insInfo_ instead of being added.
								if (ti == null)
								{
									TreeXmlNodeInfo ti2 = insInfo_;
									// 保存したファイルの種類が合致しているか確認する
											string sName = tr.GetAttribute(MainForm._sComplexTypeAtrName);
									// When the template carries the complex-type attribute, the
									// type names are compared; otherwise the element names are.
									if  (sName != null)
									{
										// On a mismatch the method returns from inside the try:
										// the finally block still closes the reader, resets the
										// flag and clears Undo, but the final SelectPgBase call is
										// skipped.
										if (sName !=ti2.XSchemaElement.SchemaComplexType.Name)
										{
											string s ="このノードの位置には読み込めません。\r\n現在のノードのエレメント名:'{0}' スキーマエレメント名:{2}\r\n読み込もうとしているノードエレメント名 '{1}' スキーマエレメント名:{3}";
											s =string.Format(s, ti2.Element.Name,tr.Name,ti2.SchemaElement.Name,sName);

											MessageBox.Show(f, s, "テンプレート読み込み", MessageBoxButtons.OK, MessageBoxIcon.Error);
											return;
										}
									}
									else	
										if  (     tr.Name != ti2.Element.Name)
									{
										string s ="このノードの位置には読み込めません。\r\n現在のノード '{0}'\r\n読み込もうとしているノード '{1}'";
										s =string.Format(s,ti2.Element.Name ,tr.Name );

										MessageBox.Show(f, s,"テンプレート読み込み",MessageBoxButtons.OK,MessageBoxIcon.Error);
										return ;
									}
												
									// From here on ti tracks the tree position that matches the
									// reader's current element.
									ti =ti2 ;
									
											

									#region まずはすでにある要素は全て取る
									// まずTreeXmlInfoについているサブノードデータは全て除く
									TreeXmlNodeInfo[] subs =ti.GetSubInfo();
									// Existing children are removed before any template content is
									// added, so the result holds only what the template contains.
									if (subs.Length > 0)
										ti.Remove(subs);
									#endregion

								}
								else
								{
									//子P要素を追加
									TreeXmlNodeInfo ti2 =ti.AddSubElement(tr.Name);
									//子になる要素が空データでなければtiを付け替え
									if (!tr.IsEmptyElement)
										ti = ti2;

									
								}
								break;

							// XmlTextReader reports no end tag for an empty element, and ti was
							// not moved for one, so each end tag moves up exactly one level.
							case XmlNodeType.EndElement://終了タグ: </item>
								ti =ti.Parent ;
								break;

							// Text replaces the whole inner text of the current element; with
							// significant-whitespace handling, whitespace-only text between
							// elements is not reported as Text.
							case XmlNodeType.Text:
								ti.Element.InnerText = tr.Value;
								break;
							case XmlNodeType.Attribute://属性名: no属性値:NO.1
								break;
							default:
								break;
						}
					}
				}
				catch (Exception ex)
				{
					//例外処理
					MessageBox.Show(f ,ex.Message ,"テンプレート読み込み" ,MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				finally
				{
					//後片付け
					tr.Close();
					// The form's pg view is refreshed even after an error or a rejected template.
					f.pg .Refresh();
					// ここで 追加法を元に戻させる。
					TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
					// Undo history is cleared after every template load, including a rejected one.
					f.Undo.Clear ();

				}
				

				// Runs only when the template was read to its end or a read error was caught; it
				// passes the tree's current node to PgBase.SelectPgBase.
				PgBase.SelectPgBase(null,Doc ,f.TreeXml .CurInfo ,true);
			}
		}
	}
}
