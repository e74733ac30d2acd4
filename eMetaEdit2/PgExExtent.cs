/*
 * Shows the extent node in the property grid. Most properties are array-like children whose
 * display and editing go through MyArrayConverter with the node info and the child name. tempEle
 * differs in one way: its setter takes the drop-down text. It either adds a new tempEle with an
 * exTemp child or picks an existing tempEle by number, then hands that exTemp element to
 * ChangeNodeFromTemplate and calls ChangeSelectTab(false, true).
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit2 {
  /// <summary>
  /// プロパティウィンドウ パートExtent
  /// </summary>
  public class PgExExtent : PgBase {
    public const string _exDesc = "exDesc";
    internal const string _BoundPoly = "BoundPoly";
    internal const string _GeoBndBox = "GeoBndBox";
    internal const string _CoordBndBox = "CoordBndBox";
    internal const string _GeoDesc = "GeoDesc";
    internal const string _tempEle = "tempEle";
    internal const string _exTemp = "exTemp";
    internal const string _vertEle = "vertEle";

    [MyElementName(_exDesc)]
    public string exDesc {
      get { return GetInnerText(_exDesc); }
      set { SetInnerText(_exDesc, value); }
    }

    [MyElementName(_BoundPoly)]
    [TypeConverter(typeof(MyArrayConverter))]
    public string BoundPoly {
      // The getter and setter both pass this node's info and the child name to MyArrayConverter.
      get { return MyArrayConverter.GetDisplayValue(info, _BoundPoly); }
      set { MyArrayConverter.SetValue(info, value, _BoundPoly); }
    }

    [MyElementName(_GeoBndBox)]
    [TypeConverter(typeof(MyArrayConverter))]
    public string GeoBndBox {
      get { return MyArrayConverter.GetDisplayValue(info, _GeoBndBox); }
      set { MyArrayConverter.SetValue(info, value, _GeoBndBox); }
    }

    [MyElementName(_CoordBndBox)]
    [TypeConverter(typeof(MyArrayConverter))]
    public string CoordBndBox {
      get { return MyArrayConverter.GetDisplayValue(info, _CoordBndBox); }
      set { MyArrayConverter.SetValue(info, value, _CoordBndBox); }
    }

    [MyElementName(_GeoDesc)]
    [TypeConverter(typeof(MyArrayConverter))]
    public string GeoDesc {
      get { return MyArrayConverter.GetDisplayValue(info, _GeoDesc); }
      set { MyArrayConverter.SetValue(info, value, _GeoDesc); }
    }

    [MyElementName(_tempEle)]
    [TypeConverter(typeof(MyArrayConverter))]
    public string tempEle {
      get { return MyArrayConverter.GetDisplayValue(info, _tempEle); }
      set {
        // Empty text returns at once and changes nothing.
        if (value.Length < 1) {
          return;
        }
        // For the add choice, tempEle is created under this node and exTemp under it while the
        // shared static flag is off. The flag is set back to true in finally.
        if (PgBase.CollectionCell.IsDropDownText_Add(value)) {
          TreeXmlNodeInfo baseInfo = null, targetInfo = null;
          try {
            TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
            baseInfo = info.AddSubElement(_tempEle);
            targetInfo = baseInfo.AddSubElement(_exTemp);
          } finally {
            TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
          }

          // The template step is skipped if exTemp was not created. CheckMinOcc then runs on the
          // new tempEle tree node before the tab switch.
          if (targetInfo != null) {
            MainDoc.Doc.f.ChangeNodeFromTemplate(targetInfo.Element);
          }
          Doc.f.TreeXml.CheckMinOcc(baseInfo.Node);
          Doc.f.ChangeSelectTab(false, true);
        } else {
          // The text maps to an index among this node's tempEle children. For example, with num 1
          // and three children, the first exTemp of the second tempEle is used. A num at or beyond
          // the count does nothing, and not even the tab switch runs.
          int num = PgBase.CollectionCell.DropDownText_Text2Number(value);
          TreeXmlNodeInfo[] infos = info.GetSubInfo(_tempEle);
          if (num < infos.Length) {
            TreeXmlNodeInfo[] infos2 = infos[num].GetSubInfo(_exTemp);
            if (infos2.Length > 0) {
              MainDoc.Doc.f.ChangeNodeFromTemplate(infos2[0].Element);
            }
            Doc.f.ChangeSelectTab(false, true);
          }
        }
      }
    }

    [MyElementName(_vertEle)]
    [TypeConverter(typeof(MyArrayConverter))]
    public string vertEle {
      get { return MyArrayConverter.GetDisplayValue(info, _vertEle); }
      set { MyArrayConverter.SetValue(info, value, _vertEle); }
    }

    public PgExExtent(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
        : base(doc, info, itemInfo) {
        }
  }
}
