/*
 * Surface holds one surface entry as a kind (polygon or box) and a text value. Setting either
 * property rewrites the bound child node so that it holds a single element named after the kind,
 * wrapped in undo save points. UpdateElements rebuilds every "polygon" child of a PgBoundPoly from
 * an array of Surfaces and binds each Surface to its new node. Both constructors need a PgBase
 * selected in the property grid.
 */
using System.Collections.Generic;

using System.Xml.Schema;
using System.ComponentModel;
using Infragistics;

namespace eMetaEdit2
{
	#region Propeties

    [TypeConverterAttribute(typeof(DefExpandableObjectConverter))]  
	public class Surface : PgBase
	{
        /// <summary>
        /// The document and both infos come from the grid's selected object, cast to PgBase.
        /// </summary>
        public Surface()
            : base(MainDoc.Doc, ((PgBase)MainDoc.Doc.f.pg.SelectedObject).info, ((PgBase)MainDoc.Doc.f.pg.SelectedObject).info)
        {
        }
        public Surface(TreeXmlNodeInfo ninfo_, SurfaceSelect eSelect, string sValue)
            : base(MainDoc.Doc, ((PgBase)MainDoc.Doc.f.pg.SelectedObject).info, ((PgBase)MainDoc.Doc.f.pg.SelectedObject).info)
        {
            this._subInfo = ninfo_;
            this._種類 = eSelect;
            this._値 = sValue;
        }
        /// <summary>
        /// While this is null, RealTimeProc writes nothing. A Surface made with the parameterless
        /// constructor stays unbound until UpdateElements sets it.
        /// </summary>
        private TreeXmlNodeInfo _subInfo = null;        // 編集対象のinfo
        
		public enum SurfaceSelect
		{
			polygon,
			box
		}
        private SurfaceSelect _種類 = SurfaceSelect.polygon;
        public SurfaceSelect 種類
        {
            get { return this._種類; }
            set
            {
                this._種類 = value;
                // Each assignment writes straight to the node.
                RealTimeProc();
            }
        }
        private string _値 = "";
        public string 値
        {
            get { return this._値; }
            set
            {
                this._値 = value;
                RealTimeProc();
            }
        }


        public bool _bUpdateRealTime = true;// FrmSurfacePicker内で更新を停止する時に利用　設定後リアルタイム更新へ戻す予定無し
        public void RealTimeProc()
        {
            if (_subInfo != null)
            {
                if (_bUpdateRealTime == false) return;

                // A save point on each side of the rewrite lets the change be undone as one step.
                MainDoc.Doc.f.UndoAddSavePoint();

                string sKind = "";
                if (this.種類 == SurfaceSelect.polygon)
                {
                    sKind = "polygon";
                }
                else
                {
                    sKind = "box";
                }

                // 念のためすべて削除
                _subInfo.RemoveAll();

                // The old contents are cleared first, so the node ends with a single "polygon" or
                // "box" child holding the value.
                _subInfo.SetSubElementInnerText(sKind, this.値, true);

                MainDoc.Doc.f.UndoAddSavePoint();
            }
        }
        public static void UpdateElements(PgBoundPoly pg, Surface[] surfaces)
        {
            TreeXmlNodeInfo info = pg.info;

            // 念のため全ノード削除
            {
                TreeXmlNodeInfo[] subInfos = info.GetSubInfo(new string[] { "polygon" });
                if (subInfos.Length > 0)
                {
                    // Removes all the "polygon" children through the parent of the first one.
                    subInfos[0].Parent.Remove(subInfos);
                }
            }

            foreach (Surface s in surfaces)
            {
                string spath = "polygon";
                string sKind = "";
                if (s.種類 == SurfaceSelect.polygon)
                {
                    sKind = "polygon";
                }
                else
                {
                    sKind = "box";
                }

                // Each Surface gets a new "polygon" child whose inner element is named after its
                // kind.
                TreeXmlNodeInfo infoNew = info.AddSubElement(new string[] { spath });
                infoNew.SetSubElementInnerText(sKind, s.値, true);
                s._subInfo = infoNew;
            }
        }
        public override string ToString()
        {
            // An empty string leaves the grid cell for the item blank.
            return "";
        }
    }

	#endregion
}
