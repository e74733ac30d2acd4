/*
 * Shows a geographic bounding box node: an extent type code, a jump to the reference system, and
 * the four bounds west, east, south and north. The type code goes through the enum helpers. Each
 * bound goes through GetDecimalString and SetDecimalString with its own child element name.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit2 {
  /// <summary>
  /// パートExtent【地理的範囲】【緯度経度座標ボックス】プロパティ(TreeEditから呼ばれる)
  /// </summary>
  public class PgGeoBndBox : PgBase {
    #region プロパティ名 - Private定数

    internal const string _exTypeCode = "exTypeCode";
    internal const string _exRefSys = "exRefSys";
    internal const string _westBL = "westBL";
    internal const string _eastBL = "eastBL";
    internal const string _southBL = "southBL";
    internal const string _northBL = "northBL";

    #endregion

    #region プロパティ - Public

    [MyElementName(_exTypeCode)]
    [TypeConverter(typeof(MyEnumConverter))]
    public string exTypeCode {
      get { return GetEnumText(_exTypeCode); }
      set { SetEnumText(_exTypeCode, value); }
    }

    [MyElementName(_exRefSys)]
    [Editor(typeof(JumpEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string exRefSys {
      // The property is read-only and always empty, and the JumpEditor in the Editor attribute is
      // the way to reach exRefSys.
      get { return ""; }
    }

    [MyElementName(_westBL)]
    public string westBL {
      // Each bound is an independent element, and nothing here checks that west is below east or
      // south below north.
      get { return GetDecimalString(_westBL); }
      set { SetDecimalString(_westBL, value); }
    }

    [MyElementName(_eastBL)]
    public string eastBL {
      get { return GetDecimalString(_eastBL); }
      set { SetDecimalString(_eastBL, value); }
    }

    [MyElementName(_southBL)]
    public string southBL {
      get { return GetDecimalString(_southBL); }
      set { SetDecimalString(_southBL, value); }
    }

    [MyElementName(_northBL)]
    public string northBL {
      get { return GetDecimalString(_northBL); }
      set { SetDecimalString(_northBL, value); }
    }

    #endregion

    public PgGeoBndBox(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
        : base(doc, info, itemInfo) {
    }
  }
}
