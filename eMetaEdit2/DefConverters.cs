/*
 * Property-grid support for data-type objects bound to XML elements. DefArrayConverter shows an
 * array as a count and expands it into one row per element, named from [1] upward.
 * DefTypeDescriptor is the base for objects whose setters write into the bound element through
 * SetInnerText, with each write wrapped in undo save points. DefUITypeEditor wraps the stock array
 * editor and, before opening it, turns off those live writes on the old elements. The three
 * MyEnumConverter subclasses add nothing to their base.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace eMetaEdit2
{
    /// <summary>
    /// 配列向けのTypeConverter。件数を表示し、展開した行は"[1]"から番号を付ける
    /// (MainFormはこの番号をXPathの位置として使う)。
    /// </summary>
    public class DefArrayConverter : ArrayConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // For example, a three-element array shows "(3件のデータが登録されています。)"; a non-array value or
            // any other target type goes to the base converter.
            if (destinationType == typeof(string) && value is Array)
            {
                return string.Format("({0}件のデータが登録されています。)", ((Array)value).Length);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            Array ary = value as Array;
            if (ary == null)
            {
                // Returning null gives no child rows for a non-array value.
                return null;
            }
            PropertyDescriptor[] props = new PropertyDescriptor[ary.Length];
            for (int i = 0; i < ary.Length; i++)
            {
                // Each descriptor stores only an index, and the element is read from whatever
                // array the grid passes in later.
                props[i] = new ItemDescriptor(ary.GetType(), i);
            }
            return new PropertyDescriptorCollection(props);
        }

        /// <summary>
        /// 配列のi番目の要素。名前は1始まりの"[i+1]"。
        /// </summary>
        private class ItemDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// Zero-based position in the array; only the display name is one-based.
            /// </summary>
            private int _index;

            /// <summary>
            /// Index 0 is named "[1]" and index 2 is named "[3]"; the property type is the array's
            /// element type.
            /// </summary>
            public ItemDescriptor(Type arrayType, int index)
                : base(arrayType, "[" + (index + 1).ToString() + "]", arrayType.GetElementType(), null)
            {
                _index = index;
            }
            public override object GetValue(object component)
            {
                Array ary = component as Array;
                // A non-array component or a shorter array gives null instead of throwing.
                return (ary != null && _index < ary.Length) ? ary.GetValue(_index) : null;
            }
            public override void SetValue(object component, object value)
            {
                Array ary = component as Array;
                if (ary != null && _index < ary.Length)
                {
                    ary.SetValue(value, _index);
                    // The change event is raised only after a successful write; an out-of-range
                    // index changes nothing and raises nothing.
                    OnValueChanged(component, EventArgs.Empty);
                }
            }
        }
    }

    /// <summary>
    /// 値オブジェクトを展開して表示するTypeConverter。表示文字列はToString()。
    /// </summary>
    public class DefExpandableObjectConverter : ExpandableObjectConverter
    {
    }

    /// <summary>
    /// XMLの要素(_info)に結びついたデータ型のオブジェクトの基本クラス。
    /// プロパティにはMyElementNameで_infoからの相対パスを付ける。
    /// </summary>
    [TypeConverter(typeof(DefExpandableObjectConverter))]
    public class DefTypeDescriptor
    {
        /// <summary>
        /// 結びついている要素。配列エディタで新しく作られたものはnull。
        /// </summary>
        public TreeXmlNodeInfo _info = null;
        /// <summary>
        /// 偽のとき、プロパティの変更をXMLに書かない(配列エディタで編集中の古い要素)。
        /// </summary>
        public bool _bUpdateRealTime = true;

        public DefTypeDescriptor()
        {
        }
        public DefTypeDescriptor(TreeXmlNodeInfo info)
        {
            _info = info;
        }

        /// <summary>
        /// 結びついている要素の子要素に値を書く。
        /// </summary>
        protected void SetInnerText(string sPath, string sValue)
        {
            // Objects made by the array editor have no element, and old elements are muted during
            // editing; in either case nothing is written.
            if (_info == null || !_bUpdateRealTime)
            {
                return;
            }
            // Save points before and after bracket the write as one undo step, and the one in
            // finally is added even if the write throws.
            MainDoc.Doc.f.UndoAddSavePoint();
            try
            {
                // The static flag is cleared only for this write and restored in finally, so an
                // exception cannot leave it false for later callers.
                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = false;
                // The path is split on '/', so "a/b" gives the steps a, then b, below the bound
                // element.
                _info.SetSubElementInnerText(sPath.Split('/'), sValue);
            }
            finally
            {
                TreeXmlNodeInfo.bAddSubElementWithMinOccElement = true;
                MainDoc.Doc.f.UndoAddSavePoint();
            }
        }
    }

    /// <summary>
    /// データ型の配列を編集するエディタ。元のエディタ(配列エディタ)を包み、編集中は古い要素からXMLへの
    /// 書き込みを止め、編集後の配列をプロパティに返す。
    /// </summary>
    public class DefUITypeEditor : UITypeEditor
    {
        private UITypeEditor _baseEditor = null;

        public DefUITypeEditor(UITypeEditor editor)
        {
            _baseEditor = editor;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            GridItem item = context as GridItem;
            if (item != null)
            {
                // The grid row is expanded before the editor opens.
                item.Expanded = true;
            }
            // Every DefTypeDescriptor or Surface element of the incoming array is muted, so edits
            // to the old elements inside the editor do not reach the XML. Elements of other types
            // are left as they are.
            if (value is Array)
            {
                foreach (object o in (Array)value)
                {
                    if (o is DefTypeDescriptor)
                    {
                        ((DefTypeDescriptor)o)._bUpdateRealTime = false;
                    }
                    else if (o is Surface)
                    {
                        ((Surface)o)._bUpdateRealTime = false;
                    }
                }
            }
            // The wrapped editor's result is returned unchanged, so the property receives the
            // edited array.
            return _baseEditor.EditValue(context, provider, value);
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // This and the remaining members forward to the wrapped editor, so the grid shows the
            // same edit button and painting.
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

    /// <summary>
    /// メタデータの文字セット(MD_CharacterSetCode)の選択。
    /// </summary>
    public class mdCharConverter : MyEnumConverter
    {
    }

    /// <summary>
    /// 品質評価の種類(typeQuanEval)の選択。
    /// </summary>
    public class typeQuanEvalConverter : MyEnumConverter
    {
    }

    /// <summary>
    /// キーワードの型(MD_KeywordTypeCode)の選択。
    /// </summary>
    public class keyTypConverter : MyEnumConverter
    {
    }
}
