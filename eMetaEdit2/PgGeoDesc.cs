/*
 * Shows a geographic location code node. The extent type code goes through the enum helpers. geoId
 * is a read-only cell whose value is always empty and which is reached only through JumpEditor.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit2 {
  /// <summary>
  /// プロパティ【地理的範囲】【地理位置コード】
  /// </summary>
  public class PgGeoDesc : PgBase {
    #region プロパティ名 - Private定数

    internal const string _exTypeCode = "exTypeCode";
    internal const string _geoId = "geoId";

    #endregion

    #region プロパティ - Public

    [MyElementName(_exTypeCode)]
    [TypeConverter(typeof(MyEnumConverter))]
    public string exTypeCode {
      get { return GetEnumText(_exTypeCode); }
      set { SetEnumText(_exTypeCode, value); }
    }

    [MyElementName(_geoId)]
    [Editor(typeof(JumpEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string geoId {
      get { return ""; }
    }

    #endregion

    public PgGeoDesc(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
        : base(doc, info, itemInfo) {
    }
  }
}
