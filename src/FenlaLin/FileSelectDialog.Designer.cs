namespace FenlaLin
{
    partial class FileSelectDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonCreateDS = new System.Windows.Forms.Button();
            this.buttonFileBrowser = new System.Windows.Forms.Button();
            this.richTextFileBrowser = new System.Windows.Forms.RichTextBox();
            this.comboBoxDS = new System.Windows.Forms.ComboBox();
            this.button_Load = new System.Windows.Forms.Button();
            this.label_Description = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCreateDS
            // 
            this.buttonCreateDS.Location = new System.Drawing.Point(434, 39);
            this.buttonCreateDS.Name = "buttonCreateDS";
            this.buttonCreateDS.Size = new System.Drawing.Size(105, 23);
            this.buttonCreateDS.TabIndex = 26;
            this.buttonCreateDS.Text = "Create DS";
            this.buttonCreateDS.UseVisualStyleBackColor = true;
            this.buttonCreateDS.Click += new System.EventHandler(this.buttonCreateDS_Click);
            // 
            // buttonFileBrowser
            // 
            this.buttonFileBrowser.Location = new System.Drawing.Point(434, 79);
            this.buttonFileBrowser.Name = "buttonFileBrowser";
            this.buttonFileBrowser.Size = new System.Drawing.Size(105, 23);
            this.buttonFileBrowser.TabIndex = 25;
            this.buttonFileBrowser.Text = "Data File selection ...";
            this.buttonFileBrowser.UseVisualStyleBackColor = true;
            this.buttonFileBrowser.Click += new System.EventHandler(this.buttonFileBrowser_Click);
            // 
            // richTextFileBrowser
            // 
            this.richTextFileBrowser.Location = new System.Drawing.Point(6, 77);
            this.richTextFileBrowser.Multiline = false;
            this.richTextFileBrowser.Name = "richTextFileBrowser";
            this.richTextFileBrowser.Size = new System.Drawing.Size(413, 25);
            this.richTextFileBrowser.TabIndex = 24;
            this.richTextFileBrowser.Text = "";
            // 
            // comboBoxDS
            // 
            this.comboBoxDS.FormattingEnabled = true;
            this.comboBoxDS.Location = new System.Drawing.Point(208, 37);
            this.comboBoxDS.Name = "comboBoxDS";
            this.comboBoxDS.Size = new System.Drawing.Size(211, 21);
            this.comboBoxDS.TabIndex = 22;
            this.comboBoxDS.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxDS_KeyUp);
            this.comboBoxDS.SelectedValueChanged += new System.EventHandler(this.comboBoxDS_SelectedValueChanged);
            this.comboBoxDS.DropDownClosed += new System.EventHandler(this.comboBoxDS_DropDownClosed);
            // 
            // button_Load
            // 
            this.button_Load.Location = new System.Drawing.Point(275, 415);
            this.button_Load.Name = "button_Load";
            this.button_Load.Size = new System.Drawing.Size(75, 23);
            this.button_Load.TabIndex = 30;
            this.button_Load.Text = "Load";
            this.button_Load.UseVisualStyleBackColor = true;
            this.button_Load.Visible = false;
            this.button_Load.Click += new System.EventHandler(this.button_Load_Click);
            // 
            // label_Description
            // 
            this.label_Description.AutoSize = true;
            this.label_Description.BackColor = System.Drawing.SystemColors.Control;
            this.label_Description.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_Description.Enabled = false;
            this.label_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Description.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label_Description.Location = new System.Drawing.Point(90, 32);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(53, 18);
            this.label_Description.TabIndex = 32;
            this.label_Description.Text = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.richTextFileBrowser);
            this.groupBox1.Controls.Add(this.comboBoxDS);
            this.groupBox1.Controls.Add(this.buttonFileBrowser);
            this.groupBox1.Controls.Add(this.buttonCreateDS);
            this.groupBox1.Location = new System.Drawing.Point(37, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(550, 258);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            // 
            // FileSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 457);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label_Description);
            this.Controls.Add(this.button_Load);
            this.Name = "FormLoadShapeFileDlg";
            this.Text = "Load Shape File Dialog";
            this.Load += new System.EventHandler(this.FileSelectDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCreateDS;
        private System.Windows.Forms.Button buttonFileBrowser;
        private System.Windows.Forms.RichTextBox richTextFileBrowser;
        private System.Windows.Forms.ComboBox comboBoxDS;
        private System.Windows.Forms.Button button_Load;
        private System.Windows.Forms.Label label_Description;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
