/*
 * A user control that edits the node the document reports as current. For an element it shows the
 * name in a combo box and the attributes as rows of a grid bound to a one-table DataSet; for a
 * text node it shows the value in a text box; for any other node type it disables all inputs. Edit
 * first writes the previous node's changes back through UpdateEdit, then loads the new node. The
 * Load handler builds the DataSet and calls Edit, so Doc must already hold a current node by then.
 * The add buttons gather input in dialogs and hand it to the document.
 */
namespace eMetaEdit {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinGrid;
    
    
    
    /// <summary>
    /// エレメント編集UI
    /// </summary>
    public partial class EmeUcElementEdit : UserControl {

        #region フィールド無し DataSet 属性テーブル
        /// <summary>属性テーブル名</summary>
        public const string TBL_Attribute = "属性";
        /// <summary>属性 属性名フィールド</summary>
        public const string FLD_Attribute_Name = "属性名";
        /// <summary>属性 属性値フィールド</summary>
        public const string FLD_Attribute_Value = "属性値";
        #endregion


        #region フィールド EmeDoc型:_doc 
        /// <summary>EmeDocクラス</summary>
        private EmeDoc _doc = null;
        /// <summary>EmeDocクラスプロパティ</summary>
        public EmeDoc Doc {
            get { return this._doc; }
            set { this._doc = value; }
        }
        #endregion

        #region フィールド EmeUcXmlTree型:_Tree  
        /// <summary>ツリー</summary>
        private EmeUcXmlTree _Tree = null;
        /// <summary>ツリープロパティ</summary>
        public EmeUcXmlTree Tree {
            get { return this._Tree; }
            set { this._Tree = value; }
        }
        #endregion

        #region フィールド EmeNode型:_CurEditNode  
        /// <summary>編集中のNode</summary>
        private EmeNode _CurEditNode = null;
        /// <summary>編集中のNodeのプロパティ</summary>
        [Browsable(false)]
        public EmeNode CurEditNode {
            get { return this._CurEditNode; }
            // Assigning here changes which node the next UpdateEdit writes into; Edit sets this
            // itself once the controls hold that node's values.
            set { this._CurEditNode = value; }
        }
        #endregion

        #region フィールド DataSet型:_ds 
        /// <summary>テーブルを格納したデータセット</summary>
        private DataSet _ds = null;
        #endregion


        public EmeUcElementEdit() {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

        }



        /// <summary>編集内容を現在のEmeNodeへ更新</summary>
        public void UpdateEdit() {

            // Nothing is written when no node has been loaded yet, as on the first Edit called
            // from Load.
            if( CurEditNode == null ) {
                return;
            }

            // 更新処理
            if( CurEditNode.GetType() == typeof(EmeElement) ) {
                // The exact-type comparisons mean a node whose type is a subclass of EmeElement or
                // EmeText matches neither branch, and nothing is written.
                CurEditNode.ChangeName(_cbxElement.Text);
                // Clearing the active cell and calling UpdateData pushes a value still being typed
                // in the grid into the DataTable before the rows are read.
                _gridAtr.ActiveCell = null;
                _gridAtr.UpdateData();
                if( this._ds.Tables[TBL_Attribute].Rows.Count < 1 ) {
                    // An element with no attribute rows gets null rather than an empty collection.
                    CurEditNode.ChangeAttribute(null);
                }
                else {
                    EmeAttributeCollection atrs = new EmeAttributeCollection();

                    foreach( DataRow row in this._ds.Tables[TBL_Attribute].Rows ) {
                        // A cell left blank holds DBNull, and ToString turns it into an empty
                        // string; a row without a name, such as a new row that was never filled
                        // in, is left out.
                        string name = row[FLD_Attribute_Name].ToString();
                        string value = row[FLD_Attribute_Value].ToString();
                        if( name.Length == 0 ) {
                            continue;
                        }

                        // For rows ("id","1") and (blank,"x"), only id=1 reaches the collection.
                        atrs.Add(name,value);
                    }
                    // If every row lacked a name, the collection is empty but is still passed,
                    // unlike the null passed when the table has no rows.
                    CurEditNode.ChangeAttribute(atrs);
                }
            }
            else if( CurEditNode.GetType() == typeof(EmeText) ) {
                CurEditNode.ChangeValue(_txtValue.Text);
            }
        }

        
        /// <summary>編集開始処理</summary>
        public void Edit() {

            // In the designer there is no document or DataSet, so nothing is loaded.
            if( this.DesignMode ) {
                return;
            }

            // The previous node's edits are saved before the controls are overwritten; without
            // this, reselecting a node would drop unsaved changes.
            UpdateEdit();

            // Cleared so that if loading throws partway, a later UpdateEdit finds no node and
            // cannot write half-loaded controls into the old one.
            this.CurEditNode = null;

            if( Doc.CurNode.GetType() == typeof(EmeElement) ) {
                
                this._cbxElement.Enabled = true;
                this._cbxElement.Text = Doc.CurNode.Name;
                this._txtValue.Enabled = false;
                this._txtValue.Text = "";

                this._btnAtrAdd.Enabled = true;
                this._gridAtr.Enabled =true;

                DataTable tbl = _ds.Tables[TBL_Attribute];
                // Rows from the previously shown element are removed before the new attributes go
                // into the same table; a node with null Atrs leaves it empty.
                tbl.Rows.Clear();
                if( Doc.CurNode.Atrs != null) {
                    Doc.CurNode.Atrs.CreateDataTable(tbl);
                }

                this._btnAddChildElement.Enabled = true;
                this._btnAddChildText.Enabled = true;

                // The sibling button is disabled when the current node is a root.
                if( Doc.XmlTree.IsRootNode(Doc.CurNode) ) {
                    this._btnAddSiblingElement.Enabled = false;
                }
                else {
                    this._btnAddSiblingElement.Enabled = true;
                }


            }
            else if( Doc.CurNode.GetType() == typeof(EmeText) ) {
                // For a text node only the value box is enabled; no attributes, children or
                // siblings can be added from here.
                this._cbxElement.Enabled = false;
                this._cbxElement.Text = "";
                this._txtValue.Enabled = true;
                this._txtValue.Text = Doc.CurNode.Value;

                this._gridAtr.Enabled = false;

                this._ds.Tables[TBL_Attribute].Rows.Clear();
                this._btnAtrAdd.Enabled = false;

                this._btnAddChildElement.Enabled = false;
                this._btnAddChildText.Enabled = false;
                this._btnAddSiblingElement.Enabled = false;
            }
            else {
                // Any other node type leaves every input disabled, while the delete button stays
                // enabled since Edit never changes it.
                this._cbxElement.Enabled = false;
                this._cbxElement.Text = "";
                this._txtValue.Enabled = false;
                this._txtValue.Text = "";

                this._gridAtr.Enabled = false;

                this._ds.Tables[TBL_Attribute].Rows.Clear();
                this._btnAtrAdd.Enabled = false;

                this._btnAddChildElement.Enabled = false;
                this._btnAddChildText.Enabled = false;
                this._btnAddSiblingElement.Enabled = false;
            }


            // Set last, so UpdateEdit targets only a node whose values are fully shown in the
            // controls.
            this.CurEditNode = Doc.CurNode;
        }

