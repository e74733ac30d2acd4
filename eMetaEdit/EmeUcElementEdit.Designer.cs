namespace eMetaEdit {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public partial class EmeUcElementEdit {
        
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinGrid.UltraGrid _gridAtr;
        private System.Windows.Forms.ComboBox _cbxElement;
        private System.Windows.Forms.Button _btnAddChildElement;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button _btnAtrAdd;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button _btnAddSiblingElement;
        private System.Windows.Forms.Button _btnAddChildText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _txtValue;
        private System.Windows.Forms.ToolTip _toolTip;
        private System.Windows.Forms.Button _btnCurDel;

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._gridAtr = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._btnAddChildText = new System.Windows.Forms.Button();
            this._btnAddChildElement = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._cbxElement = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._btnAtrAdd = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._btnAddSiblingElement = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this._txtValue = new System.Windows.Forms.TextBox();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._btnCurDel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._gridAtr)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gridAtr
            // 
            this._gridAtr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._gridAtr.DisplayLayout.AutoFitColumns = true;
            this._gridAtr.Location = new System.Drawing.Point(8, 48);
            this._gridAtr.Name = "_gridAtr";
            this._gridAtr.Size = new System.Drawing.Size(432, 112);
            this._gridAtr.TabIndex = 11;
            this._gridAtr.TabStop = false;
            this._gridAtr.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this._btnAddChildText,
                        this._btnAddChildElement});
            this.groupBox1.Location = new System.Drawing.Point(184, 128);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(160, 120);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "サブ項目の追加";
            // 
            // _btnAddChildText
            // 
            this._btnAddChildText.Location = new System.Drawing.Point(8, 56);
            this._btnAddChildText.Name = "_btnAddChildText";
            this._btnAddChildText.Size = new System.Drawing.Size(144, 23);
            this._btnAddChildText.TabIndex = 8;
            this._btnAddChildText.Text = "テキスト(&T)";
            this._toolTip.SetToolTip(this._btnAddChildText, "カレントのエレメントにテキストを追加します。");
            this._btnAddChildText.Click += new System.EventHandler(this._btnAddChildText_Click);
            // 
            // _btnAddChildElement
            // 
            this._btnAddChildElement.Location = new System.Drawing.Point(8, 24);
            this._btnAddChildElement.Name = "_btnAddChildElement";
            this._btnAddChildElement.Size = new System.Drawing.Size(144, 23);
            this._btnAddChildElement.TabIndex = 7;
            this._btnAddChildElement.Text = "サブエレメント(&C)";
            this._toolTip.SetToolTip(this._btnAddChildElement, "カレントのエレメントに子のエレメントを追加します。");
            this._btnAddChildElement.Click += new System.EventHandler(this._btnAddChildElement_Click);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称(&N)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _cbxElement
            // 
            this._cbxElement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxElement.Location = new System.Drawing.Point(8, 32);
            this._cbxElement.Name = "_cbxElement";
            this._cbxElement.Size = new System.Drawing.Size(448, 23);
            this._cbxElement.TabIndex = 1;
            this._toolTip.SetToolTip(this._cbxElement, "エレメント名を入力します。");
            this._cbxElement.KeyDown += new System.Windows.Forms.KeyEventHandler(this._cbxElement_KeyDown);
            this._cbxElement.KeyUp += new System.Windows.Forms.KeyEventHandler(this._cbxElement_KeyUp);
            this._cbxElement.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._cbxElement_KeyPress);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this._btnAtrAdd,
                        this._gridAtr});
            this.groupBox2.Location = new System.Drawing.Point(8, 264);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(448, 176);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = TBL_Attribute;
            // 
            // _btnAtrAdd
            // 
            this._btnAtrAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAtrAdd.Location = new System.Drawing.Point(312, 16);
            this._btnAtrAdd.Name = "_btnAtrAdd";
            this._btnAtrAdd.Size = new System.Drawing.Size(120, 23);
            this._btnAtrAdd.TabIndex = 10;
            this._btnAtrAdd.Text = "属性追加(&A)";
            this._toolTip.SetToolTip(this._btnAtrAdd, "属性項目を追加します。");
            this._btnAtrAdd.Click += new System.EventHandler(this._btnAtrAdd_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this._btnAddSiblingElement});
            this.groupBox3.Location = new System.Drawing.Point(8, 128);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(160, 120);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "項目の追加";
            // 
            // _btnAddSiblingElement
            // 
            this._btnAddSiblingElement.Location = new System.Drawing.Point(8, 24);
            this._btnAddSiblingElement.Name = "_btnAddSiblingElement";
            this._btnAddSiblingElement.Size = new System.Drawing.Size(144, 23);
            this._btnAddSiblingElement.TabIndex = 5;
            this._btnAddSiblingElement.Text = "エレメント(&S)";
            this._toolTip.SetToolTip(this._btnAddSiblingElement, "カレントのエレメント同レベルのエレメントを追加します。");
            this._btnAddSiblingElement.Click += new System.EventHandler(this._btnAddSiblingElement_Click_1);
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(8, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "値(&V)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _txtValue
            // 
            this._txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._txtValue.Location = new System.Drawing.Point(8, 88);
            this._txtValue.Name = "_txtValue";
            this._txtValue.Size = new System.Drawing.Size(440, 22);
            this._txtValue.TabIndex = 3;
            this._txtValue.Text = "";
            this._toolTip.SetToolTip(this._txtValue, "テキスト値を入力します。");
            // 
            // _btnCurDel
            // 
            this._btnCurDel.Location = new System.Drawing.Point(352, 136);
            this._btnCurDel.Name = "_btnCurDel";
            this._btnCurDel.TabIndex = 10;
            this._btnCurDel.Text = "削除";
            this._btnCurDel.Click += new System.EventHandler(this._btnCurDel_Click);
            // 
            // EmeUcElementEdit
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this._btnCurDel,
                        this._txtValue,
                        this.label2,
                        this.groupBox3,
                        this._cbxElement,
                        this.label1,
                        this.groupBox1,
                        this.groupBox2});
            this.Name = "EmeUcElementEdit";
            this.Size = new System.Drawing.Size(464, 512);
            this.Load += new System.EventHandler(this.EmeUcElementEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this._gridAtr)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
