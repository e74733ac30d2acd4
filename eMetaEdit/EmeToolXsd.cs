/*
 * Checks an XSD file on its own: set XsdFileName, call ReadCheck, then CompileCheck, and read the
 * messages from Log, each prefixed "Error: " or "Warning: ". Setting XsdFileName drops the schema
 * read before, so CompileCheck does nothing until ReadCheck runs again.
 */
using System.IO;
using System.Collections.Specialized;
using System.Xml.Schema;

namespace eMetaEdit
{
	public class EmeToolXsd
	{
		private StringCollection _ssLog = new StringCollection();
		private string _sFileName = "";
		private XmlSchema _xsd = null;

		#region "プロパティ"
		public StringCollection Log{get{return _ssLog;}}
		public string XsdFileName{
									 get{return _sFileName;}
									 set{
											_sFileName = value;
											_xsd = null;}
								 }
		public XmlSchema Xsd{get{return _xsd;}}
		#endregion

		public EmeToolXsd()
		{
		}

		public XmlSchema ReadCheck()
		{
			// The file is opened before the log is cleared, and using closes the stream even when
			// Read throws.
			using(FileStream fs = new FileStream(_sFileName, FileMode.Open, FileAccess.Read)){
				_ssLog.Clear();
				_xsd = XmlSchema.Read(fs, ValidationCallbackOne);
			}
			return _xsd;
		}

		public bool CompileCheck()
		{
			// With no schema read yet, nothing is compiled and the log is left as it is.
			if(_xsd != null){
				LogClear();
				_xsd.Compile(ValidationCallbackOne);
			}
			return false;
		}

		private void ValidationCallbackOne(object sender, ValidationEventArgs args)
		{
		// A message "x" with error severity is stored as "Error: x"; every other severity gets
		// "Warning: ".
		string sMsg;
			XmlSeverityType s = args.Severity;
			if(s == XmlSeverityType.Error){
				sMsg = "Error: ";
			}else{
				sMsg = "Warning: ";
			}
			sMsg += args.Message;
			_ssLog.Add(sMsg);
		}

		public void LogClear()
		{
			_ssLog.Clear();
		}
	}
}
