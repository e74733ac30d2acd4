// Stand-in for the BZ helper library (namespace BZ.XML, upper case; BZ.Xml is another namespace):
// XML validation, schema loading and XSLT. Only the members that eMetaEdit2 calls, written from its
// callers; the work is done by System.Xml.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using BZ.Text;
using BZ.Tool;

namespace BZ.XML {
// Validates an XML file against the schema its xsi:schemaLocation names. Every problem, a malformed
// or missing file included, is kept in Log and Exceptions instead of being thrown.
public class XLoadXml {
    public class ErrorInfo {
        public Exception _ex;
        // Local names from the root to the element whose content is at fault, joined with '/',
        // e.g. "Metadata/idInfo".
        public string _sPath;

        internal ErrorInfo(Exception ex, string sPath)
        {
            _ex = ex;
            _sPath = sPath;
        }
    }

    StringCollection _log = new StringCollection();
    readonly ArrayList _errors = new ArrayList();

    public XLoadXml() { }

    public bool Success { get; set; }

    public StringCollection Log
    {
        get { return _log; }
        set { _log = value; }
    }

    public ErrorInfo[] Exceptions
    {
        get { return (ErrorInfo[])_errors.ToArray(typeof(ErrorInfo)); }
    }

    // A schema named by a relative location is looked for beside the document, then beside the program.
    class Resolver : XmlUrlResolver {
        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            Uri u = base.ResolveUri(baseUri, relativeUri);
            if (u.IsFile && !File.Exists(u.LocalPath)) {
                string s = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(u.LocalPath));
                if (File.Exists(s))
                    return new Uri(s);
            }
            return u;
        }
    }

    public void ValidateOnly(string file)
    {
        _log.Clear();
        _errors.Clear();
        Success = true;
        ArrayList path = new ArrayList();
        XmlReader reader = null;
        XmlReaderSettings rs = new XmlReaderSettings();
        rs.ValidationType = ValidationType.Schema;
        rs.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation | XmlSchemaValidationFlags.ReportValidationWarnings;
        rs.XmlResolver = new Resolver();
        rs.ValidationEventHandler += delegate(object sender, ValidationEventArgs e) {
            // The element whose content is checked: the parent of an element refused at its start
            // (whose message names the parent, the child and the expected siblings), the element
            // itself at its end.
            Add(e.Exception, String.Join("/", (string[])path.ToArray(typeof(string))));
        };
        try {
            using (reader = XmlReader.Create(file, rs)) {
                while (reader.Read()) {
                    if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
                        path.Add(reader.LocalName);
                    else if (reader.NodeType == XmlNodeType.EndElement)
                        path.RemoveAt(path.Count - 1);
                }
            }
        }
        catch (Exception ex) {
            // Malformed or unreadable: recorded like a validation error.
            Add(ex, String.Join("/", (string[])path.ToArray(typeof(string))));
        }
    }

    void Add(Exception ex, string sPath)
    {
        _errors.Add(new ErrorInfo(ex, sPath));
        _log.Add(ex.Message);
        Success = false;
    }

    public void ShowLog()
    {
        new XFormLog(XString.ToArray(_log)).ShowDialog();
    }

    public void ShowLog(string title)
    {
        XFormLog f = new XFormLog(XString.ToArray(_log));
        f.Text = title;
        f.ShowDialog();
    }
}

// Reads an XSD and compiles it, so that post-compilation values (ElementType, ContentTypeParticle,
// Datatype ...) are filled in.
public class XLoadSchema : IDisposable {
    readonly StringCollection _log = new StringCollection();
    XmlSchema _xsd;

    public XLoadSchema() { }

    public bool Success { get; private set; }

    public StringCollection Log { get { return _log; } }

    public XmlSchema Xsd { get { return _xsd; } }

    public void Load(string file, bool bCompile)
    {
        _log.Clear();
        _xsd = null;
        Success = true;
        ValidationEventHandler h = delegate(object sender, ValidationEventArgs e) {
            _log.Add(e.Severity + ": " + e.Message);
            if (e.Severity == XmlSeverityType.Error)
                Success = false;
        };
        try {
            using (XmlReader r = XmlReader.Create(file))
                _xsd = XmlSchema.Read(r, h);
            if (bCompile && Success) {
                XmlSchemaSet set = new XmlSchemaSet();
                set.ValidationEventHandler += h;
                set.Add(_xsd);
                set.Compile();
            }
        }
        catch (Exception ex) {
            _log.Add(ex.Message);
            Success = false;
        }
    }

    // Nothing is held open: the file is closed when Load returns.
    public void Dispose() { }
}

public static class XXslTransform {
    // The transform of xmlFile by xsltFile, loaded into result in place of what it held (result
    // keeps its identity and its event handlers). No XML declaration: the callers add their own.
    public static void Transform(string xmlFile, string xsltFile, XmlDocument result)
    {
        using (XmlReader r = XmlReader.Create(xmlFile))
            result.Load(new StringReader(Run(r, xsltFile)));
    }

    public static XmlDocument Transform(XmlDocument input, string xsltFile)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(new StringReader(Run(new XmlNodeReader(input), xsltFile)));
        return doc;
    }

    static string Run(XmlReader input, string xsltFile)
    {
        XslCompiledTransform xslt = new XslCompiledTransform();
        xslt.Load(xsltFile);
        XmlWriterSettings ws = xslt.OutputSettings.Clone();
        ws.OmitXmlDeclaration = true;
        StringWriter sw = new StringWriter();
        using (XmlWriter w = XmlWriter.Create(sw, ws))
            xslt.Transform(input, w);
        return sw.ToString();
    }
}
}