        private void EmeUcElementEdit_Load(object sender, System.EventArgs e) {
            
            if( this.DesignMode ) {
                return;
            }

            DataTable tblAttributes = new DataTable(TBL_Attribute);
            DataColumn col = tblAttributes.Columns.Add(FLD_Attribute_Name,typeof(string));
            // Both columns are strings capped at 255 characters, so the DataTable refuses longer
            // values.
            col.MaxLength = 255;
            col = tblAttributes.Columns.Add(FLD_Attribute_Value,typeof(string));
            col.MaxLength = 255;

            this._ds = new DataSet("エレメント編集");

            this._ds.Tables.Add(tblAttributes);
            // The grid is bound to the whole DataSet, whose only table is the attribute table.
            this._gridAtr.DataSource = this._ds;

            // ここで編集状態を初期化する
            Edit();
        }


        private void _btnAddChildElement_Click(object sender, System.EventArgs e) {
            // 子エレメントの追加

            if( this._doc == null ) {
                return;
            }
            
            try{

                // The dialog lists the names from InputElements, but whatever text is in its combo
                // box is passed on, so a name not in the list is accepted too.
                frmInputElement frm = new frmInputElement();
                string[] ss = _doc.InputElements;
                frm.Text = "子エレメントの作成";
                frm._cbx.Items.AddRange(ss);
                DialogResult ret = frm.ShowDialog(this);
                if( ret == DialogResult.OK) {
                    _doc.AddElement(frm._cbx.Text);
                    // The control is not reloaded here, unlike the sibling handler, which calls
                    // Edit after its dialog.
                    this._cbxElement.Focus();
                }
            }
            catch( Exception ex ) {
                // Any exception from the dialog or the document is shown as an error box rather
                // than passed up.
                MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void _btnAddChildText_Click(object sender, System.EventArgs e) {

            // 子テキストの追加
            if( this._doc == null ) {
                return;
            }
            
            try{

                frmInputText frm = new frmInputText();
                // The dialog starts empty, and only the text confirmed with OK reaches AddText.
                frm.InputText = "";

                DialogResult ret = frm.ShowDialog(this);
                if( ret == DialogResult.OK) {
                    _doc.AddText(frm.InputText);
                    this._txtValue.Focus();
                }
            }
            catch( Exception ex ) {
                MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void _btnAddSiblingElement_Click_1(object sender, System.EventArgs e) {
            
            if( this._doc == null ) {
                return;
            }

            try{

                frmInputElement frm = new frmInputElement();
                string[] ss = _doc.InputElements;
                frm.Text = "エレメントの作成";
                frm._cbx.Items.AddRange(ss);
                DialogResult ret = frm.ShowDialog(this);
                if( ret == DialogResult.OK) {
                    _doc.AddSiblingElement(frm._cbx.Text);
                    this._cbxElement.Focus();
                }
            }
            catch( Exception ex ) {
                MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Edit runs even when the dialog was cancelled or failed, so the current edits are
            // saved and the controls reloaded from Doc.CurNode each time.
            Edit();
        }

        private void _btnAtrAdd_Click(object sender, System.EventArgs e) {
            // A row with both cells empty is appended to the bound table, so it shows up as the
            // grid's last row.
            this._ds.Tables[TBL_Attribute].Rows.Add(
                this._ds.Tables[TBL_Attribute].NewRow());

            this._gridAtr.Select();
            // Rows.Count-1 picks that new last row, and its first cell, the name, is made active
            // and put in edit mode so typing starts there.
            this._gridAtr.ActiveCell = this._gridAtr.Rows[this._gridAtr.Rows.Count-1].Cells[0];
            this._gridAtr.PerformAction(UltraGridAction.EnterEditMode, false, false);
        }

        private void EmeUcElementEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
        }

        private void EmeUcElementEdit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
        }

        private void EmeUcElementEdit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {

            
        }

        private void _cbxElement_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            
        }

        private void _cbxElement_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
        }

        private void _cbxElement_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
        }

        private void _btnCurDel_Click(object sender, System.EventArgs e) {
            // Deletion is handed to the document, which receives this control.
            Doc.CurDelete(this);
        }
    }

}
