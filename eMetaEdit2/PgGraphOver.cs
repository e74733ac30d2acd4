/*
 * Shows the overview graphic part of the identification info: the file name, description and type.
 * Each is the inner text of a same-named child of the node, and all three are grouped under one
 * Category in the property grid.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace eMetaEdit2 {
  /// <summary>
  /// パート識別情報関連情報
  /// </summary>
  public class PgGraphOver : PgBase {

    /// <summary>
    /// These are static fields rather than constants, so they cannot appear in attribute arguments,
    /// and the attributes below spell the names as literals. _bgFileType is a const and is used
    /// directly.
    /// </summary>
    internal static string _graphOver = "graphOver";
    internal static string _bgFileName = "bgFileName";
    internal static string _bgFileDesc = "bgFileDesc";
    internal const string _bgFileType = "bgFileType";

    #region プロパティ - Public

    [MyElementName("bgFileName")]
    [Category("識別情報/概要の図示")]
    [Description("概要図のファイル名称。概要図がある場合は、必須入力です。")]
    public string bgFileName {
      get { return GetInnerText(_bgFileName); }
      set { SetInnerText(_bgFileName, value); }
    }

    [MyElementName("bgFileDesc")]
    [Category("識別情報/概要の図示")]
    [Description("概要図のファイル記述。任意入力です。")]
    public string bgFileDesc {
      get { return GetInnerText(_bgFileDesc); }
      set { SetInnerText(_bgFileDesc, value); }
    }

    [MyElementName(_bgFileType)]
    [Category("識別情報/概要の図示")]
    [Description("概要図のファイル型。任意入力です。")]
    public string bgFileType {
      get { return GetInnerText(_bgFileType); }
      set { SetInnerText(_bgFileType, value); }
    }
    #endregion

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PgGraphOver(MainDoc doc, TreeXmlNodeInfo info,
        TreeXmlNodeInfo itemInfo)
        : base(doc, info, itemInfo) {
    }
  }

}
