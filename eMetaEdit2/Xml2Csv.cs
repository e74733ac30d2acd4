/*
 * Flattens an XML file into a CSV file with one row per leaf element. Run opens an XmlTextReader,
 * and ElementRead descends recursively, pushing an ElementInfo for each open element onto
 * _stkElement so that each new one builds its path from its parent. The text of each leaf is
 * handed to ElementOut, and CsvWrite then writes the OutputDataRecord items in _alCsv in
 * Shift-JIS. The reader, stack and list are shared fields, so one Run must finish before another
 * starts.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Xml;

namespace eMetaEdit2
{
	public partial class Xml2Csv
	{
		private class ElementInfo
		{
			public string _sName;
			public int _iNum;
			public string _sPath;
			public string _sXsdPath;
			/// <summary>
			/// _sPath carries a 1-based index per level and _sXsdPath only the names; the second b
			/// under the first a gives /a[1]/b[2] and /a/b. The parent is whatever sits on top of
			/// the stack, so this is built before the new element is pushed.
			/// </summary>
			public ElementInfo( string sName,int iNum,Stack stk)
			{
				_sName = sName;
				_iNum = iNum;
				StringBuilder sb = new StringBuilder();
				sb.Append("/" );
				sb.Append( _sName);
				if( stk.Count < 1)
				{
					_sXsdPath = sb.ToString();
				}
				else
				{
					ElementInfo parent = stk.Peek() as ElementInfo;
					_sXsdPath = parent._sXsdPath + sb.ToString();
				}
				sb.Append("[");
				sb.Append((_iNum + 1).ToString());
				sb.Append("]");
				if( stk.Count < 1)
				{
					_sPath = sb.ToString();
				}
				else
				{
					ElementInfo parent = stk.Peek() as ElementInfo;
					_sPath = parent._sPath + sb.ToString();
				}
			}
		}
		private class OutputDataRecord
		{
			public string _sPath;
			public string _sJ;
			public string _sValue;
			public OutputDataRecord( string sPath,string sJ,string sValue)
			{
				_sPath = sPath;
				_sJ = sJ;
				_sValue = sValue;
			}
		}
		string _sXML;
		string _sCSV;
		private MainDoc _doc = null;
		private Stack _stkElement = new Stack(100);
		private ArrayList _alCsv = new ArrayList();
		private XmlTextReader _tr = null;

		/// <summary>
		/// sXML and sCSV are the input and output file paths.
		/// </summary>
		public Xml2Csv( string sXML,string sCSV)
		{
			_sXML = sXML;
			_sCSV = sCSV;
			_doc = MainDoc.Doc;
		}
        /// <summary>
        /// Each call reads the content of one element up to its end tag; iCount and hash are local
        /// to that level, so sibling numbering restarts under each parent.
        /// </summary>
        private void ElementRead()
        {
            int iCount = 0;//子供の数を保存する
            string sTextValue = "";//値を保存する
            Hashtable hash = new Hashtable();//エレメントの名前順番保存
            while (_tr.Read())
            {
                if (_tr.NodeType == XmlNodeType.Element)
                {
                    iCount++;
                    string sName = _tr.LocalName;
                    // iNum counts earlier siblings with the same name: the first b gets 0 and the
                    // next gets 1.
                    int iNum = (hash[sName] == null) ? 0 : (int)hash[sName] + 1;
                    hash[sName] = iNum;
                    _stkElement.Push(new ElementInfo(sName, iNum, _stkElement));

                    // An empty element has no end tag to trigger output, so it is emitted at once
                    // with the reader's Value, which is empty for an element node.
                    if (_tr.IsEmptyElement)
                    {
                        ElementOut(_tr.Value);
                        _stkElement.Pop();
                    }
                    else
                    {
                        // The recursion consumes the child's content and end tag; the pop
                        // afterward keeps the stack equal to the chain of open ancestors.
                        ElementRead();
                        _stkElement.Pop();
                    }
                }
                else if (_tr.NodeType == XmlNodeType.EndElement)//要素の終わり
                {
                    //子供がいなければ値を出力
                    if (iCount < 1)
                    {
                        // sTextValue holds the last text node read at this level, so text of an
                        // element that has child elements is never written out.
                        ElementOut(sTextValue);
                    }
                    return;
                }
                else if (_tr.NodeType == XmlNodeType.Text)
                {
                    sTextValue = _tr.Value;
                }
                else if (_tr.NodeType == XmlNodeType.Attribute)
                {
                    //属性は取得しない
                }
                else if (_tr.NodeType == XmlNodeType.Comment)
                {
                    //コメント
                }
                else if (_tr.NodeType == XmlNodeType.Whitespace)
                {
                    //無視
                }
                else if (_tr.NodeType == XmlNodeType.SignificantWhitespace)
                {
                    //無視
                }
            }
        }
        /// <summary>
        /// The file is created or overwritten even when there are no records. With bRotate, each
        /// record is one line of path, _sJ and value; otherwise three lines hold all paths, all _sJ
        /// values and all values, one column per record. The writer is closed in finally even if a
        /// write fails.
        /// </summary>
        private void CsvWrite(bool bRotate)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(_sCSV, false, Encoding.GetEncoding("shift-jis"));
                if (bRotate)
                {
                    StringCollection sc = new StringCollection();
                    int iCount = _alCsv.Count;
                    if (iCount >= 1)
                    {

                        for (int i = 0; i < iCount; i++)
                        {
                            sc.Clear();
                            OutputDataRecord od = (OutputDataRecord)_alCsv[i];
                            sc.Add(od._sPath);
                            sc.Add(od._sJ);
                            sc.Add(od._sValue);
                            string sWrite = BZ.Text.XString.CombineCsv2(sc);
                            sw.WriteLine(sWrite);
                        }
                    }
                }
                else
                {
                    //Excelで変化させやすいように配置
                    int iCount = _alCsv.Count;
                    if (iCount >= 1)
                    {
                        StringCollection sc1 = new StringCollection();
                        StringCollection sc2 = new StringCollection();
                        StringCollection sc3 = new StringCollection();
                        OutputDataRecord od = (OutputDataRecord)_alCsv[0];
                        for (int i = 0; i < iCount; i++)
                        {
                            od = (OutputDataRecord)_alCsv[i];
                            sc1.Add(od._sPath);
                            sc2.Add(od._sJ);
                            sc3.Add(od._sValue);
                        }
                        string sWrite1 = BZ.Text.XString.CombineCsv2(sc1);
                        string sWrite2 = BZ.Text.XString.CombineCsv2(sc2);
                        string sWrite3 = BZ.Text.XString.CombineCsv2(sc3);
                        sw.WriteLine(sWrite1);
                        sw.WriteLine(sWrite2);
                        sw.WriteLine(sWrite3);
                    }
                }
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }
		/// <summary>
		/// Whitespace nodes are suppressed by the reader setting, and _alCsv is emptied so a
		/// repeated Run does not add to an earlier result. The one-record-per-line layout is always
		/// used.
		/// </summary>
		public void Run()
		{
			_tr = new XmlTextReader(_sXML);
			_tr.WhitespaceHandling = WhitespaceHandling.None;
			try
			{
				_alCsv.Clear();
                ElementRead();
                CsvWrite(true);
			}
			finally
			{
				_tr.Close();
			}
		}
	}
}
