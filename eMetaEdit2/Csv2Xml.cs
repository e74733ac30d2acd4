/*
 * Turns a Shift-JIS CSV file into one XML metadata document per data record. LoadData must run
 * first: it fills the record path row, holding one element path per column, and the list of record
 * lines, from either a row-per-record or a column-per-record layout. CreateXml then walks each
 * column's path, creating numbered elements under the root as needed and setting the cell text.
 * WriteFile and GetFileName each rebuild the document from the same record index. Whether the
 * header template exists in the startup folder picks the mode, which decides the starting document
 * and the element names read for character set and file identifier.
 */
using System;
using System.Text;
using System.Xml;
using BZ.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;
using System.Xml.Schema;
using BZ.Collections;

namespace eMetaEdit2
{
    public class Csv2Xml
    {
        internal enum EMode
        {
            OLD,
            EX,
        }

        MainDoc _doc = null;
        String _sCSV;

        /// <summary>
        /// One CSV line per record in read order; Count and the index arguments of CreateXml,
        /// WriteFile and GetFileName are positions in this list.
        /// </summary>
        StringCollection _scCsv = new StringCollection();
        /// <summary>
        /// Comma-separated element paths, one per column, paired by position with the values of
        /// each record.
        /// </summary>
        string _sRecPath;
        string[] _PathItems = null;

        /// <summary>
        /// Checked on every read: EX whenever the header template file exists, otherwise OLD, so
        /// adding or removing that file switches behaviour without a restart.
        /// </summary>
        internal static EMode MODE
        {
            get
            {
                if (File.Exists(Csv2Xml.DefXmlHeader))
                {
                    return EMode.EX;
                }
                else
                {
                    return EMode.OLD;
                }
            }
        }


        public int Count
        {
            get { return _scCsv.Count; }
        }

        public Csv2Xml(string sCSV)
        {
            _sCSV = sCSV;
            _doc = MainDoc.Doc;
        }

        /// <summary>
        /// Returns false after showing an error box when the file has no usable data; a missing or
        /// unreadable file throws instead, and the reader is still closed.
        /// </summary>
        public bool LoadData(bool bRotate)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(_sCSV, 
                    Encoding.GetEncoding("shift-jis"));

