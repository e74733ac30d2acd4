/*
 * Exposes the data quality and lineage parts of the selected metadata node as property grid
 * entries. Each property passes a slash-joined path, relative to the node, to a PgBase helper or
 * to MyArrayConverter, and its MyElementName attribute carries that same path. The class keeps no
 * state of its own beyond what PgBase holds.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit2 {
  /// <summary>
  /// プロパティ【データ品質・系統情報】
  /// </summary>
  public class PgDqInfo : PgBase 
  {
    #region プロパティ名 - Private定数

    internal const string _dqInfo = "dqInfo";
    internal const string _dqScope = "dqScope";
    internal const string _scpLvl = "scpLvl";
    internal const string _scpExt = "scpExt";
    internal const string _scpLvlDesc = "scpLvlDesc";
    internal const string _dqReport = "dqReport";
    internal const string _dataLineage = "dataLineage";
    internal const string _statement = "statement";

    #endregion


    #region プロパティ - Public

    [MyElementName(_dqScope + "/" + _scpLvl)]
    [TypeConverter(typeof(MyEnumConverter))]
    public string scpLvl {
      // The path evaluates to dqScope/scpLvl, the same text the attribute carries.
      get { return GetEnumText(_dqScope + "/" + _scpLvl); }
      set { SetEnumText(_dqScope + "/" + _scpLvl, value); }
    }

    [MyElementName(_dqScope + "/" + _scpExt)]
    [Editor(typeof(JumpEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string scpExt {
      // The property has no setter and always returns an empty string, so the cell holds no value
      // of its own. The only way to act on scpExt is through the JumpEditor named in the Editor
      // attribute.
      get { return ""; }
    }

    [MyElementName(_dqScope + "/" + _scpLvlDesc)]
    [Editor(typeof(StringCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(DefArrayConverter))]
    public string[] scpLvlDesc {
      // The property is array-valued, so the grid edits it with the string collection editor and
      // shows it through DefArrayConverter.
      get { return GetInnerTextAry(_dqScope + "/" + _scpLvlDesc); }
      set { SetInnerTextAry(_dqScope + "/" + _scpLvlDesc, value); }
    }

    [MyElementName("dqReport")]
    [TypeConverter(typeof(MyArrayConverter))]
    public string dqReport {
      // The info node and the child name are passed to MyArrayConverter for both read and write.
      get { return MyArrayConverter.GetDisplayValue(info, _dqReport); }
      set { MyArrayConverter.SetValue(info, value, _dqReport); }
    }

    [MyElementName(_dataLineage + "/" + _statement)]
    public string statement {
      get { return GetInnerText(_dataLineage + "/" + _statement); }
      set { SetInnerText(_dataLineage + "/" + _statement, value); }
    }

    #endregion

    public PgDqInfo(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
        : base(doc, info, itemInfo) {
    }
  }
}
