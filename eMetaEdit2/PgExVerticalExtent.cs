/*
 * Shows the vertical extent node: the minimum and maximum values, the unit of measure and the
 * datum reference. The two bound values are normalized through decimal on write, and the getters
 * report null when the text is empty. The remaining properties map paths under vertUoM or
 * vertDatum to PgBase helpers.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit2 {
  /// <summary>
  /// プロパティウィンドウ パートExtent 【鉛直的な範囲】【鉛直的な範囲】
  /// </summary>
  public class PgExVerticalExtent : PgBase {
    #region プロパティ名 - Private定数

    internal const string _vertMinVal = "vertMinVal";
    internal const string _vertMaxVal = "vertMaxVal";
    internal const string _vertUoM = "vertUoM";
    internal const string _name = "name";
    internal const string PATH_name = _vertUoM + "/" + _name;
    internal const string _measurementType = "measurementType";
    internal const string PATH_measurementType = _vertUoM + "/" + _measurementType;
    internal const string _vertDatum = "vertDatum";
    internal const string _datumID = "datumID";

    #endregion

    #region プロパティ - Public

    [MyElementName(_vertMinVal)]
    public string vertMinVal {
      get {
        // Null or empty inner text is returned as null, and any other text is returned unchanged.
        string val = GetInnerText(_vertMinVal);
        if (val == null || val.Length < 1) {
          return null;
        } else {
          return val;
        }
      }
      set {
        // Null or empty input is passed to SetInnerText as it is, without parsing.
        if (value == null || value.Length < 1) {
          SetInnerText(_vertMinVal, value);
        } else {
          // Parsing and formatting both use the current culture, so input such as " +12.50 " is
          // stored as "12.50". Text that is not a plain decimal, such as "1e3", makes
          // decimal.Parse throw FormatException, and nothing is written.
          SetInnerText(_vertMinVal, decimal.Parse(value).ToString());
        }
      }
    }

    [MyElementName(_vertMaxVal)]
    public string vertMaxVal {
      get {
        string val = GetInnerText(_vertMaxVal);
        if (val == null || val.Length < 1) {
          return null;
        } else {
          return val;
        }
      }
      set {
        if (value == null || value.Length < 1) {
          SetInnerText(_vertMaxVal, value);
        } else {
          // Same parse-and-normalize rule as vertMinVal, and there is no check against vertMinVal.
          SetInnerText(_vertMaxVal, decimal.Parse(value).ToString());
        }
      }
    }

    [MyElementName(PATH_name)]
    [TypeConverter(typeof(MyEnumConverter))]
    public string name {
      // PATH_name and PATH_measurementType both resolve under vertUoM.
      get { return GetEnumText(PATH_name); }
      set { SetEnumText(PATH_name, value); }
    }

    [MyElementName(PATH_measurementType)]
    public string measurementType {
      get { return GetInnerText(PATH_measurementType); }
      set { SetInnerText(PATH_measurementType, value); }
    }

    [MyElementName(_vertDatum + "/" + _datumID)]
    [Editor(typeof(JumpEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string vertDatum {
      // The property is read-only and always empty, and vertDatum/datumID is reached only through
      // the JumpEditor.
      get { return ""; }
    }
    #endregion

    public PgExVerticalExtent(MainDoc doc, TreeXmlNodeInfo info,
        TreeXmlNodeInfo itemInfo)
        : base(doc, info, itemInfo) {
    }
  }
}