                // Rotated layout stores one record per column: for rows "p1,n1,a,b" and
                // "p2,n2,c,d" the record path becomes the joined p1 and p2, and the two records
                // are the joined a,c and b,d.
                if (bRotate)
                {
                    string sLine;
                    int iPosLen = -1;
                    StringCollection keyList = new StringCollection();
                    System.Collections.Hashtable ht = new System.Collections.Hashtable();

                    while ((sLine = sr.ReadLine()) != null)
                    {
                        string[] values = XString.SplitCsv(sLine);

                        // Rows with fewer than three columns are skipped entirely, contributing
                        // neither a path nor values.
                        if (values.Length >= 3)
                        {
                            if (iPosLen == -1)
                            {
                                // The first qualifying row fixes the number of records; a later
                                // shorter row's missing columns are read as empty, and a longer
                                // row's extra columns are dropped.
                                iPosLen = values.Length;
                            }

                            keyList.Add(values[0]);

                            // Column 1 is never read; columns from index 2 each gather one value
                            // per qualifying row, keyed by column index in the hashtable.
                            for (int i = 2; i < iPosLen; i++)
                            {
                                if (ht[i] == null)
                                {
                                    ht[i] = new StringCollection();
                                    ((StringCollection)ht[i]).Add(i < values.Length ? values[i] : "");
                                }
                                else
                                {
                                    ((StringCollection)ht[i]).Add(i < values.Length ? values[i] : "");
                                }
                            }
                        }
                    }

                    // The first cell of each qualifying row becomes one path, so paths and record
                    // values stay aligned row for row.
                    _sRecPath = XString.CombineCsv2(
                        XString.ToArray(keyList));

                    for (int i = 2; i < iPosLen; i++)
                    {
                        if (ht[i] != null)
                        {
                            StringCollection sc = (StringCollection)ht[i];
                            string[] vs = XString.ToArray(sc);

                            // Columns that XString.IsBlank reports as blank produce no record, so
                            // empty trailing columns do not create documents.
                            if (!XString.IsBlank(vs, true, true))
                            {
                                _scCsv.Add(XString.CombineCsv2(
                                    vs));
                            }
                        }
                    }
                }
                else
                {
                    string sLine;
                    sLine = sr.ReadLine();

                    if (sLine == null || sLine.Length < 1)
                    {
                        MainDoc.Doc.f.MsgBox(
                            "CSVの1行目(XMPLパス)を読み込めません。",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        return false;
                    }

                    _sRecPath = sLine;

                    sLine = sr.ReadLine(); // 読み飛ばし

                    if (sLine == null)
                    {
                        MainDoc.Doc.f.MsgBox(
                            "CSVの2行目(日本語エレメント名)を読み込めません。",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        return false;
                    }

                    // Clears earlier records so loading again does not append to the previous
                    // file's data.
                    _scCsv.Clear();

                    while ((sLine = sr.ReadLine()) != null)
                    {
                        _scCsv.Add(sLine);
                    }
                }
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

            // Applies to both layouts: with no record at all the load fails, even when the path
            // row was read.
            if (_scCsv.Count < 1)
            {
                MainDoc.Doc.f.MsgBox(
                    "3行目以降のデータがありません。",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return false;
            }

            return true;
        }

        public void WriteFile(int index, string sFileName)
        {
            // Builds the document again from the stored CSV line, so edits made to an earlier
            // CreateXml result are not saved here.
            XmlDocument xmlDoc = CreateXml(index);

            string sEncoding = "UTF-8";

            // The encoding comes from the character set element, whose name and namespace differ
            // by mode; GetMdChar2Encoding maps that node to an encoding name.
            if (MODE == EMode.EX)
            {
                XmlNamespaceManager nsmgr = GetNamespaceManager(xmlDoc);

                XmlNode nodeChar = xmlDoc.DocumentElement.SelectSingleNode(
                    "./jmp20:characterSet", nsmgr);

                sEncoding = MainDoc.GetMdChar2Encoding(nodeChar);
            }
            else
            {
                XmlNode nodeChar = xmlDoc.DocumentElement.SelectSingleNode(
                    "./mdChar");

                sEncoding = MainDoc.GetMdChar2Encoding(nodeChar);
            }

            // The declaration's encoding is what XmlDocument.Save uses when writing the file, so
            // it must be set before saving.
            XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0",
                sEncoding,
                null);

            XmlDeclaration decOld = null;

            // 古い<?xml ... ?>を削除
            foreach (XmlNode node in xmlDoc.ChildNodes)
            {
                if (node is XmlDeclaration)
                {
                    decOld = (XmlDeclaration)node;
                    break;
                }
            }

            if (decOld != null)
            {
                xmlDoc.ReplaceChild(dec, decOld);
            }
            else
            {
                // A null reference node makes InsertAfter place the declaration first among the
                // document's children, where a declaration must be.
                xmlDoc.InsertAfter(dec, null);
            }

            xmlDoc.Save(sFileName);
        }

        public string GetFileName(int index)
        {
            string sResult = "";

            // Rebuilds the full document just to read the identifier, so the name always reflects
            // the current record data.
            XmlDocument xmlDoc = CreateXml(index);

            XmlNode node = null;
            
            if (MODE == EMode.EX)
            {
                XmlNamespaceManager nsmgr = GetNamespaceManager(xmlDoc);

                node = xmlDoc.DocumentElement.SelectSingleNode(
                    "jmp20:fileIdentifier", nsmgr);
            }
            else
            {
                node = xmlDoc.DocumentElement.SelectSingleNode(
                    "./mdFileID");
            }

            if (node != null)
            {
                if (node.InnerText != null && node.InnerText.Length >= 1)
                {
                    // Compared in lower case so "ABC.XML" keeps its name while "ABC" becomes
                    // "ABC.xml"; an absent or empty identifier gives "".
                    string s = node.InnerText.ToLower();

                    if (s.EndsWith(".xml"))
                    {
                        sResult = node.InnerText;
                    }
                    else
                    {
                        sResult = node.InnerText + ".xml";
                    }
                }
            }
            
            return sResult;
        }

        public XmlDocument CreateXml(int index_)
        {
            string sData = _scCsv[index_];

            string[] recPath = PathItems;
            string[] values = XString.SplitCsv(sData);

            // Uses the shorter of the path row and the record, so extra columns on either side are
            // ignored.
            int len = recPath.Length;

            if (len > values.Length)
            {
                len = values.Length;
            }

            XmlDocument xmlDoc = CreateXmlDocument();

            for (int i = 0; i < len; i++)
            {
                // For "/root[1]/meta[1]/id[2]" the leading slash is dropped and the first segment
                // is skipped, because it stands for the existing document element.
                string[] ps = recPath[i].Substring(1).Split('/');
                int pc = ps.Length;

                XmlElement parentElem = xmlDoc.DocumentElement;

                for (int j = 1; j < pc; j++)
                {
                    int index_brr = ps[j].LastIndexOf('[');
                    int last_brr = ps[j].LastIndexOf(']');

                    string eleName = ps[j].Substring(0, index_brr);
                    // The bracketed number is 1-based, so it is decremented to compare with the
                    // 0-based count of same-named siblings.
                    int number = int.Parse(ps[j].Substring(index_brr + 1, last_brr - index_brr - 1));

                    number--;

                    int enumerator = -1;
                    XmlElement node = null;

                    // Counts existing child elements with the same local name until the wanted
                    // position is reached; namespace is not compared.
                    foreach (XmlNode xmlNode in parentElem)
                    {
                        if (xmlNode is XmlElement &&
                            xmlNode.LocalName == eleName)
                        {
                            enumerator++;

                            if (enumerator == number)
                            {
                                node = (XmlElement)xmlNode;
                                break;
                            }
                        }
                    }

                    // Appends only the missing siblings: if no "id" exists and position 2 is
                    // wanted, enumerator is -1, two elements are created and the last becomes the
                    // target.
                    for (int k = enumerator; k < number; k++)
                    {
                        node = (XmlElement)parentElem.AppendChild(
                            xmlDoc.CreateElement(eleName, MainDoc.XmlNameSpaceJmp20)
                            );
                    }

                    parentElem = node;
                }

                // An empty cell still creates its element path but leaves the element without
                // text.
                if (values[i].Length > 0)
                {
                    parentElem.InnerText = values[i];
                }
            }

            return xmlDoc;
        }

        internal static XmlDocument CreateXmlDocument()
        {
            XmlDocument xml = null;

            // The file is checked again here; if it is absent, MainDoc's default document is used
            // instead of the template.
            if (MODE == EMode.EX &&
                File.Exists(Csv2Xml.DefXmlHeader))
            {
                xml = new XmlDocument();
                // With no resolver, loading the template does not fetch external DTDs or entities.
                xml.XmlResolver = null;

                xml.Load(Csv2Xml.DefXmlHeader);
                return xml;
            }
            else
            {
                return MainDoc.CreateXmlDocument();
            }
        }

        public static XmlNamespaceManager GetNamespaceManager(XmlDocument xml)
        {
            // The schema file is read on every call, and its declared prefixes are what make names
            // such as "jmp20:" usable in XPath queries; an unregistered prefix makes
            // SelectSingleNode throw.
            string sSchemaFile = AppX.StartupFolder + @"\JMP20.xsd";

            XmlSchema schema = null;
            using (FileStream fs = new FileStream(sSchemaFile, 
                FileMode.Open, FileAccess.Read))
            {
                schema = XmlSchema.Read(fs, null);
            }

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xml.NameTable);

            foreach (XmlQualifiedName qn in schema.Namespaces.ToArray())
            {
                nsmgr.AddNamespace(qn.Name, qn.Namespace);
            }

            return nsmgr;
        }

        public static string DefXmlHeader
        {
            get
            {
                return AppX.StartupFolder + @"\csv2xml_Header.xml";
            }
        }

        string[] PathItems
        {
            get {
                // Split once on first use and cached, so later reads reuse the array instead of
                // parsing the path row each time.
                if (_PathItems == null)
                {
                    _PathItems = XString.SplitCsv(_sRecPath);
                }

                return _PathItems;
            }
        }
    }
}
