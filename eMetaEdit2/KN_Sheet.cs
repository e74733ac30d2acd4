/*
 * Builds and runs a grid editor (a GrapeCity ElTabelle Sheet owned by the MainForm) that shows one
 * row per child element declared in the selected node's schema sequence or choice, and writes
 * edited values back into the XML element. Init takes a TreeXmlNodeInfo, resets the six columns
 * through InitSheet0, then fills rows with InitRow for a sequence or InitChoice for a choice. Each
 * row's editor (text, number, date, combo, label or button) is chosen from the child's schema type
 * and from how many instances of it already exist. Hidden columns keep the schema item index and
 * occurrence counts, which later clicks and writes read back. SheetClick turns button clicks into
 * adding children, a line-per-value dialog or a switch to a child node, and UpdateData copies cell
 * values into the XML unless Init is still running.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Diagnostics;

using GrapeCity.Win.ElTabelle;
using GrapeCity.Win.Editors;
using GrapeCity.Views.ElTabelle;


namespace eMetaEdit2 {
    /// <summary>
    /// Holds the MainForm it was built with and the TreeXmlNodeInfo now on screen. Init must run
    /// before SheetClick, UpdateData or GetXmlSchemaElement, because all of them dereference _info.
    /// </summary>
    public class KN_Sheet {
        private MainForm f = null;
        /// <summary>
        /// WB0 and Sheet0 read the form's workbook and sheet on every access, so this class keeps
        /// no grid of its own.
        /// </summary>
        public WorkBook WB0 { get {
                                  return f.WorkBookElemntKihonNyuuryoku;
                              }}
        public Sheet Sheet0 { get {
                                  return f.SheetElemntKihonNyuuryoku;
                              } }


        /// <summary>
        /// These captions are also lookup keys. GetSheetColumnNameToIndex finds a column by
        /// comparing them with the header captions, so changing one changes both what is shown and
        /// what is found.
        /// </summary>
        static private string COLUMN_NAME_SCHEMA_INDEX = "スキーマインデックス";
        static private string COLUMN_NAME_ELEMNT       = "エレメント名";
        static private string COLUMN_NAME_MIN_OCCURS   = "最小出現回数";
        static private string COLUMN_NAME_MAX_OCCURS   = "最大出現回数";
        static private string COLUMN_NAME_OCCURS       = "現在の出現回数";
        static private string COLUMN_NAME_VALUE        = "入力(値)";

        /// <summary>
        /// SheetClick compares a button's text with these constants to pick its action, so a cell's
        /// caption decides what a click does.
        /// </summary>
        static private string BUTTON_NAME_ADD          = "追加";
        static private string BUTTON_NAME_EDIT         = "編集";
        static private string BUTTON_NAME_CHOICE       = "選択";

        /// <summary>
        /// Each index is resolved on every read through the caption cache. It is -1 while no header
        /// has that caption, for example before InitSheet0 has set the headers.
        /// </summary>
        public int ColumnIndexSchemaIndex{get{return GetSheetColumnNameToIndex(COLUMN_NAME_SCHEMA_INDEX);}}
        public int ColumnIndexElmentName{get{return GetSheetColumnNameToIndex(COLUMN_NAME_ELEMNT);}}
        public int ColumnIndexMinOccurs{get{return GetSheetColumnNameToIndex(COLUMN_NAME_MIN_OCCURS);}}
        public int ColumnIndexMaxOccurs{get{return GetSheetColumnNameToIndex(COLUMN_NAME_MAX_OCCURS);}}
        public int ColumnIndexOccurs{get{return GetSheetColumnNameToIndex(COLUMN_NAME_OCCURS);}}
        public int ColumnIndexValue{get{return GetSheetColumnNameToIndex(COLUMN_NAME_VALUE);}}

        /// <summary>
        /// _info is the node Init last loaded. _Sheet0Index caches caption-to-column lookups and
        /// stays null until the first lookup or after InitSheet0 clears it.
        /// </summary>
        TreeXmlNodeInfo _info = null;
        Hashtable _Sheet0Index = null;

        /// <summary>
        /// A counter rather than a flag. Init raises and lowers it in try/finally, and UpdateData
        /// does nothing while it is above zero, so cells filled during row building are not written
        /// back into the XML.
        /// </summary>
        int _iInitializing = 0;

        public KN_Sheet(MainForm f) {
            this.f = f;
        }
        /// <summary>
        /// Creates the cache lazily. On a miss it scans headers 0 to MaxColumns-1 and stores the
        /// first match, e.g. after InitSheet0 the lookup of COLUMN_NAME_VALUE finds column 2 and
        /// caches 2. Misses are not stored, so an unknown caption rescans on each call and returns
        /// -1.
        /// </summary>
        public int GetSheetColumnNameToIndex(string sColumn) {
            if(_Sheet0Index == null) {
                _Sheet0Index = new Hashtable();
            }
            object oIndex = _Sheet0Index[sColumn];
            if(oIndex == null) {
                for(int i=0, count=Sheet0.MaxColumns; i<count; i++) {
                    if(Sheet0.ColumnHeaders[i].Caption == sColumn) {
                        _Sheet0Index[sColumn] = i;
                        return i;
                    }
                }
                return -1;
            }
            // The Hashtable holds boxed ints, so a hit is unboxed here.
            return (int)oIndex;
        }
        /// <summary>
        /// Reads the row's hidden schema-index cell and uses its number as a position in
        /// _info.XSchemaElement.SchemaItems. Empty or non-numeric text leaves -1, and the method
        /// returns null. It also returns null for a negative row, for an index past the end, and
        /// for an item that is not an XmlSchemaElement.
        /// </summary>
        public XmlSchemaElement GetXmlSchemaElement(int iRow) {
            XmlSchemaElement ret = null;
            if(iRow >= 0) {
                int iShemaIndex = -1;
                try {
                    iShemaIndex = int.Parse(Sheet0[this.ColumnIndexSchemaIndex, iRow].Text);
                }
                catch(Exception) {
                }
                if(iShemaIndex != -1 &&
                    _info.XSchemaElement.SchemaItems != null &&
                    iShemaIndex < _info.XSchemaElement.SchemaItems.Count) {
                        ret = _info.XSchemaElement.SchemaItems[iShemaIndex] as XmlSchemaElement;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the index-th existing child that has the row's element name, or null when fewer
        /// children exist. Every caller in this class passes index 0.
        /// </summary>
        private XmlElement GetXmlElement(int iRow, int index) {
            XmlSchemaElement elm = GetXmlSchemaElement(iRow);
            // index counts the direct children of that name, as InitRow does.
            XmlElement[] elmList = _info.GetSubElement(elm.Name);
            if(index >= elmList.Length) {
                return null;
            }
            return elmList[index];
        }
        /// <summary>
        /// A missing child reads as "", so the display code treats a missing element and an empty
        /// one alike.
        /// </summary>
        private string GetXmlElementText(int iRow, int index) {
            XmlElement node = GetXmlElement(iRow, index);
            if(node == null) {
                return "";
            }
            return node.InnerText;
        }
        /// <summary>
        /// Empty or null text clears the InnerText of an existing child but leaves the element in
        /// place, and does nothing when no child exists. Non-empty text with no child goes to
        /// SetSubElementInnerText, keyed by the schema name. The XML is only assigned when the text
        /// really differs.
        /// </summary>
        private void SetXmlElementText(int iRow, int index, string sText) {
            XmlElement node = GetXmlElement(iRow, index);
            if(sText == null || sText=="") {
                if(node != null) {
                    // Already empty, so the node is left untouched.
                    if(node.InnerText == "") {
                        return;
                    }
                    node.InnerText = "";
                }
            }
            else {
                if(node == null) {
                    XmlSchemaElement elmSel = GetXmlSchemaElement(iRow);
                    _info.SetSubElementInnerText(elmSel.Name, sText);       // このスキーマ行がない場合は追加する
                }
                else {
                    if(node.InnerText != sText) {
                        node.InnerText = sText;
                    }
                }
            }
        }
        /// <summary>
        /// Shrinks the sheet to one row and one column, then sets the six-column layout. The
        /// columns are, in order: schema index, name, value, min, max and current occurrences.
        /// </summary>
        private void InitSheet0() {
            Sheet0.MaxColumns = 1;
            Sheet0.MaxRows = 1;
        
            XmlSchemaElement selSchemaElement = _info.SchemaElement;
            XmlSchemaComplexType xSchemaComplexType = _info.XSchemaElement.SchemaComplexType;
            XmlSchemaSequence seqSchemaSequence = _info.XSchemaElement.SchemaSequence;

            Sheet0.MaxColumns = 6;
            Sheet0.ColumnHeaders[0].Caption = COLUMN_NAME_SCHEMA_INDEX;
            Sheet0.ColumnHeaders[1].Caption = COLUMN_NAME_ELEMNT;
            Sheet0.ColumnHeaders[2].Caption = COLUMN_NAME_VALUE;
            Sheet0.ColumnHeaders[3].Caption = COLUMN_NAME_MIN_OCCURS;
            Sheet0.ColumnHeaders[4].Caption = COLUMN_NAME_MAX_OCCURS;
            Sheet0.ColumnHeaders[5].Caption = COLUMN_NAME_OCCURS;
            // Only the value column is unlocked for typing. Columns 0, 3, 4 and 5 are hidden but
            // still hold data that GetXmlSchemaElement, AddSubElement and SheetClick_Choice parse
            // back.
            Sheet0.Columns[0].Lock = true;
            Sheet0.Columns[1].Lock = true;
            Sheet0.Columns[2].Lock = false;
            Sheet0.Columns[3].Lock = true;
            Sheet0.Columns[4].Lock = true;
            Sheet0.Columns[5].Lock = true;
            Sheet0.Columns[0].Hidden = true;
            Sheet0.Columns[3].Hidden = true;
            Sheet0.Columns[4].Hidden = true;
            Sheet0.Columns[5].Hidden = true;

            // Captions have just been rewritten, so the cache is dropped and the next lookup
            // rescans the headers.
            _Sheet0Index = null;
        }
        /// <summary>
        /// Fills row nRow for schema element sel and stores nIndexSchema as its hidden index. It
        /// counts the existing children, and for a sequence parent adds children until MinOccurs is
        /// met. It then picks the value editor: a typed editor or an edit button when MaxOccurs is
        /// 1, a choice, add or edit button while below MaxOccurs, or an empty label once full. Last
        /// it records min, max and current counts.
        /// </summary>
        private void InitRow(XmlSchemaElement sel, int nRow, int nIndexSchema) {
            int index = 0;
            // Counts only direct children with the same name.
            foreach(XmlNode node in _info.Element.ChildNodes) {
                if(node == null) {
                    continue;
                }
                if(node.Name == sel.Name) {
                    index++;
                }
            }
                        
            Sheet0[this.ColumnIndexSchemaIndex, nRow].Value = nIndexSchema;
            Sheet0[this.ColumnIndexElmentName, nRow].Value = _info.GetJName(sel.Name);
                                    
            // Top-up example: MinOccurs 2 with one existing child gives nAdd = 1. AddSubElement
            // runs once and index becomes 2. MinOccurs is a decimal, hence the conversions.
            if(_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Seqence &&
                    index < sel.MinOccurs
                    ) {
                int nAdd = Convert.ToInt32(sel.MinOccurs - Convert.ToDecimal(index));
                for(int i=0; i<nAdd; i++) {
                    _info.AddSubElement(sel);
                }
                index = Convert.ToInt32(sel.MinOccurs);
            }


            // A single-occurrence element is edited in place, so the cell mirrors the text of its
            // first child (index 0).
            if(sel.MaxOccurs == 1) {
                object o = sel.ElementType;
                
                // A simple type is replaced by its BaseSchemaType. When that base is a built-in
                // datatype, the checks below see it.
                if(o is XmlSchemaSimpleType ) {
                    XmlSchemaSimpleType t = (XmlSchemaSimpleType)o;
                    o = t.BaseSchemaType;
                }
                if(o is XmlSchemaDatatype) {
                    XXmlSchemaElement xType = new XXmlSchemaElement(sel);
                    
                    XmlSchemaDatatype type = o as XmlSchemaDatatype;
                    // A restriction over string with enumeration values gets a fixed combo of
                    // display texts, and without them a plain text editor. A restriction over
                    // decimal gets a NumberEditor. A restriction on any other base gets no editor
                    // from this method.
                    if(xType.SchemaElementType == XXmlSchemaElement.ESchemaElementType.SimpleType_Restriction) {
                        XmlSchemaSimpleType simpleType = xType.SchemaSimpleType;
                        XmlSchemaSimpleTypeRestriction r = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                        if(r.BaseTypeName.Name == "string") {
                            string[] astrEnum = xType.GetEnumDisplays();
                            if(astrEnum.Length > 0) {
                                Sheet0[this.ColumnIndexValue, nRow].Value = null;
                                ComboBoxEditor combo = new ComboBoxEditor();
                                combo.Editable = false;
                                combo.Items.AddRange(astrEnum);
                                Sheet0[this.ColumnIndexValue, nRow].Editor = combo;
                                // Text is set rather than Value because the combo lists display
                                // strings. The stored code is mapped to its display here, and
                                // UpdateData maps it back with GetCodeFromEnumDisplay.
                                Sheet0[this.ColumnIndexValue, nRow].Text = xType.GetEnumDisplayFromCode(GetXmlElementText(nRow, 0));
                            }
                            else {
                                Sheet0[this.ColumnIndexValue, nRow].Editor = (new TextEditor());
                                Sheet0[this.ColumnIndexValue, nRow].Value = GetXmlElementText(nRow, 0);
                            }
                        }
                        else if(r.BaseTypeName.Name == "decimal") {
                            NumberEditor number = new NumberEditor();
                            // The pattern shows at least one integer digit and at most five
                            // decimal places.
                            number.Format = new GrapeCity.Win.Editors.NumberFormat("###########0.#####", "", "", "", "", "0", "<NULL>");
                            Sheet0[this.ColumnIndexValue, nRow].Editor = number;
                            try {
                                // decimal.Parse throws on "" (no child yet) as well as on bad
                                // text, and the catch leaves the cell empty either way.
                                decimal d = decimal.Parse(GetXmlElementText(nRow, 0));
                                Sheet0[this.ColumnIndexValue, nRow].Value = d;
                            }
                            catch(Exception) {
                                Sheet0[this.ColumnIndexValue, nRow].Value = null;
                            }
                        }
                    }
                    else if(type.ValueType == typeof(string) || type.ValueType == typeof(Uri)) {
                        Sheet0[this.ColumnIndexValue, nRow].Editor = (new TextEditor());
                        Sheet0[this.ColumnIndexValue, nRow].Value = GetXmlElementText(nRow, 0);
                    }
                    else if(type.ValueType == typeof(decimal)) {
                        Sheet0[this.ColumnIndexValue, nRow].Value = null;
                        NumberEditor number = new NumberEditor();
                        number.Format = MainDoc.NumberFormatForDicimal;
                        Sheet0[this.ColumnIndexValue, nRow].Editor = number;
                        Sheet0[this.ColumnIndexValue, nRow].Value = GetXmlElementText(nRow, 0);
                    }
                    else if(type.GetType().ToString() == "System.Xml.Schema.Datatype_date") {
                        DateEditor date = new DateEditor();
                        date.ShowDropDown = true;
                        date.Format = new DateFormat(MainDoc.DateFormat, "", "");
                        Sheet0[this.ColumnIndexValue, nRow].Text = "";
                        Sheet0[this.ColumnIndexValue, nRow].Value = null;
                        Sheet0[this.ColumnIndexValue, nRow].Editor = date;
                        string str = GetXmlElementText(nRow, 0);
                        if(str.Length < 1 || str == MainDoc.NullDateText) {
                            Sheet0[this.ColumnIndexValue, nRow].Value = null;
                        }
                        else {
                            Sheet0[this.ColumnIndexValue, nRow].Value = DateTime.Parse(str);
                        }
                    }
                    else if(type.ValueType == typeof(bool)) {
                        Sheet0[this.ColumnIndexValue, nRow].Value = null;
                        ComboBoxEditor combo = new ComboBoxEditor();
                        combo.Editable = false;
                        combo.Items.Add("true");
                        combo.Items.Add("false");
                        Sheet0[this.ColumnIndexValue, nRow].Editor = combo;
                        Sheet0[this.ColumnIndexValue, nRow].Text = GetXmlElementText(nRow, 0);
                    }
                    else if(type.ValueType == typeof(TimeSpan)) {
                        Sheet0[this.ColumnIndexValue, nRow].Editor = (new TextEditor());
                        Sheet0[this.ColumnIndexValue, nRow].Value = GetXmlElementText(nRow, 0);
                    }
                }
                else if(o is XmlSchemaComplexType) {
                    ButtonEditor be = new ButtonEditor(BUTTON_NAME_EDIT);
                    be.ShowFocusRectangle = false;
                    Sheet0[this.ColumnIndexValue, nRow].Editor = be;
                }
            }
            else if(index < sel.MaxOccurs) {
                if(_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Choice &&
                    index == 0) {
                    ButtonEditor be = new ButtonEditor(BUTTON_NAME_CHOICE);
                    be.ShowFocusRectangle = false;
                    Sheet0[this.ColumnIndexValue, nRow].Editor = be;
                }
                else {
                    XmlSchemaDatatype t = sel.ElementType as XmlSchemaDatatype;
                    string buttonText = null;
                    if(new Decimal(1) < sel.MaxOccurs && t != null && t.ValueType == typeof(string)) {
                        buttonText = BUTTON_NAME_EDIT;
                    }
                    else {
                        if(index == 0) {
                            if(!(new Decimal(1) < sel.MaxOccurs && t != null && t.ValueType == typeof(string))){
                                buttonText = BUTTON_NAME_ADD;
                            }
                            else {
                                buttonText = BUTTON_NAME_EDIT;
                            }
                        }
                        else {
                            buttonText = BUTTON_NAME_EDIT;
                        }
                    }
                    ButtonEditor be = new ButtonEditor(buttonText);
                    be.ShowFocusRectangle = false;
                    Sheet0[this.ColumnIndexValue, nRow].Editor = be;
                }
            }
            else {
                LabelEditor label = new LabelEditor();
                Sheet0[this.ColumnIndexValue, nRow].Editor = label;
                Sheet0[this.ColumnIndexValue, nRow].Value = "";
            }
            // The current count is stored as a string. AddSubElement and SheetClick_Choice parse
            // it back with int.Parse.
            Sheet0[this.ColumnIndexMinOccurs, nRow].Value = sel.MinOccursString;
            Sheet0[this.ColumnIndexMaxOccurs, nRow].Value = sel.MaxOccursString;
            Sheet0[this.ColumnIndexOccurs, nRow].Value = index.ToString();
            // Row height is the header height plus 2.
            Sheet0.Rows[nRow].Height = Sheet0.ColumnHeaders.Height + 2;
        }
        
        /// <summary>
        /// Applies only to sequence and choice layouts. After autofit, any width left over goes to
        /// the value column, counting only visible columns. Example: sheet width 500 with visible
        /// columns summing to 320 widens the value column by 180.
        /// </summary>
        public void DoResize() {
            if(_info == null) {
                return;
            }
            if(_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Seqence ||
                _info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Choice
                ) {
                Sheet0.AutofitColumnWidth();
                            
                int total = 0;
                for(int i=0; i<Sheet0.Columns.Count; i++) {
                    if(!Sheet0.Columns[i].Hidden) {
                        total += Sheet0.Columns[i].Width;
                    }
                }
                if(total < Sheet0.Width) {
                    int iValue = GetSheetColumnNameToIndex(COLUMN_NAME_VALUE);
                    Sheet0.Columns[iValue].Width += Sheet0.Width - total;
                }
            }
        }
        /// <summary>
        /// Loads info into the grid with redraw off. A sequence gets one row per Items entry and
        /// row i is built from item i. A choice goes through InitChoice. Other element kinds leave
        /// the grid as it is and only refresh the guide. DoResize and Redraw = true run in finally,
        /// so the sheet repaints even if building throws.
        /// </summary>
        public void Init(TreeXmlNodeInfo info) {
            try {
                _iInitializing++;
                _info = info;
                if(_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Seqence) {
                    XmlSchemaSequence seqSchemaSequence = _info.XSchemaElement.SchemaSequence;

                    WB0.Dock = DockStyle.Fill;
                    Sheet0.Redraw = false;
                    try {
                        WB0.Visible = true;
                        InitSheet0();
                        int count = seqSchemaSequence.Items.Count;
                        if(Sheet0.Columns.Count >= ColumnIndexValue) {
                            Sheet0[this.ColumnIndexValue, 0].Editor = new TextEditor();
                        }
                        Sheet0.Refresh();               // これをやらないと↑のGC.TextEditorが表示されない
                        // Row count equals the item count, so row number and schema index are the
                        // same for a sequence. Rows for non-element items are not filled by
                        // InitRow.
                        Sheet0.MaxRows = count;
                        for(int i=0; i<count; i++) {
                            if(seqSchemaSequence.Items[i] is XmlSchemaElement) {
                                XmlSchemaElement sel = seqSchemaSequence.Items[i] as XmlSchemaElement;
                                InitRow(sel, i, i);
                            }
                        }
                        // The label shows the CLR type name of the group kind being edited.
                        f.label.Visible = true;
                        f.label.Text = typeof(XmlSchemaSequence).ToString();
                    }
                    finally {
                        DoResize();
                        Sheet0.Redraw = true;
                    }
                }
                else if(_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Choice) {
                    XmlSchemaChoice choice = _info.XSchemaElement.SchemaChoice;

                    WB0.Dock = DockStyle.Fill;
                    Sheet0.Redraw = false;
                    try {
                        InitSheet0();
                        InitChoice(choice);

                        f.label.Visible = true;
                        f.label.Text = typeof(XmlSchemaChoice).ToString();
                        WB0.Visible = true;
                    }
                    finally {
                        DoResize();
                        Sheet0.Redraw = true;
                    }
                }
                DisplayGuide();
            }
            finally {
                // Decremented in finally, so an exception during building does not leave
                // UpdateData switched off.
                _iInitializing--;
            }
        }
        /// <summary>
        /// Writes one row per non-abstract element and packs the rows. sheet0Index counts written
        /// rows, while i, the position in choice.Items, goes into the hidden column. Example: Items
        /// [A, abstract B, C] gives MaxRows 2, with A in row 0 holding 0 and C in row 1 holding 2.
        /// An abstract item takes a row off MaxRows; other non-element items do not.
        /// </summary>
        private void InitChoice(XmlSchemaChoice choice) {
            int count = choice.Items.Count;
            int sheet0Index = 0;
            Sheet0.MaxRows = count;
            for(int i=0; i<count; i++) {
                if(choice.Items[i] is XmlSchemaElement) {
                    XmlSchemaElement sel = choice.Items[i] as XmlSchemaElement;
                    
                    if(sel.IsAbstract) {
                        Sheet0.MaxRows = Sheet0.MaxRows - 1;
                        continue;
                    }

                    int index = 0;
                    foreach(XmlNode node in _info.Element.ChildNodes) {
                        if(node == null) {
                            continue;
                        }
                        if(node.Name == sel.Name) {
                            index++;
                        }
                    }

                    Sheet0[this.ColumnIndexSchemaIndex, sheet0Index].Value = i;
                    Sheet0[this.ColumnIndexElmentName, sheet0Index].Value = _info.GetJName(sel.Name);
                    {
                        // With no instance the row gets the choice button, below MaxOccurs the add
                        // button, and at MaxOccurs the edit button. Example: MaxOccurs 1 with one
                        // existing child shows the edit button. Choice rows only ever get buttons,
                        // so UpdateData writes nothing for them.
                        if(index == 0) {
                            ButtonEditor be = new ButtonEditor(BUTTON_NAME_CHOICE);
                            be.ShowFocusRectangle = false;
                            Sheet0[this.ColumnIndexValue, sheet0Index].Editor = be;
                        }
                        else if(index < sel.MaxOccurs) {
                            ButtonEditor be = new ButtonEditor(BUTTON_NAME_ADD);
                            be.ShowFocusRectangle = false;
                            Sheet0[this.ColumnIndexValue, sheet0Index].Editor = be;
                        }
                        else {
                            ButtonEditor be = new ButtonEditor(BUTTON_NAME_EDIT);
                            be.ShowFocusRectangle = false;
                            Sheet0[this.ColumnIndexValue, sheet0Index].Editor = be;
                        }
                    }
                    Sheet0[this.ColumnIndexMinOccurs, sheet0Index].Value = sel.MinOccursString;
                    Sheet0[this.ColumnIndexMaxOccurs, sheet0Index].Value = sel.MaxOccursString;
                    Sheet0[this.ColumnIndexOccurs, sheet0Index].Value = index.ToString();
                    Sheet0.Rows[sheet0Index].Height = Sheet0.ColumnHeaders.Height + 2;
                    sheet0Index++;
                }
            }
        }
        /// <summary>
        /// Holds the text of the menu item last clicked. SheetClick clears it before showing the
        /// menu and reads it right after.
        /// </summary>
        string _sContextMenuSel = "";
        private void ContextMenuX_OnClick(Object sender, EventArgs e) {
            MenuItem mi = sender as MenuItem;
            if(mi != null) {
                _sContextMenuSel = mi.Text;
            }
        }
        /// <summary>
        /// Acts only on a button cell in the value column. In a sequence, the add button calls
        /// AddSubElement, and the edit button opens the child, the string-list dialog or a pick
        /// menu. In a choice, the choice button goes to SheetClick_Choice, and the edit button
        /// opens the child only when exactly one exists.
        /// </summary>
        public void SheetClick(GrapeCity.Views.ElTabelle.Position pos) {
            Cell cell = Sheet0[pos.Column, pos.Row];
            ButtonEditor be = cell.Editor as ButtonEditor;
            if(be == null) {
                return;
            }
            if(Sheet0.ColumnHeaders[pos.Column].Caption != COLUMN_NAME_VALUE) {
                return;
            }
            if(Sheet0.ColumnHeaders[pos.Column].Caption == COLUMN_NAME_VALUE) {
                if(_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Seqence) {
                    if(be.Text == BUTTON_NAME_ADD) {
                        AddSubElement(pos);
                    }
                    else if(be.Text == BUTTON_NAME_EDIT) {
                        XmlSchemaElement schemaElement = GetXmlSchemaElement(pos.Row);
                        TreeXmlNodeInfo[] aSubInfo = _info.GetSubInfo(schemaElement);
                        XmlSchemaDatatype type = schemaElement.ElementType as XmlSchemaDatatype;

                        // Exactly one child and a single-occurrence element, so the form switches
                        // straight to that child's node.
                        if(aSubInfo.Length == 1 && schemaElement.MaxOccurs == 1) {
                            f.ChangeNodeFromKihon(aSubInfo[0].Element);
                            f.SetFocusTabVisible();
                        }
                        else if(new Decimal(1) < schemaElement.MaxOccurs && type != null && type.ValueType == typeof(string)) {
                            XmlElement[] nodes = _info.GetSubElement(schemaElement.Name);
                            string[] astrOld = new string[nodes.Length];
                            int i;
                            for(i=0; i<nodes.Length; i++) {
                                astrOld[i] = nodes[i].InnerText;
                            }
                            FrmStringCollection frm = new FrmStringCollection();
                            frm.textBox.Lines = (string[])astrOld.Clone();
                            if(frm.ShowDialog(f) == DialogResult.OK) {
                                // 何か変更があった場合だけ
                                bool bUnchanged = true;
                                // Unchanged means the same line count and every line equal. A
                                // difference in count alone, such as an extra blank line, counts
                                // as a change.
                                if(frm.textBox.Lines.Length == astrOld.Length) {
                                    for(i=0; i<astrOld.Length; i++) {
                                        if(frm.textBox.Lines[i] != astrOld[i]) {
                                            bUnchanged = false;
                                            break;
                                        }
                                    }
                                }
                                else {
                                    bUnchanged = false;
                                }
                                if(bUnchanged == false) {
                                    // All children of that name are removed and rebuilt. Trailing
                                    // empty lines are trimmed, inner empty lines become empty
                                    // elements, and the count is clipped to MaxOccurs. Example:
                                    // lines ["a","","b","",""] give "a","","b", or "a","" when
                                    // MaxOccurs is 2.
                                    _info.Remove(schemaElement.Name);
                                    int iCount = frm.textBox.Lines.Length;
                                    if(iCount > 0) {
                                        do {
                                            if(frm.textBox.Lines[iCount-1] != "") {
                                                break;
                                            }
                                            iCount--;
                                        } while(iCount > 0);

                                        if(iCount > schemaElement.MaxOccurs) {
                                            // For an unbounded element MaxOccurs is
                                            // decimal.MaxValue, which no int count exceeds, so
                                            // this cast is only reached with a finite limit.
                                            iCount = (int)schemaElement.MaxOccurs;
                                        }

                                        for(i=0; i<iCount; i++) {
                                            _info.AddSubElement(schemaElement, frm.textBox.Lines[i]);
                                        }
                                    }
                                    // Rebuilds the row so its button, count and label match the
                                    // new number of children. pos.Row is passed as the schema
                                    // index because sequence rows line up with item positions.
                                    InitRow(schemaElement, pos.Row, pos.Row);
                                }
                            }
                            frm.Dispose();
                        }
                        else {
                            // Otherwise a pop-up menu lists an entry labelled like
                            // BUTTON_NAME_ADD, only while fewer children than MaxOccurs exist,
                            // then one entry per existing child numbered from 0. It opens at the
                            // cell's centre. After Show returns, DoEvents lets the item's Click
                            // handler record its text before the menu is disposed.
                            bool bAdd = schemaElement.MaxOccurs > aSubInfo.Length;
                            ContextMenu mnu = new ContextMenu();
                            mnu.MenuItems.Clear();
                            if(bAdd) {
                                mnu.MenuItems.Add(new MenuItem("追加", new EventHandler(this.ContextMenuX_OnClick)));
                            }
                            for(int i=0; i<aSubInfo.Length; i++) {
                                string strIndex = i.ToString();
                                mnu.MenuItems.Add(new MenuItem(strIndex, new EventHandler(this.ContextMenuX_OnClick)));
                            }
                            Range range = new Range(pos, pos);
                            Rectangle rc = Sheet0.RangeToRectangle(range);
                            _sContextMenuSel = "";
                            mnu.Show(Sheet0, new Point(rc.Left + (rc.Width/2), rc.Top + (rc.Height/2)));
                            Application.DoEvents();
                            mnu.Dispose();

                            if(_sContextMenuSel == "追加") {
                                AddSubElement(pos);
                            }
                            else if(_sContextMenuSel.Length > 0) {
                                // A numeric entry is the child's position in aSubInfo, the same
                                // order the menu was built in.
                                int sel = int.Parse(_sContextMenuSel);
                                f.ChangeNodeFromKihon(aSubInfo[sel].Element);
                            }
                        }
                    }
                    else if(be.Text == BUTTON_NAME_CHOICE) {
                        int sel = int.Parse(Sheet0[this.ColumnIndexSchemaIndex, pos.Row].Text);
                    }
                }
                else if(_info.XSchemaElement.SchemaElementType == XXmlSchemaElement.ESchemaElementType.ComplexType_Choice) {
                    // In choice mode the hidden index is the position in the choice's Items
                    // written by InitChoice, which can differ from the row number.
                    int sel = int.Parse(Sheet0[this.ColumnIndexSchemaIndex, pos.Row].Text);
                    XmlSchemaElement selSchemaElement = ((XmlSchemaGroupBase)_info.XSchemaElement.SchemaChoice).Items[sel] as XmlSchemaElement;
                    if(be.Text == BUTTON_NAME_CHOICE) {
                        SheetClick_Choice(pos, _info.XSchemaElement.SchemaChoice, selSchemaElement);
                    }
                    else if(be.Text == BUTTON_NAME_EDIT) {
                        TreeXmlNodeInfo[] aSubInfo = _info.GetSubInfo(selSchemaElement);
                        if(aSubInfo.Length == 1) {
                            f.ChangeNodeFromKihon(aSubInfo[0].Element);
                            f.SetFocusTabVisible();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ｓｃｈｅｍａの らっこむえれめんと で、かつ、ちょいずの場合のクリック
        /// </summary>
        /// <param name="pos"></param>
        private void SheetClick_Choice(GrapeCity.Views.ElTabelle.Position pos, XmlSchemaChoice choice, XmlSchemaElement selRow) {
            XXmlSchemaChoice xType = new XXmlSchemaChoice(choice);
            
            // Only one alternative of a choice may exist. If the parent already has any child
            // whose name is among the choice's item names, the click is refused with a message
            // box.
            XmlElement elmParent = _info.Element;
            foreach(XmlNode node in elmParent.ChildNodes) {
                if(Array.IndexOf(xType.ChoiceItems, node.Name) != -1) {
                    MessageBox.Show(f, "すでに他のエレメントが登録されています。", "選択(xs:choice)", MessageBoxButtons.OK);
                    return;
                }
            }

            int indexCell = ColumnIndexOccurs;
            int index = int.Parse(Sheet0[indexCell, pos.Row].Value.ToString());

            TreeXmlNodeInfo infoNew = null;
            if(new decimal(index) >= selRow.MaxOccurs) {
                // MaxOccursを超えているので何もしない。「編集」ボタンが表示されていないはずだから。。。
            }
            else {
                // Adds one child for the chosen element and, when AddSubElement returns a node,
                // switches the form to it.
                if((infoNew = _info.AddSubElement(selRow)) != null) {
                    f.ChangeNodeFromKihon(infoNew.Element);
                    f.SetFocusTabVisible();
                }
            }
        }

        /// <summary>
        /// Reads the schema index and the current count from the hidden columns, then adds one
        /// child by index. On success it bumps the count cell. For the first instance of a
        /// single-occurrence simple type, it swaps in a matching editor and opens the cell for
        /// typing; for a complex type, it opens the new node. All other cases open the new node. It
        /// returns null when nothing was added.
        /// </summary>
        private TreeXmlNodeInfo AddSubElement(GrapeCity.Views.ElTabelle.Position pos) {
            int sel = int.Parse(Sheet0[this.ColumnIndexSchemaIndex, pos.Row].Text);
            XmlSchemaElement selRow = ((XmlSchemaGroupBase)_info.XSchemaElement.SchemaSequence).Items[sel] as XmlSchemaElement;
            int nIndex = int.Parse(Sheet0[this.ColumnIndexOccurs, pos.Row].Value.ToString());

            // A named simple type is looked through to its built-in base, so the editor switch
            // below sees string, decimal and so on.
            XmlSchemaDatatype type = selRow.ElementType as XmlSchemaDatatype;
            if(selRow.ElementType is XmlSchemaSimpleType) {
                XmlSchemaSimpleType t = (XmlSchemaSimpleType)selRow.ElementType;
                if(t.BaseSchemaType is XmlSchemaDatatype) {
                    type = (XmlSchemaDatatype)t.BaseSchemaType;
                }
            }

            TreeXmlNodeInfo infoNew = null;
            if((infoNew = _info.AddSubElement(sel)) != null) {
                nIndex++;
                Sheet0[this.ColumnIndexOccurs, pos.Row].Value = nIndex;     // 追加したので+1する
                if(nIndex == 1 && selRow.MaxOccurs == 1) {
                    if(type != null) {
                        if(type.ValueType == typeof(string)) {
                            Sheet0[this.ColumnIndexValue, pos.Row].Value = null;
                            Sheet0[this.ColumnIndexValue, pos.Row].Editor = new TextEditor();
                            // The active cell is moved to column 0 and then onto the value cell.
                            // EditState then opens that cell in the new editor.
                            Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(0, pos.Row);
                            Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(this.ColumnIndexValue, pos.Row);
                            Sheet0.EditState = true;
                            Sheet0.Refresh();
                        }
                        else if(type.ValueType == typeof(decimal)) {
                            Sheet0[this.ColumnIndexValue, pos.Row].Value = null;
                            NumberEditor number = new NumberEditor();
                            number.Format = MainDoc.NumberFormatForDicimal;
                            Sheet0[this.ColumnIndexValue, pos.Row].Editor = number;
                            Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(0, pos.Row);
                            Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(this.ColumnIndexValue, pos.Row);
                            Sheet0.EditState = true;
                            Sheet0.Refresh();
                        }
                        else if(type.ValueType == typeof(bool)) {
                            Sheet0[this.ColumnIndexValue, pos.Row].Value = null;
                            ComboBoxEditor combo = new ComboBoxEditor();
                            combo.Editable = false;
                            combo.Items.Add("true");
                            combo.Items.Add("false");
                            Sheet0[this.ColumnIndexValue, pos.Row].Editor = combo;
                            Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(0, pos.Row);
                            Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(this.ColumnIndexValue, pos.Row);
                            Sheet0.EditState = true;
                            Sheet0.Refresh();           // これをしないとなぜか残ってしまう。
                        }
                        else if(type.ValueType == typeof(TimeSpan)) {
                            Sheet0[this.ColumnIndexValue, pos.Row].Value = null;
                            Sheet0[this.ColumnIndexValue, pos.Row].Editor = new TextEditor();
                            Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(0, pos.Row);
                            Sheet0.ActivePosition = new GrapeCity.Views.ElTabelle.Position(this.ColumnIndexValue, pos.Row);
                            Sheet0.EditState = true;
                            Sheet0.Refresh();
                        }
                    }
                    else if(selRow.ElementType is XmlSchemaComplexType) {
                        XmlSchemaComplexType complex = selRow.ElementType as XmlSchemaComplexType;
                        XmlSchemaParticle particle = complex.Particle;
                        if(complex.Particle.GetType() == typeof(XmlSchemaChoice)) {
                            f.ChangeNodeFromKihon(infoNew.Element);
                            f.SetFocusTabVisible();
                        }
                        else if(complex.Particle.GetType() == typeof(XmlSchemaElement) ||
                                complex.Particle.GetType() == typeof(XmlSchemaSequence)
                            ) {
                            f.ChangeNodeFromKihon(infoNew.Element);
                            f.SetFocusTabVisible();
                        }
                    }
                }
                else {
                    f.ChangeNodeFromKihon(infoNew.Element);
                    f.SetFocusTabVisible();
                }

            }
            return infoNew;
        }

        /// <summary>
        /// Copies value cells back into the XML for sequence and choice layouts, always into the
        /// first child of each row's element. It is skipped during Init and before the value column
        /// exists. The editor type picks how the value is turned into text; buttons and labels
        /// carry no value.
        /// </summary>
        public void UpdateData() {
            if(_iInitializing > 0) {
                return;
            }

            switch(_info.XSchemaElement.SchemaElementType) {
                case XXmlSchemaElement.ESchemaElementType.ComplexType_Seqence:
                case XXmlSchemaElement.ESchemaElementType.ComplexType_Choice:
                    int indexCellValue = this.ColumnIndexValue;
                    if(indexCellValue == -1) {
                        return;         // まだ初期化されていない
                    }
                    int count = Sheet0.Rows.Count;

                    for(int i=0; i<count; i++) {
                        Cell cell = Sheet0[indexCellValue, i];
                        // A row with no schema element, e.g. the row of a nested choice, stands for
                        // no element and is not written back.
                        if(GetXmlSchemaElement(i) == null) {
                            continue;
                        }
                        // Editor types are matched exactly, so a subclass of one of these editors
                        // matches none of them.
                        Type type = cell.Editor.GetType();
                        if(type == typeof(ButtonEditor)) {
                            continue;
                        }
                        else if(type == typeof(LabelEditor)) {
                            continue;
                        }
                        else if(type == typeof(TextEditor)) {
                            // Text and number cells write Value.ToString(). A null value clears
                            // the child's text through SetXmlElementText.
                            if(cell.Value == null) {
                                SetXmlElementText(i, 0, null);
                            }
                            else {
                                SetXmlElementText(i, 0, cell.Value.ToString());
                            }
                            continue;
                        }
                        else if(type == typeof(DateEditor)) {
                            // An empty date cell clears the text. A set date is written with
                            // MainDoc.DateFormat, the same format InitRow uses for its DateEditor.
                            if(cell.Value == null) {
                                SetXmlElementText(i, 0, "");
                            }
                            else {
                                DateTime dt = (DateTime)cell.Value;
                                SetXmlElementText(i, 0, dt.ToString(MainDoc.DateFormat));
                            }
                            continue;
                        }
                        else if(type == typeof(NumberEditor)) {
                            if(cell.Value == null) {
                                SetXmlElementText(i, 0, null);
                            }
                            else {
                                SetXmlElementText(i, 0, cell.Value.ToString());
                            }
                            continue;
                        }
                        else if(type == typeof(ComboBoxEditor)) {
                            bool bChange = false;
                            XmlSchemaElement schemaElement = GetXmlSchemaElement(i);
                            if(schemaElement != null) {
                                XXmlSchemaElement xType = new XXmlSchemaElement(schemaElement);
                                // For enumerated restrictions, the display text is mapped back to
                                // its code. Boolean and other combos write the raw Text, such as
                                // "true", or clear it when the value is empty.
                                if(xType.SchemaElementType == XXmlSchemaElement.ESchemaElementType.SimpleType_Restriction) {
                                    SetXmlElementText(i, 0, xType.GetCodeFromEnumDisplay(cell.Text));
                                    bChange = true;
                                }
                            }
                            if(bChange == false) {
                                if(cell.Value == null || cell.Value.ToString() == "") {
                                    SetXmlElementText(i, 0, null);
                                }
                                else {
                                    SetXmlElementText(i, 0, cell.Text);
                                }
                            }
                            continue;
                        }
                        else {
                            Debugger.Break();
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Shows help for the active row. A row without a schema element clears the guide.
        /// Otherwise the title is the displayed element name from the name column, and the body
        /// comes from f.Doc.GetGuideText keyed by the schema name, with null turned into "".
        /// </summary>
        public void DisplayGuide() {
            int iRow = Sheet0.ActivePosition.Row;
            XmlSchemaElement schemaElement = GetXmlSchemaElement(iRow);
            if(schemaElement == null) {
                f.DisplayGuide("", "");
                return;
            }
            string guideName = Sheet0[this.ColumnIndexElmentName, iRow].Text;
            string guideContents = f.Doc.GetGuideText(schemaElement.Name);

            if(guideContents == null) {
                guideContents = "";
            }
            f.DisplayGuide(guideName, guideContents);
        }
    }
}
