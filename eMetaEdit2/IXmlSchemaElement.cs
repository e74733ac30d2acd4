/*
 * Lets a type expose the XmlSchemaElement it wraps, read-only.
 */
using System.Xml.Schema;

namespace eMetaEdit2
{
    public interface IXmlSchemaElement
    {
        System.Xml.Schema.XmlSchemaElement SchemaElement
        {
            get;
        }
    }
}
