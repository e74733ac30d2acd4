/*
 * Wraps an XmlSchemaChoice and answers questions about the names of its element alternatives.
 */
using System.Collections.Specialized;
using System.Xml.Schema;

namespace eMetaEdit2
{
	public class XXmlSchemaChoice
	{
		string[] _ChoiceItems = null;
		public string[] ChoiceItems
		{
			get
			{
				// The name list is built on first use and then cached; non-element items such as
				// nested sequences are left out.
				if( _ChoiceItems == null)
				{
					StringCollection sc = new StringCollection();
					int count = _choice.Items.Count;
					for(int i =0;i < count;i ++)
					{
						XmlSchemaElement elm = _choice.Items[i] as XmlSchemaElement;
						if( elm != null)
						{
							XXmlSchemaElement xElm = new XXmlSchemaElement( elm);
							sc.Add( xElm.Name);
						}
					}
					_ChoiceItems = BZ.Text.XString.ToArray( sc);
				}
				return _ChoiceItems;
			}
		}
		XmlSchemaChoice _choice = null;
		public XXmlSchemaChoice( XmlSchemaChoice choice)
		{
			_choice = choice;
		}
		/// <summary>
		/// Unlike ChoiceItems, this rescans the items on every call and returns true at the first
		/// alternative whose name equals sName.
		/// </summary>
		public bool IsSchemaElementName( string sName)
		{
			foreach(XmlSchemaObject xs in _choice.Items)
			{
				XmlSchemaElement xmlElm = xs as XmlSchemaElement;
				XXmlSchemaElement xElm = new XXmlSchemaElement( xmlElm);
				if( xElm.Name == sName)
				{
					return true;
				}
			}
			return false;
		}
	}
}
