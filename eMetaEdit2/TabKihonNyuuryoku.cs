/*
 * Shows an editor for one selected XML element and writes the edited value back into that element.
 * InitKihonNyuuryoku stores the node and chooses an input control from the element's schema type.
 * It fills that control from the element's text and records an input mode. UpdateData later uses
 * that mode to decide which control to copy back into the element. Sequence and choice complex
 * types are handed to a sheet wrapper that is created on first use and also receives resizes and
 * clicks. The VisibleMode setter hides every input group before it shows the chosen one.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using GrapeCity.Win.ElTabelle;
using GrapeCity.Win.Input;

namespace eMetaEdit2
{
    public class TabKihonNyuuryoku
    {
        /// <summary>
        /// Returns the node given to the last InitKihonNyuuryoku call, or null if that method has
        /// not run yet.
        /// </summary>
        public TreeXmlNodeInfo info
        {
            get
            {
                return _info;
            }
        }


        /// <summary>
        /// The owning form holds every control this class reads or sets, and it is used without a
        /// null check.
        /// </summary>
        MainForm f = null;
        TreeXmlNodeInfo _info = null;
        /// <summary>
        /// Stays null until Sheet0 is first read.
        /// </summary>
        KN_Sheet _Sheet0 = null;


        /// <summary>
        /// Starts as Unknown, so the first assignment of Unknown changes nothing and leaves the
        /// controls in their designer state.
        /// </summary>
        EVisibleMode _VisibleMode = EVisibleMode.Unknown;
        /// <summary>
        /// Reset to NONE by each InitKihonNyuuryoku call. It stays NONE when no simple-value
        /// control is set up, and UpdateData then writes nothing from the controls.
        /// </summary>
        EInputMode _eInputMode = EInputMode.NONE;


        public TabKihonNyuuryoku(MainForm f)
        {
            this.f = f;
        }


        public GrapeCity.Win.ElTabelle.WorkBook WB0
        {
            get
            {
                return f.WorkBookElemntKihonNyuuryoku;
            }
        }

        /// <summary>
        /// Creates the sheet wrapper on first access, so callers never see null here.
        /// </summary>
        public KN_Sheet Sheet0
        {
            get
            {
                if (_Sheet0 == null)
                {
                    _Sheet0 = new KN_Sheet(f);
                }
                return _Sheet0;
            }
        }


        private EVisibleMode VisibleMode
        {
            get
            {
                return _VisibleMode;
            }
            set
            {
                // Nothing happens when the mode is unchanged. Because the label is hidden here on
                // every change, callers must show the label only after they assign the mode.
                if (_VisibleMode != value)
                {
                    WB0.Visible = false;
                    f.panelHelp.Visible = true;
                    f.gbString.Visible = false;
                    f.gbComboBox.Visible = false;
                    f.gbDate2.Visible = false;
                    f.gbNumber.Visible = false;
                    f.label.Visible = false;

                    // Unknown matches no case, so only the help panel stays visible.
                    switch (value)
                    {
                        case EVisibleMode.WorkBook:
                            WB0.Visible = true;
                            break;
                        case EVisibleMode.String:
                            f.gbString.Visible = true;
                            break;
                        case EVisibleMode.ComboBox:
                            f.gbComboBox.Visible = true;
                            break;
                        case EVisibleMode.Date:
                            f.gbDate2.Visible = true;
                            break;
                        case EVisibleMode.Number:
                            f.gbNumber.Visible = true;
                            break;
                    }
                    _VisibleMode = value;
                }
            }
        }



        /// <summary>
        /// Returns early on any other tab, so a resize there does not create the sheet wrapper.
        /// </summary>
        public void DoResize()
        {
            if (f.TabMode != MainForm.ETabMode.KihonNyuuryoku)
            {
                return;
            }
            Sheet0.DoResize();
        }



        /// <summary>
        /// A save point is added even when no node is set, because that first call comes before the
        /// null check.
        /// </summary>
        public void UpdateData()
        {
            f.UndoAddSavePoint();

            if (_info == null)
            {
                return;
            }

            // Moves the sheet's active cell to the origin and pumps pending window messages. This
            // happens for every element type, before any value is read.
            Sheet0.Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(0, 0);
            Application.DoEvents();

            // ComplexType_Empty and any type not listed fall through, so only the two save points
            // happen.
            switch (_info.XSchemaElement.SchemaElementType)
            {
                case XXmlSchemaElement.ESchemaElementType.ComplexType_Seqence:
                case XXmlSchemaElement.ESchemaElementType.ComplexType_Choice:
                    Sheet0.UpdateData();
                    break;
                case XXmlSchemaElement.ESchemaElementType.ComplexType_Datatype:
                case XXmlSchemaElement.ESchemaElementType.SimpleType_Restriction:
                case XXmlSchemaElement.ESchemaElementType.SchemaDataType:
                    if (_eInputMode == EInputMode.COMBOBOX)
                    {
                        //  非常事態宣言の宣言切替等を選択ボックスで入力した場合はここ;
                        if (_info.XSchemaElement.SchemaDataType != null && _info.XSchemaElement.SchemaDataType.ValueType == typeof(bool))
                        {
                            // With no selection, the element text becomes empty.
                            if (f.comboBox.SelectedIndex == -1)
                            {
                                _info.Element.InnerText = "";
                            }
                            else
                            {
                                // Boolean items are written as shown, so index 1 writes "false".
                                _info.Element.InnerText = f.comboBox.Items[f.comboBox.SelectedIndex].ToString();
                            }
                        }
                        else
                        {
                            if (f.comboBox.SelectedIndex == -1)
                            {
                                _info.Element.InnerText = "";
                            }
                            else
                            {
                                string sDisplay = f.comboBox.Items[f.comboBox.SelectedIndex].ToString();
                                // Maps the shown label back to its stored code, which reverses the
                                // GetEnumDisplayFromCode lookup done in InitKihonNyuuryoku.
                                _info.Element.InnerText = _info.XSchemaElement.GetCodeFromEnumDisplay(sDisplay);
                            }
                        }
                    }
                    else if (_eInputMode == EInputMode.STRING)
                    {
                        //  文字入力の場合はここ;
                        _info.Element.InnerText = f.editString.Text;
                    }
                    else if (_eInputMode == EInputMode.DATE)
                    {
                        //  日付入力の場合はここ;
                        if (f.dateTimePicker2.Value == null)
                        {
                            _info.Element.InnerText = "";
                        }
                        else
                        {
                            // Otherwise the picker's value is formatted with the document-wide
                            // date format.
                            _info.Element.InnerText = f.dateTimePicker2.Value.ToString(MainDoc.DateFormat);
                        }
                    }
                    else if (_eInputMode == EInputMode.NUMBER)
                    {
                        //  数値入力の場合はここ;
                        _info.Element.InnerText = f.number.Text;
                    }
                    break;
            }

            // A second save point follows the write, so the state before and after the write are
            // both recorded.
            f.UndoAddSavePoint();
        }



        /// <summary>
        /// Reads SchemaDataType only for data-type elements and SchemaSimpleType only for
        /// restriction elements.
        /// </summary>
        public void InitKihonNyuuryoku(TreeXmlNodeInfo info)
        {
            _info = info;
            _eInputMode = EInputMode.NONE;

            //  基本入力で単項目が選ばれた場合;
            if (_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.SchemaDataType || _info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Datatype)
            {
                //  文字列型の場合;
                if (_info.XSchemaElement.SchemaDataType.ValueType == typeof(string) || _info.XSchemaElement.SchemaDataType.ValueType == typeof(System.Uri) ||
                    _info.XSchemaElement.SchemaDataType.ValueType == typeof(System.TimeSpan))
                {
                    //  文字入力の場合はここ;
                    VisibleMode = EVisibleMode.String;
                    // String, Uri and TimeSpan values are all edited as free text with no format
                    // mask. The label shows the full CLR type name, such as "System.String".
                    f.gbString.Dock = DockStyle.Fill;
                    f.gbString.Text = _info.GetJName();
                    f.editString.Format = "";
                    f.editString.AllowSpace = true;
                    f.editString.Text = _info.Element.InnerText;
                    f.label.Visible = true;
                    f.label.Text = _info.XSchemaElement.SchemaDataType.ValueType.ToString();
                    _eInputMode = EInputMode.STRING;
                }
                //  日付型の場合;
                else if (_info.XSchemaElement.SchemaDataType.ValueType == typeof(DateTime))
                {
                    //  日付入力の場合はここ;
                    VisibleMode = EVisibleMode.Date;
                    f.gbDate2.Dock = DockStyle.Fill;
                    f.gbDate2.Text = _info.GetJName();
                    if (_info.Element.InnerText == "" || _info.Element.InnerText == MainDoc.NullDateText)
                    {
                        f.dateTimePicker2.Clear();
                    }
                    else
                    {
                        // This assignment also copies the raw text into the string editor as a
                        // side effect, then parses it into the picker. Empty text or the
                        // document's null-date text clears the picker instead.
                        f.dateTimePicker2.Value = DateTimeEx.Parse(f.editString.Text = _info.Element.InnerText);
                    }
                    _eInputMode = EInputMode.DATE;
                    //  #13132対応 単項目で選ばれた場合の型名を追加;
                    f.label.Visible = true;
                    f.label.Text = _info.XSchemaElement.SchemaDataType.ValueType.ToString();
                }
                else if (_info.XSchemaElement.SchemaDataType.ValueType == typeof(decimal))
                {
                    // The helper switches to the number panel and sets the input mode to NUMBER
                    // itself.
                    SetDecimalControl(_info);
                }
                else if (_info.XSchemaElement.SchemaDataType.ValueType == typeof(Boolean))
                {
                    // The items keep a fixed order: "true" is index 0 and "false" is index 1. Any
                    // other text, such as "1", leaves nothing selected, and a later UpdateData
                    // then writes an empty string.
                    f.gbComboBox.Dock = DockStyle.Fill;
                    f.gbComboBox.Text = _info.GetJName();
                    f.comboBox.Items.Clear();
                    f.comboBox.Items.Add("true");
                    f.comboBox.Items.Add("false");

                    VisibleMode = EVisibleMode.ComboBox;

                    if (_info.Element.InnerText == "true")
                    {
                        f.comboBox.SelectedIndex = 0;
                    }
                    else if (_info.Element.InnerText == "false")
                    {
                        f.comboBox.SelectedIndex = 1;
                    }
                    else
                    {
                        f.comboBox.SelectedIndex = -1;
                    }
                    _eInputMode = EInputMode.COMBOBOX;
                }

            }
            //  基本入力で単純型が選ばれた場合;
            else if (_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.SimpleType_Restriction)
            {
                //  選択肢がある場合（列挙型）;
                System.Xml.Schema.XmlSchemaSimpleType xst = _info.XSchemaElement.SchemaSimpleType;
                System.Xml.Schema.XmlSchemaSimpleTypeRestriction xstr;
                xstr = xst.Content as XmlSchemaSimpleTypeRestriction;
                // Branches on the local name of the restriction's base type. A base other than
                // string, positiveInteger or decimal sets no control and leaves the mode NONE.
                if (xstr.BaseTypeName.Name == "string")
                {
                    f.comboBox.Items.Clear();
                    // A non-empty list of enum labels selects the combo box. An empty list falls
                    // back to the free-text editor.
                    string[] astrEnum = _info.XSchemaElement.GetEnumDisplays();
                    if (astrEnum.Length > 0)
                    {
                        f.gbComboBox.Dock = DockStyle.Fill;
                        f.gbComboBox.Text = _info.GetJName();
                        f.comboBox.Items.AddRange(astrEnum);
                        string sDisplay = _info.XSchemaElement.GetEnumDisplayFromCode(_info.Element.InnerText);
                        VisibleMode = EVisibleMode.ComboBox;
                        // Selection is done by the label that matches the stored code, not by
                        // position.
                        f.comboBox.SelectedItem = sDisplay;
                        _eInputMode = EInputMode.COMBOBOX;
                    }
                    //  選択肢がない場合;
                    else
                    {
                        //  文字入力の場合はここ;
                        VisibleMode = EVisibleMode.String;
                        f.gbString.Text = _info.GetJName();
                        f.editString.Format = "";
                        f.editString.AllowSpace = true;
                        f.editString.Text = _info.Element.InnerText;
                        _eInputMode = EInputMode.STRING;
                    }

                    //  #13132対応 単純型の場合の型名を追加;
                    f.label.Visible = true;
                    // Produces text such as
                    // "System.Xml.Schema.XmlSchemaSimpleTypeRestriction-string".
                    f.label.Text = xstr.GetType() + "-" + xstr.BaseTypeName.Name;
                }
                else if (xstr.BaseTypeName.Name == "positiveInteger")
                {
                    //  文字入力の場合はここ;
                    VisibleMode = EVisibleMode.String;
                    f.gbString.Text = _info.GetJName();
                    // The text is cleared before the format changes to "9" and then reloaded from
                    // the element.
                    f.editString.Text = "";
                    f.editString.Format = "9";
                    f.editString.AllowSpace = true;
                    f.editString.Text = _info.Element.InnerText;
                    _eInputMode = EInputMode.STRING;

                    //  #13132対応 単純型の場合の型名を追加;
                    f.label.Visible = true;
                    f.label.Text = xstr.GetType() + "-" + xstr.BaseTypeName.Name;
                }
                //  数値の場合;
                else if (xstr.BaseTypeName.Name == "decimal")
                {
                    SetDecimalControl(_info);
                }
            }
            else if (_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Seqence)
            {
                // Sequence and choice types both load the node into the sheet before the workbook
                // is shown.
                Sheet0.Init(_info);
                VisibleMode = EVisibleMode.WorkBook;
            }
            else if (_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Choice)
            {
                // 選択する
                Sheet0.Init(_info);
                VisibleMode = EVisibleMode.WorkBook;
            }
            else if (_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Empty)
            {
                // Empty complex types and unrecognized types show no editor; only the help panel
                // remains.
                VisibleMode = EVisibleMode.Unknown;
            }
            else
            {
                VisibleMode = EVisibleMode.Unknown;
            }
            //  Update 2015/07/21 No.13131対応 ガイドを表示できるように機能追加;
            DisplayGuide();
        }
        /// <summary>
        /// The parameter hides the field of the same name, and both refer to the same node when
        /// called from InitKihonNyuuryoku.
        /// </summary>
        private void SetDecimalControl(TreeXmlNodeInfo _info)
        {
            VisibleMode = EVisibleMode.Number;
            f.gbNumber.Dock = DockStyle.Fill;
            f.gbNumber.Text = _info.GetJName();
            //  #13335対応 数値入力コントロールの最大値と最小値の表示修正（非表示対応）;
            f.number.MinValue = -99999999999999999999M;
            f.number.MaxValue = 99999999999999999999M;
            // Zero shows as "0". The pattern allows at most twenty integer digits and eight decimal
            // places.
            f.number.Format = new NumberFormat("###################0.########", "", "", "-", "", "Zero", "0");
            // An empty element shows "0". A later UpdateData therefore stores "0" where the
            // element had no text.
            if (_info.Element.InnerText == "")
            {
                f.number.Text = "0";
            }
            else
            {
                // If the control rejects the element's text, for example because it is not
                // numeric, "0" is shown instead.
                try
                {
                    f.number.Text = _info.Element.InnerText;
                }
                catch
                {
                    f.number.Text = "0";
                }
            }
            _eInputMode = EInputMode.NUMBER;
            //  #13132対応 単項目で選ばれた場合の型名を追加  数値の場合の型名を追加;
            f.label.Visible = true;
            // Restrictions show their base type's local name, such as "decimal". Data types show
            // the CLR name, such as "System.Decimal".
            if (_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.SimpleType_Restriction)
            {
                System.Xml.Schema.XmlSchemaSimpleType xst = _info.XSchemaElement.SchemaSimpleType;
                System.Xml.Schema.XmlSchemaSimpleTypeRestriction xstr;
                xstr = xst.Content as XmlSchemaSimpleTypeRestriction;
                f.label.Text = xstr.BaseTypeName.Name;
            }
            else
            {
                f.label.Text = _info.XSchemaElement.SchemaDataType.ValueType.ToString();
            }
        }



        /// <summary>
        /// Records which control UpdateData must read; NONE means no simple-value control was set
        /// up.
        /// </summary>
        enum EInputMode
        {
            NONE,
            COMBOBOX,
            STRING,
            DATE,
            NUMBER,
        }



        /// <summary>
        /// Each value except Unknown shows exactly one panel; Unknown shows none.
        /// </summary>
        enum EVisibleMode
        {
            Unknown,
            WorkBook,
            String,
            ComboBox,
            Date,
            Number,
        }



        /// <summary>
        /// Forwards the click to the sheet wrapper, creating that wrapper if needed.
        /// </summary>
        public void SheetClick(GrapeCity.Views.ElTabelle.Position pos)
        {
            Sheet0.SheetClick(pos);
        }

        /// <summary>
        /// //  Update 2015/07/21 No.13131対応 ガイドを表示できるように機能追加;
        /// ガイドを表示する。
        /// </summary>
        private void DisplayGuide()
        {
            // The guide text is looked up by the schema element's name. A missing entry becomes an
            // empty message, so the guide area is cleared rather than left with old text.
            string titleText = _info.GetJName();
            string messageText = f.Doc.GetGuideText(_info.XSchemaElement.SchemaElement.Name);
            if (messageText == null)
            {
                messageText = "";
            }
            f.DisplayGuide(titleText,messageText);
        }
    }
}
