/*
 * Subclasses PropertyGrid with only an empty constructor, so it behaves as PropertyGrid does.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.Xml.Schema;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using System.Windows.Forms.PropertyGridInternal;
using System.Security.Permissions;

namespace eMetaEdit2
{
	public class XPropertyGrid : PropertyGrid
	{
		public XPropertyGrid()
		{
		}
	}
}
