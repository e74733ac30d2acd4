/*
 * Adds custom property-grid behaviour to the editor. The StringConverter subclasses supply fixed
 * drop-down lists: an add entry plus numbered entries for repeated child elements, true/false, or
 * enumeration texts taken from the schema. The UITypeEditor subclasses either open modal array
 * dialogs or move the tree selection to a child node. PgBasePropertyDescripter wraps an existing
 * descriptor and reads the element path from the property's MyElementNameAttribute. That path
 * drives its name, description, category and read-only state. The converters and editors resolve
 * the same path against the info of the object selected in MainDoc.Doc.f.pg, and move to a node by
 * calling ChangeNodeFromTemplate and then ChangeSelectTab(false, true).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace eMetaEdit2
{
    /// <summary>
    /// 配列向けのTypeConverter
    /// </summary>
    public class MyArrayConverter : StringConverter
    {
        /// <summary>
        /// GetStandardValuesSupported
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // True makes the grid show a drop-down of the values from GetStandardValues.
            return true;
        }

        /// <summary>
        /// GetStandardValuesExclusive
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // True limits the cell to the listed entries, so the user cannot type free text.
            return true;
        }

        /// <summary>
        /// GetStandardValues
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Without an instance there is no node to inspect, so the base converter's values are
            // used.
            if (context.Instance != null)
            {
                // Starts empty so a descriptor of any other type fails the length check below and
                // falls back to the base list.
                string sPath = "";
                PgBasePropertyDescripter pgd = context.PropertyDescriptor as PgBasePropertyDescripter;
                if (pgd != null)
                {
                    sPath = pgd.GetPath();
                }

                // GetPath returns null when the property carries no MyElementNameAttribute, and
                // then sPath.Length throws, so only an empty path falls through to the base list.
                if (sPath.Length > 0)
                {
                    // The node comes from the grid's selected object, not from context.Instance,
                    // so the path is resolved from the selected node.
                    PgBase pgSelected = MainDoc.Doc.f.pg.SelectedObject as PgBase;
                    TreeXmlNodeInfo info = pgSelected.info;

                    // The path is split into element names, so "a/b" becomes ["a","b"], and
                    // GetSubInfo returns the existing child infos found along it.
                    TreeXmlNodeInfo[] subInfos = info.GetSubInfo(sPath.Split('/'));

                    // The schema element for the same path is needed only for its MaxOccurs limit.
                    System.Xml.Schema.XmlSchemaElement xse = info.XSchemaElement.GetSubSchemaElement(sPath);

                    int count = subInfos.Length;
                    int iFirstNumber = 0;
                    string[] saEntries = null;
                    // An add entry is offered when there is no schema element or when more
                    // occurrences are allowed. For example, MaxOccurs 3 with 2 existing children
                    // gives three entries: the add entry, then numbers 0 and 1. With 3 children
                    // only the three numbers remain.
                    if (xse == null || xse.MaxOccurs > count)
                    {
                        saEntries = new string[count + 1];
                        saEntries[0] = PgBase.CollectionCell.DropDownText_Add;
                        iFirstNumber = 1;
                    }
                    else
                    {
                        saEntries = new string[count];
                        iFirstNumber = 0;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        // Numbered entries start after the add entry when it is present, so
                        // saEntries[iFirstNumber + i] keeps the add entry in slot 0.
                        saEntries[iFirstNumber + i] = PgBase.CollectionCell.DropDownText_Number2Text(i);
                    }
                    // Entry texts come from DropDownText_Number2Text, which SetValue reverses with
                    // DropDownText_Text2Number.
                    return new StandardValuesCollection(saEntries);
                }
            }
            return base.GetStandardValues(context);
        }

        /// <summary>
        /// PDの値をInfoに設定する
        /// </summary>
        /// <param name="info">設定対象のInfo</param>
        /// <param name="value">設定する値</param>
        /// <param name="saElementName">設定対象の配列の要素名</param>
        public static void SetValue(TreeXmlNodeInfo info, string value, params string[] saElementName)
        {
            // An empty selection changes nothing and does not move the selection.
            if (value.Length < 1) return;
            TreeXmlNodeInfo[] subInfos;

            // Picking the add entry creates a new child at the element-name path and then moves
            // the selection onto it.
            if (PgBase.CollectionCell.IsDropDownText_Add(value))
            {
                // 新規追加の場合
                TreeXmlNodeInfo infoNew = info.AddSubElement(saElementName);
                // The new element is shown first, and the tab change follows. Every jump in this
                // file uses the same pair of calls.
                MainDoc.Doc.f.ChangeNodeFromTemplate(infoNew.Element);
                MainDoc.Doc.f.ChangeSelectTab(false, true);
            }
            else
            {
                // 既存の場合
                int index = PgBase.CollectionCell.DropDownText_Text2Number(value);
                // The number maps back to a position in the same GetSubInfo list that
                // GetStandardValues counted, so entry i selects subInfos[i].
                subInfos = info.GetSubInfo(saElementName);
                // A number past the last entry selects nothing.
                if (index < subInfos.Length)
                {
                    MainDoc.Doc.f.ChangeNodeFromTemplate(subInfos[index].Element);
                    MainDoc.Doc.f.ChangeSelectTab(false, true);
                }
            }
        }

        /// <summary>
        /// Infoから表示用の値を抽出して返す
        /// </summary>
        /// <param name="info">取得対象のInfo</param>
        /// <param name="saElementName">取得対象のInfoの配列の要素名</param>
        /// <returns>表示用値</returns>
        public static string GetDisplayValue(TreeXmlNodeInfo info, params string[] saElementName)
        {
            // Counts the existing children at the path. For example, 3 children give
            // "(3件のデータが登録されています。)".
            TreeXmlNodeInfo[] subInfos = info.GetSubInfo(saElementName);

            return string.Format("({0}件のデータが登録されています。)", subInfos.Length);
        }
    }




    /// <summary>
    /// Its button does not edit the value. It moves the tree selection to the child node named by
    /// the property's element path, and creates the nodes along that path when none exist yet.
    /// </summary>
    public class JumpEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// ポップアップのprovider
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // All three must be present, otherwise the value is returned without navigating.
            if (context != null && context.Instance != null && provider != null)
            {
                string sPath = "";
                PgBasePropertyDescripter pgd = context.PropertyDescriptor as PgBasePropertyDescripter;
                if (pgd != null)
                {
                    sPath = pgd.GetPath();
                }

                if (sPath.Length > 0)
                {
                    bool bJumped = false;
                    PgBase pgSelected = MainDoc.Doc.f.pg.SelectedObject as PgBase;
                    TreeXmlNodeInfo info = pgSelected.info;

                    {
                        // ユーザーが使用しようとしているノードを取る            
                        TreeXmlNodeInfo[] subInfos = info.GetSubInfo(sPath.Split('/'));
                        // The first existing node at the full path is the target.
                        if (subInfos.Length > 0)
                        {
                            MainDoc.Doc.f.ChangeNodeFromTemplate(subInfos[0].Element);
                            MainDoc.Doc.f.ChangeSelectTab(false, true);
                            bJumped = true;
                        }
                    }

                    // With no existing node, the path is walked one element at a time.
                    if (bJumped == false)
                    {
                        TreeXmlNodeInfo infoStep = info; // 辿っているノード

                        string[] saPath = sPath.Split('/'); // こどものえれめんとめい
                        foreach (string sElementName in saPath)
                        {
                            // A name with no matching schema element is skipped and infoStep stays
                            // where it is, so the walk continues from the last resolved node.
                            System.Xml.Schema.XmlSchemaElement xse = infoStep.XSchemaElement.GetSubSchemaElement(sElementName);
                            if (xse != null)
                            {
                                // At each step the first existing child is reused, and a new one
                                // is added only when none exists. For path "a/b" with an existing
                                // a but no b, this lands on a new b under the first a.
                                TreeXmlNodeInfo[] subInfos = infoStep.GetSubInfo(xse);
                                if (subInfos != null && subInfos.Length > 0)
                                {
                                    infoStep = subInfos[0];
                                }
                                else
                                {
                                    infoStep = infoStep.AddSubElement(sElementName);
                                }

                                // If AddSubElement returns null the walk stops, and the null skips
                                // the final jump.
                                if (infoStep == null) break;
                            }
                        }
                        if (infoStep != null)
                        {
                            MainDoc.Doc.f.ChangeNodeFromTemplate(infoStep.Element);
                            MainDoc.Doc.f.ChangeSelectTab(false, true);
                        }
                    }
                }
            }
            // The property value itself is returned unchanged. Only the selection moves.
            return value;
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                // Modal gives the cell a button that calls EditValue.
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }
    }

    /// <summary>
    /// Edits a string[] property in the FrmStringCollection2 dialog and returns the dialog's array
    /// as the new value.
    /// </summary>
    public class StringCollectionEditor : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            // The property grid passes its GridItem as the context. Any other context falls
            // through to the base editor.
            System.Windows.Forms.GridItem gridItem = context as System.Windows.Forms.GridItem;

            if (gridItem != null)
            {
                // The runtime type must be exactly string[]. Anything else falls through to the
                // base editor.
                if (value.GetType() == typeof(string[]))
                {
                    using (FrmStringCollection2 fr = new FrmStringCollection2())
                    {
                        // The dialog starts from the current array. If the dialog does not return
                        // OK, control reaches base.EditValue, which keeps the old value.
                        fr.InputStrings = (string[])value;
                        if (System.Windows.Forms.DialogResult.OK == fr.ShowDialog())
                        {
                            // After an accepted edit the grid item is expanded so its array
                            // entries are visible.
                            gridItem.Expanded = true;             // まるではたらきかたのだめなやつやん
                            return fr.InputStrings;
                        }
                    }
                }

            }


            return base.EditValue(context, provider, value);
        }
    }

    /// <summary>
    /// Uses the same pattern as StringCollectionEditor for decimal[] values, with
    /// FrmDecimalCollection.
    /// </summary>
    public class DecimalCollectionEditor : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            System.Windows.Forms.GridItem gridItem = context as System.Windows.Forms.GridItem;
            if (gridItem != null)
            {
                // Only an exact decimal[] opens the dialog.
                if (value.GetType() == typeof(decimal[]))
                {
                    using (FrmDecimalCollection fr = new FrmDecimalCollection())
                    {
                        fr.InputDecimals = (decimal[])value;
                        if (System.Windows.Forms.DialogResult.OK == fr.ShowDialog())
                        {
                            gridItem.Expanded = true;             // まるではたらきかたのだめなやつやん
                            return fr.InputDecimals;
                        }
                    }
                }

            }


            return base.EditValue(context, provider, value);
        }
    }

    /// <summary>
    /// Uses the same pattern as StringCollectionEditor for int[] values, with FrmInt32Collection.
    /// </summary>
    public class Int32CollectionEditor : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            System.Windows.Forms.GridItem gridItem = context as System.Windows.Forms.GridItem;
            if (gridItem != null)
            {
                // Only an exact int[] opens the dialog.
                if (value.GetType() == typeof(int[]))
                {
                    using (FrmInt32Collection fr = new FrmInt32Collection())
                    {
                        fr.InputInt32s = (int[])value;
                        if (System.Windows.Forms.DialogResult.OK == fr.ShowDialog())
                        {
                            gridItem.Expanded = true;             // まるではたらきかたのだめなやつやん
                            return fr.InputInt32s;
                        }
                    }
                }

            }


            return base.EditValue(context, provider, value);
        }
    }




    /// <summary>
    /// true false 変換
    /// </summary>
    public class PgBooleanConverter : StringConverter
    {
        /// <summary>
        /// GetStandardValuesSupported
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// GetStandardValuesExclusive
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// GetStandardValues
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The two lowercase strings are the only choices, because the list is exclusive.
            return new StandardValuesCollection(new string[] { "true", "false" });
        }
    }


    /// <summary>
    /// 列挙体変換
    /// </summary>
    public class MyEnumConverter : StringConverter
    {
        /// <summary>
        /// GetStandardValuesSupported
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// GetStandardValuesExclusive
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// GetStandardValues
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Without a PgBasePropertyDescripter there is no element path, so the base list is
            // used.
            PgBasePropertyDescripter pgd = context.PropertyDescriptor as PgBasePropertyDescripter;
            if (pgd != null)
            {
                PgBase pg = MainDoc.Doc.f.pg.SelectedObject as PgBase;
                if (pg != null)
                {
                    string sPath = pgd.GetPath();

                    // The path is first resolved against the schema of the grid's selected object.
                    XXmlSchemaElement xse = pg.info.XSchemaElement.GetSubSchemaElement2(sPath);
                    if (xse != null)
                    {
                        // The drop-down shows the schema element's enumeration display texts.
                        return new StandardValuesCollection(xse.GetEnumDisplays());
                    }
                    else if (context.Instance is PgBase)
                    {
                        // If that fails, the same path is tried against context.Instance, which
                        // may be a different PgBase from the grid's selected object.
                        pg = (PgBase)context.Instance;

                        xse = pg.info.XSchemaElement.GetSubSchemaElement2(sPath);
                        if (xse != null)
                        {
                            return new StandardValuesCollection(xse.GetEnumDisplays());
                        }
                    }
                }
            }
            return base.GetStandardValues(context); //値の一覧
        }
    }


    /// <summary>
    /// デリゲーターでinfoをラップするPropertyDescriptor
    /// </summary>
    public class PgBasePropertyDescripter : PropertyDescriptor
    {
        /// <summary>
        /// Value access, reset, serialization, name, type and component type all go to this wrapped
        /// descriptor.
        /// </summary>
        internal PropertyDescriptor basePropertyDescriptor;

        internal MainDoc _doc = null;
        /// <summary>
        /// The node that DisplayName, Description, Category and IsReadOnly query by element path.
        /// </summary>
        internal TreeXmlNodeInfo _info = null;

        /// <summary>
        /// Passing the wrapped descriptor to the base constructor carries over its name and
        /// attributes, so GetPath can find the MyElementNameAttribute on the original property.
        /// </summary>
        public PgBasePropertyDescripter(MainDoc doc, TreeXmlNodeInfo info, PropertyDescriptor basePropertyDescriptor) : base(basePropertyDescriptor)
        {

            _doc = doc;
            _info = info;

            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get
            {
                return basePropertyDescriptor.ComponentType;
            }
        }

        public override string DisplayName
        {
            get
            {
                // The name comes from the node for the path. A null or empty result falls back to
                // the wrapped descriptor's name.
                string sRet = "";
                string ele_path = this.GetPath();
                if (ele_path != null && ele_path.Length > 0)
                {
                    sRet = _info.GetJName(ele_path);// xmlの要素名に依存
                }
                if (sRet != null && sRet.Length > 0)
                {
                    return sRet;
                }
                else
                {
                    return basePropertyDescriptor.DisplayName;
                }
            }
        }

        public override string Description
        {
            get
            {
                // The same lookup-then-fallback order as DisplayName, using the node's description
                // for the path.
                string sRet = "";
                string ele_path = this.GetPath();
                if (ele_path != null && ele_path.Length > 0)
                {
                    sRet = _info.GetDescription(ele_path);
                }
                if (sRet != null && sRet.Length > 0)
                {
                    return sRet;
                }
                else
                {
                    return basePropertyDescriptor.Description;
                }
            }
        }

        public override object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }

        /// <summary>
        /// エレメントパスに xml上readonlyか
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // Read-only state comes only from the node. The wrapped descriptor is never asked.
                // With no path the property stays writable, and an empty path is still passed to
                // GetReadOnly.
                string ele_path = this.GetPath();
                bool bReadOnly = false;
                if (ele_path != null)
                {
                    bReadOnly = _info.GetReadOnly(ele_path);// xmlの要素名に依存
                }
                return bReadOnly;
            }
        }

        public override string Name
        {
            get
            {
                return basePropertyDescriptor.Name;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return basePropertyDescriptor.PropertyType;
            }
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }

        public override string Category
        {
            get
            {
                // The same lookup-then-fallback order as DisplayName, using the node's category
                // for the path.
                string sRet = "";

                string ele_path = this.GetPath();
                if (ele_path != null && ele_path.Length > 0)
                {
                    sRet = _info.GetCategory(ele_path);// xmlの要素名に依存
                }

                if (sRet != null && sRet.Length > 0)
                {
                    return sRet;
                }
                else
                {
                    return basePropertyDescriptor.Category;
                }
            }
        }
        // プロパティに添付されている MyElementNameAttribute のパスを返す
        internal string GetPath()
        {
            // The first MyElementNameAttribute found supplies the path. Without one the result is
            // null.
            foreach (Attribute attr in this.Attributes)
            {
                if (attr is MyElementNameAttribute)
                {
                    MyElementNameAttribute ma = (MyElementNameAttribute)attr;
                    return ma.ElementPath;
                }
            }
            return null;
        }

        public override object GetEditor(Type editorBaseType)
        {
            // The base editor is wrapped only when it is a UITypeEditor and the property type
            // matches one of the listed array types exactly. All other editors are returned as
            // they are.
            object editor = base.GetEditor(editorBaseType);
            if (editor is System.Drawing.Design.UITypeEditor)
            {
                if (this.PropertyType == typeof(PgRefSysInfo.日付要素[]))
                {
                    // Both date element array types get UITypeDateEditor, and the four other
                    // listed array types get DefUITypeEditor.
                    editor = new UITypeDateEditor((System.Drawing.Design.UITypeEditor)editor);
                }
                else if (this.PropertyType == typeof(PgIdCitation.日付要素[]))
                {
                    editor = new UITypeDateEditor((System.Drawing.Design.UITypeEditor)editor);
                }
                else if (this.PropertyType == typeof(Surface[]))
                {
                    editor = new DefUITypeEditor((System.Drawing.Design.UITypeEditor)editor);
                }
                else if (this.PropertyType == typeof(配布形式要素[]))
                {
                    editor = new DefUITypeEditor((System.Drawing.Design.UITypeEditor)editor);
                }
                else if (this.PropertyType == typeof(交換任意選択要素[]))
                {
                    editor = new DefUITypeEditor((System.Drawing.Design.UITypeEditor)editor);
                }
                else if (this.PropertyType == typeof(オンライン要素[]))
                {
                    editor = new DefUITypeEditor((System.Drawing.Design.UITypeEditor)editor);
                }
            }
            return editor;
        }
    }

    /// <summary>
    /// ExpandableをキャンセルしたPgBaseTypeConverter
    /// </summary>
    public class PgBaseTypeConverter : TypeConverter
    {
        //
        // まとめ:
        //     指定したオブジェクトを指定したデータ型に変換できるかどうかを示す値を返します。
        //
        // パラメーター:
        //   context:
        //     オプションの書式情報を提供する System.ComponentModel.ITypeDescriptorContext。
        //
        //   sourceType:
        //     変換に使用するデータ型を表す System.Type。
        //
        // 戻り値:
        //     指定した型にオブジェクトを変換できる場合は true。それ以外の場合は false。
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Every override in this class returns the base TypeConverter result unchanged.
            return base.CanConvertFrom(context, sourceType);
        }
        //
        // まとめ:
        //     type 変換機構を入力オブジェクトから指定した型に変換できるかどうかを示す値を返します。
        //
        // パラメーター:
        //   context:
        //     オプションの書式情報を提供する System.ComponentModel.ITypeDescriptorContext。
        //
        //   destinationType:
        //     出力オブジェクトの型を表す System.Type。
        //
        // 戻り値:
        //     変換機構がオブジェクト型から指定した型に変換できる場合は true。それ以外の場合は false。
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)

        {
            return base.CanConvertTo(context, destinationType);
        }

        //
        // まとめ:
        //     入力オブジェクトを現在のフォーマットで型変換機構を使用して変換に変換します
        //
        // パラメーター:
        //   context:
        //     オプションの書式情報を提供する System.ComponentModel.ITypeDescriptorContext。
        //
        //   culture:
        //     結果として表示する System.Globalization.CultureInfo。
        //
        //   value:
        //     変換するオブジェクト。
        //
        // 戻り値:
        //     変換されたオブジェクト。
        //
        // 例外:
        //   T:System.NotSupportedException:
        //     変換を実行できない場合。
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }
        //
        // まとめ:
        //     指定した値オブジェクトを指定した型に変換します。
        //
        // パラメーター:
        //   context:
        //     オプションの書式情報を提供する System.ComponentModel.ITypeDescriptorContext。
        //
        //   culture:
        //     結果として表示する System.Globalization.CultureInfo。
        //
        //   value:
        //     変換するオブジェクト。
        //
        //   destinationType:
        //     変換する必要がある値の型を表す System.Type。
        //
        // 戻り値:
        //     変換された value。
        //
        // 例外:
        //   T:System.ArgumentNullException:
        //     destinationType は null です。
        //
        //   T:System.NotSupportedException:
        //     変換を実行できないときにスローされます。
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return base.ConvertTo(context, culture, value, destinationType);
        }
        //
        // まとめ:
        //     TypeConverter の指定した値に対して、GetCreateInstanceSupported で以前に指定したプロパティを使用して新しいオブジェクトを作成します。
        //
        // パラメーター:
        //   context:
        //     オプションの書式情報を提供する System.ComponentModel.ITypeDescriptorContext。
        //
        //   propertyValues:
        //     オブジェクトの作成に使用するプロパティの System.Collections.IDictionary。このディクショナリのキーは、作成するオブジェクトのプロパティ名。値はプロパティ値となります。
        //
        // 戻り値:
        //     新規に作成されたオブジェクト。作成できない場合は null。
        //
        // 例外:
        //   T:System.ArgumentNullException:
        //     一つ以上のプロパティの値が propertyValues で指定されていません。
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return base.CreateInstance(context, propertyValues);
        }
        //
        // まとめ:
        //     新しいオブジェクトを CreateInstance メソッドで作成できるかどうかを示す値を返します。
        //
        // パラメーター:
        //   context:
        //     オプションの書式情報を提供する System.ComponentModel.ITypeDescriptorContext。
        //
        // 戻り値:
        //     TypeConverter が CreateInstance メソッドを使用して新規インスタンスを作成できる場合は true。それ以外の場合は false。
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return base.GetCreateInstanceSupported(context);
        }
    }
}
