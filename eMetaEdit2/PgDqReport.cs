/*
 * Shows one data quality report node in the property grid: the evaluation method, the consistency
 * result and the quantitative result fields. Most properties map a slash-joined path below the
 * node to PgBase helpers. quanVal is handled by hand. It reads every QuanResult/quanVal element
 * with XPath. On write, it removes the old entries inside undo save points, writes the new array
 * and passes the first resulting element to ChangeNodeFromTemplate. The static
 * TreeXmlNodeInfo.bAddSubElementWithMinOccElement flag is off during that write and is set back to
 * true in a finally block.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace eMetaEdit2 {
  /// <summary>
  /// プロパティ【データ品質報告】
  ///   品質測定結果
  /// </summary>
  public class PgDqReport : PgBase {

    #region プロパティ名 - Private定数

    internal const string _evalMethDesc = "evalMethDesc";
    internal const string _typeQuanEval = "typeQuanEval";
    internal const string _ConResult = "ConResult";
    internal const string _conSpec = "conSpec";
    internal const string _conExpl = "conExpl";
    /// <summary>
    /// These are prebuilt paths, and the literal "ConResult" is the same text as _ConResult.
    /// </summary>
    private const string _PATH_conExpl = "ConResult" + "/" + _conExpl;
    internal const string _conPass = "conPass";
    private const string _PATH_conPass = "ConResult" + "/" + _conPass;
    internal const string _QuanResult = "QuanResult";
    internal const string _quanValUnit = "quanValUnit";
    internal const string _name = "name";
    internal const string _measurementType = "measurementType";
    internal const string _errStat = "errStat";
    internal const string _quanVal = "quanVal";
    /// <summary>
    /// This path is used both in the XPath query and, split on '/', as the segment list for
    /// GetSubInfo.
    /// </summary>
    internal const string PATH_quanVal = "QuanResult" + "/" + _quanVal;

    #endregion

    #region プロパティ - Public

    [MyElementName("evalMethDesc")]
    public string evalMethDesc {
      get { return GetInnerText(_evalMethDesc); }
      set { SetInnerText(_evalMethDesc, value); }
    }

    [MyElementName("typeQuanEval")]
    [TypeConverter(typeof(typeQuanEvalConverter))]
    public string typeQuanEval {
      get { return GetEnumText(_typeQuanEval); }
      set { SetEnumText(_typeQuanEval, value); }
    }

    [MyElementName(_ConResult + "/" + _conSpec)]
    [Editor(typeof(JumpEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string conSpec {
      // The property is read-only and always empty, and conSpec is reached only through the
      // JumpEditor in the attribute.
      get { return ""; }
    }

    [MyElementName(_ConResult + "/" + _conExpl)]
    public string conExpl {
      get { return GetInnerText(_PATH_conExpl); }
      set { SetInnerText(_PATH_conExpl, value); }
    }

    [MyElementName(_ConResult + "/" + _conPass)]
    [TypeConverter(typeof(MyEnumConverter))]
    public string conPass {
      get { return GetEnumText(_PATH_conPass); }
      set { SetEnumText(_PATH_conPass, value); }
    }

    #region QuanResult

    [MyElementName(_QuanResult + "/" + _quanValUnit + "/" + _name)]
    [TypeConverter(typeof(MyEnumConverter))]
    public string name {
      get { return GetEnumText(_QuanResult + "/" + _quanValUnit + "/" + _name); }
      set { SetEnumText(_QuanResult + "/" + _quanValUnit + "/" + _name, value); }
    }

    [MyElementName(_QuanResult + "/" + _quanValUnit + "/" + _measurementType)]
    public string measurementType {
      get { return GetInnerText(_QuanResult + "/" + _quanValUnit + "/" + _measurementType); }
      set {
        SetInnerText(_QuanResult + "/" + _quanValUnit + "/" + _measurementType,
          value);
      }
    }

    [MyElementName(_QuanResult + "/" + _errStat)]
    public string errStat {
      get { return GetInnerText(_QuanResult + "/" + _errStat); }
      set { SetInnerText(_QuanResult + "/" + _errStat, value); }
    }

    [MyElementName(PATH_quanVal)]
    [Editor(typeof(StringCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(DefArrayConverter))]
    public string[] quanVal {
      get {
        // The "./" prefix makes the query relative to this node, so only quanVal elements under
        // its own QuanResult children match. For example, two such elements holding 1.5 and 2
        // yield {"1.5", "2"}.
        XmlNodeList nodes =
          info.Element.SelectNodes("./" + PATH_quanVal);
        if (nodes.Count < 1) {
          // When there are no matches, the getter returns an empty array rather than null.
          return new string[0];
        }
        string[] result = new string[nodes.Count];
        for (int i = 0; i < nodes.Count; i++) {
          result[i] = nodes[i].InnerText;
        }
        return result;
      }
      set {
        TreeXmlNodeInfo targetInfo = null;
        try {
          // Save points before the edit and after it, in finally, bracket the removal and the
          // rewrite.
          Doc.f.UndoAddSavePoint();
          // The flag is static and shared by all TreeXmlNodeInfo users. Restoring it in finally
          // keeps it from staying false if anything below throws.
          TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
          TreeXmlNodeInfo[] infos = info.GetSubInfo(_QuanResult);
          if (infos.Length > 0) {
            // Only the first QuanResult is cleared, so quanVal elements under any later QuanResult
            // remain.
            TreeXmlNodeInfo tempInfo = infos[0];
            infos = tempInfo.GetSubInfo(_quanVal);
            if (infos.Length > 0) {
              infos[0].Parent.Remove(infos);
            }
          }
          // The new array is written only after the old quanVal entries have been passed to their
          // parent's Remove.
          SetInnerTextAry(PATH_quanVal, value);
          TreeXmlNodeInfo[] quanVals = info.GetSubInfo(PATH_quanVal.Split('/'));
          if (quanVals.Length > 0) {
            targetInfo = quanVals[0];
          }
        } finally {
          TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
          Doc.f.UndoAddSavePoint();
        }

        // This runs after finally, so the flag is already restored and the second save point added
        // before ChangeNodeFromTemplate. If no quanVal exists after the write, the step is
        // skipped.
        if (targetInfo != null) {
          Doc.f.ChangeNodeFromTemplate(targetInfo.Element);
        }
      }
    }

    #endregion

    #endregion

    public PgDqReport(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
        : base(doc, info, itemInfo) {
    }
  }
}
