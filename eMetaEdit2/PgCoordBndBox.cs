/*
 * Exposes a dataset's coordinate bounding box to a property grid. It offers the same type code and
 * reference-system entries as the polygon page, plus west, east, south and north bounds. Each
 * bound is a direct child element, read and written as a decimal string through GetDecimalString
 * and SetDecimalString.
 */
using System.ComponentModel;
using Infragistics.Win.UltraWinTree;

namespace eMetaEdit2
{
	//----------------------------------------------------------------------------
	// データセットの座標範囲
	//　　westCoord
	//　　eastCoord
	//　　southCoord
	//　　northCoord
	//----------------------------------------------------------------------------
	public class PgCoordBndBox : PgBase
	{
		#region	プロパティ変更の入力処理
		internal const string _exTypeCode = "exTypeCode";
		[MyElementName(_exTypeCode), TypeConverter(typeof(MyEnumConverter))]
		public string exTypeCode
		{
			get { return GetEnumText(_exTypeCode); }
			set { SetEnumText(_exTypeCode, value); }
		}

		internal const string _exRefSys = "exRefSys";
		[MyElementName(_exRefSys), Editor(typeof(JumpEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string exRefSys
		{
			// Read-only and always empty; changes go through the editor named in the attribute.
			get { return ""; }
		}
		#endregion
		#region	プロパティ

		/// <summary>
		/// The four bounds are set independently, and nothing here orders west against east or
		/// south against north.
		/// </summary>
		internal const string _westCoord = "westCoord";
		[MyElementName(_westCoord)]
		public string westCoord
		{
			get { return GetDecimalString(_westCoord); }
			set { SetDecimalString(_westCoord, value); }
		}

		internal const string _eastCoord = "eastCoord";
		[MyElementName(_eastCoord)]
		public string eastCoord
		{
			get { return GetDecimalString(_eastCoord); }
			set { SetDecimalString(_eastCoord, value); }
		}

		internal const string _southCoord = "southCoord";
		[MyElementName(_southCoord)]
		public string southCoord
		{
			get { return GetDecimalString(_southCoord); }
			set { SetDecimalString(_southCoord, value); }
		}

		internal const string _northCoord = "northCoord";
		[MyElementName(_northCoord)]
		public string northCoord
		{
			get { return GetDecimalString(_northCoord); }
			set { SetDecimalString(_northCoord, value); }
		}
		#endregion
		#region	初期化処理

		/// <summary>
		/// Element access lives in the base class; the constructor only passes its arguments
		/// through.
		/// </summary>
		public PgCoordBndBox(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
			: base(doc, info, itemInfo)
		{
		}

		#endregion
	}
}
