/*
 * Wraps another UITypeEditor and takes over only one case of editing. When a property-grid item
 * holds an array of PgRefSysInfo.日付要素 or PgIdCitation.日付要素 values, the items are copied into
 * FrmDateCollection.InputType entries and edited in a FrmDateCollection dialog. The result is then
 * rebuilt as a new array of the property's own element type. Every other call, including painting
 * and the edit style, goes straight to the editor given to the constructor, so that editor must be
 * non-null before any member is used.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using Infragistics.Win.UltraWinGrid;
using BZ.Data;
using BZ.Text;
using System.Drawing.Drawing2D;

namespace eMetaEdit2
{
    /// <summary>
    /// Both attributes are demands, so each caller up the stack must hold unmanaged-code permission
    /// and full trust.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class UITypeDateEditor : UITypeEditor
    {
        private UITypeEditor _baseEditor = null;
        public UITypeDateEditor(UITypeEditor editor)
        {
            _baseEditor = editor;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Only a property-grid row is expanded and edited here; any other context goes to the
            // wrapped editor unchanged.
            GridItem item = context as GridItem;
            if (item == null)
            {
                return _baseEditor.EditValue(context, provider, value);
            }
            // The edited row is expanded and each of its direct child rows is collapsed before the
            // dialog opens.
            item.Expanded = true;
            if (item.GridItems != null)
            {
                foreach (GridItem gi in item.GridItems)
                {
                    gi.Expanded = false;
                }
            }
            if (value is Array)
            {
                FrmDateCollection frm = new FrmDateCollection();
                ArrayList alin = new ArrayList();
                // 日付タイプは表示名で持つので、ダイアログにはコードで渡す
                XXmlSchemaElement xseType = ((PgBase)context.Instance).info.XSchemaElement.GetSubSchemaElement2((((PgBasePropertyDescripter)context.PropertyDescriptor).GetPath() + "/refDateType").Split('/'));

                // Only items of the two 日付要素 types are copied, so the dialog can receive fewer
                // entries than the array holds. Each copied original has _bUpdateRealTime cleared,
                // and its refDateType text is turned into a code through the schema element looked
                // up above.
                Array av = (Array)value;
                foreach (object o in av)
                {
                    if (o is PgRefSysInfo.日付要素)
                    {
                        PgRefSysInfo.日付要素 date = (PgRefSysInfo.日付要素)o;
                        date._bUpdateRealTime = false;
                        FrmDateCollection.InputType inp = new FrmDateCollection.InputType();
                        inp._dt = date.refDate;
                        inp._sType = xseType.GetCodeFromEnumDisplay(date.refDateType);
                        alin.Add(inp);
                    }
                    else if (o is PgIdCitation.日付要素)
                    {
                        PgIdCitation.日付要素 date = (PgIdCitation.日付要素)o;
                        date._bUpdateRealTime = false;
                        FrmDateCollection.InputType inp = new FrmDateCollection.InputType();
                        inp._dt = date.refDate;
                        inp._sType = xseType.GetCodeFromEnumDisplay(date.refDateType);
                        alin.Add(inp);
                    }
                }
                // InputDatas is assigned a typed FrmDateCollection.InputType[], so the ArrayList
                // is copied into one entry by entry.
                FrmDateCollection.InputType[] inAry = new FrmDateCollection.InputType[alin.Count];
                for (int j = 0;j < alin.Count;j++)
                {
                    inAry[j] = (FrmDateCollection.InputType)alin[j];
                }
                frm.InputDatas = inAry;
                // On OK the result is a new array built from the dialog's entries; on any other
                // result the original value is returned unchanged. The dialog is disposed on both
                // paths, after InputDatas has been read.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    FrmDateCollection.InputType[] rets = frm.InputDatas;
                    frm.Dispose();
                    int iRetLength = rets.Length;
                    Array avRet = null;
                    // The element type follows the property's declared type; for example a
                    // PgIdCitation.日付要素[] property with three returned entries yields a
                    // PgIdCitation.日付要素[3].
                    if (context.PropertyDescriptor.PropertyType == typeof(PgRefSysInfo.日付要素[]))
                    {
                        avRet = new PgRefSysInfo.日付要素[iRetLength];
                    }
                    else if (context.PropertyDescriptor.PropertyType == typeof(PgIdCitation.日付要素[]))
                    {
                        avRet = new PgIdCitation.日付要素[iRetLength];
                    }
                    for (int i = 0; i < iRetLength; i++)
                    {
                        if (context.PropertyDescriptor.PropertyType == typeof(PgRefSysInfo.日付要素[]))
                        {
                            PgRefSysInfo.日付要素 r = new PgRefSysInfo.日付要素();
                            // Each returned entry becomes a fresh object, and refDateType receives
                            // _sType exactly as the dialog returned it.
                            r.refDate = rets[i]._dt;
                            r.refDateType = rets[i]._sType;
                            avRet.SetValue(r, i);
                        }
                        else if (context.PropertyDescriptor.PropertyType == typeof(PgIdCitation.日付要素[]))
                        {
                            PgIdCitation.日付要素 r = new PgIdCitation.日付要素();
                            r.refDate = rets[i]._dt;
                            r.refDateType = rets[i]._sType;
                            avRet.SetValue(r, i);
                        }
                    }
                    return avRet;
                }
                frm.Dispose();
                return value;
            }
            else
            {
                return _baseEditor.EditValue(context, provider, value);
            }
        }
        /// <summary>
        /// Edit style, paint support and painting come only from the wrapped editor, so the grid
        /// shows the same button and preview as without this wrapper.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return _baseEditor.GetEditStyle(context);
        }
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return _baseEditor.GetPaintValueSupported(context);
        }
        public override void PaintValue(PaintValueEventArgs e)
        {
            _baseEditor.PaintValue(e);
        }
    }
}
