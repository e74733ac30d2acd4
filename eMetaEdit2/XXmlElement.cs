/*
 * Wraps an XmlElement to produce its absolute path of element names, such as /root/item/name.
 */
using System.Text;
using System.Xml;
namespace eMetaEdit2
{
	public class XXmlElement
	{
		XmlElement _el = null;
		public string Path
		{
			get
			{
				// A null element gives a null path; the walk stops at the first parent that is not
				// an element, such as the document node.
				if( _el == null)
				{
					return null;
				}
				StringBuilder sb = new StringBuilder();
				XmlElement el = _el;
				while(true)
				{
					if( el == null)
					{
						break;
					}
					sb.Insert( 0,"/" + el.Name);
					el = el.ParentNode as XmlElement;
				}
				return sb.ToString();
			}
		}
		public XXmlElement( XmlElement el)
		{
			_el = el;
		}
	}
}
