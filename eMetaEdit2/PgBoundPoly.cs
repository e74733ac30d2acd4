/*
 * Exposes a geographic-area element to a property grid: an enumerated type code, a read-only
 * reference-system entry and a list of polygons. The polygon setter acts on the drop-down text
 * chosen in the grid. The add entry opens an empty FrmPolygon and appends a new polygon. Any other
 * entry becomes an index, and that polygon's ring points are loaded into FrmPolygon so it can be
 * rebuilt on OK. Both write paths bracket the change with undo save points and turn off the static
 * TreeXmlNodeInfo.bAddSubElementWithMinOccElement while adding elements.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections;
using Infragistics.Win.UltraWinTree;
using System.Xml;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelle;
using System.Text.RegularExpressions;

namespace eMetaEdit2
{
	//----------------------------------------------------------------------------
	//　地理的な区域に関する情報
	//　　exTypeCode
	//　　exRefSys
	//　　polygon
	//----------------------------------------------------------------------------
	public class PgBoundPoly : PgBase
	{
		#region	プロパティ変更の入力処理
		internal const string _exTypeCode = "exTypeCode";
		[MyElementName(_exTypeCode), TypeConverter(typeof(MyEnumConverter))]
		public string exTypeCode
		{
			get { return GetEnumText(_exTypeCode); }
			set	{ SetEnumText(_exTypeCode, value); }
		}

		internal const string _exRefSys = "exRefSys";
		[MyElementName(_exRefSys), Editor(typeof(JumpEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string exRefSys
		{
			// Always shows an empty string and has no setter, so the value changes only through
			// the editor named in the attribute.
			get { return ""; }
		}

		#endregion
		#region	プロパティ

		internal const string	_polygon = "polygon";
		internal const string _box = "box";

		[MyElementName(_polygon), TypeConverter(typeof(MyArrayConverter))]
		public string polygon
		{
			get { return MyArrayConverter.GetDisplayValue(info, _polygon); }

			set
			{
				if (value.Length < 1) return;
				if (PgBase.CollectionCell.IsDropDownText_Add(value))
				{
					FrmPolygon frmAdd = new FrmPolygon(this.info);
					if (frmAdd.ShowDialog(Doc.f) == DialogResult.OK)
					{
						try
						{
							// Save points are taken before and after the edit. The finally block
							// turns the shared static flag back on even if building the nodes
							// throws, so later additions are not left with it off.
							Doc.f.UndoAddSavePoint();
							TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;

							TreeXmlNodeInfo bound = this.info.AddSubElement(_polygon);
							bound = bound.AddSubElement(_saPath_gml_LinearRing);
							// Points are written as "x,y" pairs separated by single spaces: (1.5,
							// 2) and (3, 4) give "1.5,2 3,4".
							StringBuilder pointList = new StringBuilder();
							foreach (FrmPolygon.InputType tp in frmAdd.InputDatas)
							{
								if (pointList.Length > 0) pointList.Append(" ");
								pointList.Append(tp._x.ToString() + "," + tp._y.ToString());
							}
							bound.SetSubElementInnerText(	"coordinates", pointList.ToString() );
						}
						finally
						{
							TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
							Doc.f.UndoAddSavePoint();
						}
					}
					return;
				}

				// Any other text names an existing polygon by position; an index past the last
				// polygon does nothing.
				int index = PgBase.CollectionCell.DropDownText_Text2Number(value);
				TreeXmlNodeInfo[] polygons = info.GetSubInfo(_polygon);
				if (index >= polygons.Length) return;

				ArrayList coordList = new ArrayList();
				TreeXmlNodeInfo polygonInfo = polygons[index];
				TreeXmlNodeInfo[] LinearRings = polygonInfo.GetSubInfo(_saPath_gml_LinearRing);
				if (LinearRings.Length > 0)
				{
					TreeXmlNodeInfo LinearRing = LinearRings[0];
					TreeXmlNodeInfo[] coordinates = LinearRing.GetSubInfo("coordinates");
					if (coordinates.Length > 0)
					{
						TreeXmlNodeInfo coordinatesInfo = coordinates[0];
						string sCoordinates = coordinatesInfo.Element.InnerText;
						// Splitting on each whitespace character yields empty tokens for repeated
						// spaces. Those tokens, and any without a y part, are skipped, and a third
						// comma part is ignored. decimal.Parse throws on a part that is not a
						// number.
						string[] words = Regex.Split(sCoordinates, @"\s");
						foreach (string wd in words)
						{
							string[] values = wd.Split(',');
							if (values.Length > 1)
							{
								FrmPolygon.InputType pts = new FrmPolygon.InputType();
								pts._x = decimal.Parse(values[0]);
								pts._y = decimal.Parse(values[1]);
								coordList.Add(pts);
							}
						}
					}
				}
				FrmPolygon frmEdit = new FrmPolygon(this.info);
				frmEdit.InputDatas = (FrmPolygon.InputType[])coordList.ToArray(typeof(FrmPolygon.InputType));
				if (frmEdit.ShowDialog(Doc.f) == DialogResult.OK)
				{
					try
					{
						Doc.f.UndoAddSavePoint();
						TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;

						// Clearing the polygon's children first makes the dialog's list replace
						// the old points entirely.
						polygonInfo.RemoveAll();
						TreeXmlNodeInfo bound = polygonInfo.AddSubElement(_saPath_gml_LinearRing);
						StringBuilder pointList = new StringBuilder();
						foreach (FrmPolygon.InputType tp in frmEdit.InputDatas)
						{
							if (pointList.Length > 0) pointList.Append(" ");
							pointList.Append(tp._x.ToString() + "," + tp._y.ToString());
						}
						bound.SetSubElementInnerText("coordinates", pointList.ToString());
					}
					finally
					{
						TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
						Doc.f.UndoAddSavePoint();
					}
				}
			}
		}

		#endregion
		#region	初期化処理

		public PgBoundPoly(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
			: base(doc, info, itemInfo)
		{
		}

		/// <summary>
		/// Path from the polygon down to its ring, used both to find and to create the ring that
		/// holds "coordinates".
		/// </summary>
		private static string[] _saPath_gml_LinearRing =	new string[]{"polygon", "exterior", "LinearRing"};

		#endregion
	}
}
