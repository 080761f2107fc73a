namespace FenlaLin
{
    partial class EgTobinOwnership
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rb_LoadSelected = new System.Windows.Forms.RadioButton();
            this.rb_LoadALLFiles = new System.Windows.Forms.RadioButton();
            this.chkB_OWN = new System.Windows.Forms.CheckBox();
            this.chkB_PHD = new System.Windows.Forms.CheckBox();
            this.chkB_PGT = new System.Windows.Forms.CheckBox();
            this.chkB_PSQ = new System.Windows.Forms.CheckBox();
            this.chkB_PGE = new System.Windows.Forms.CheckBox();
            this.chkB_PTC = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cb_FileProcessing
            // 
            this.cb_FileProcessing.Size = new System.Drawing.Size(157, 23);
            // 
            // comboBoxDS
            // 
            this.comboBoxDS.Size = new System.Drawing.Size(216, 23);
            this.comboBoxDS.SelectedIndexChanged += new System.EventHandler(this.comboBoxDS_SelectedIndexChanged);
            // 
            // buttonDataBrowser
            // 
            this.buttonDataBrowser.Click += new System.EventHandler(this.buttonDataBrowser_Click);
            // 
            // buttonCreateDS
            // 
            this.buttonCreateDS.Click += new System.EventHandler(this.buttonCreateDS_Click_1);
            // 
            // LogIn_DB
            // 
            this.LogIn_DB.Click += new System.EventHandler(this.LogIn_DB_Click);
            // 
            // buLoad
            // 
            this.buLoad.Location = new System.Drawing.Point(478, 348);
            this.buLoad.Click += new System.EventHandler(this.buLoad_Click);
            // 
            // buStop
            // 
            this.buStop.Location = new System.Drawing.Point(621, 346);
            this.buStop.Click += new System.EventHandler(this.buStop_Click);
            // 
            // rb_LoadSelected
            // 
            this.rb_LoadSelected.AutoSize = true;
            this.rb_LoadSelected.Location = new System.Drawing.Point(596, 148);
            this.rb_LoadSelected.Name = "rb_LoadSelected";
            this.rb_LoadSelected.Size = new System.Drawing.Size(97, 17);
            this.rb_LoadSelected.TabIndex = 75;
            this.rb_LoadSelected.Text = "Load Selected ";
            this.rb_LoadSelected.UseVisualStyleBackColor = true;
            this.rb_LoadSelected.CheckedChanged += new System.EventHandler(this.rb_LoadSelected_CheckedChanged);
            // 
            // rb_LoadALLFiles
            // 
            this.rb_LoadALLFiles.AutoSize = true;
            this.rb_LoadALLFiles.Location = new System.Drawing.Point(479, 148);
            this.rb_LoadALLFiles.Name = "rb_LoadALLFiles";
            this.rb_LoadALLFiles.Size = new System.Drawing.Size(87, 17);
            this.rb_LoadALLFiles.TabIndex = 74;
            this.rb_LoadALLFiles.Text = "Load All Files";
            this.rb_LoadALLFiles.UseVisualStyleBackColor = true;
            this.rb_LoadALLFiles.CheckedChanged += new System.EventHandler(this.rb_LoadALLFiles_CheckedChanged);
            // 
            // chkB_OWN
            // 
            this.chkB_OWN.AutoSize = true;
            this.chkB_OWN.Location = new System.Drawing.Point(478, 190);
            this.chkB_OWN.Name = "chkB_OWN";
            this.chkB_OWN.Size = new System.Drawing.Size(156, 17);
            this.chkB_OWN.TabIndex = 78;
            this.chkB_OWN.Text = "Load Lease Ownership Info";
            this.chkB_OWN.UseVisualStyleBackColor = true;
            this.chkB_OWN.CheckedChanged += new System.EventHandler(this.chkB_OWN_CheckedChanged);
            // 
            // chkB_PHD
            // 
            this.chkB_PHD.AutoSize = true;
            this.chkB_PHD.Location = new System.Drawing.Point(478, 212);
            this.chkB_PHD.Name = "chkB_PHD";
            this.chkB_PHD.Size = new System.Drawing.Size(183, 17);
            this.chkB_PHD.TabIndex = 76;
            this.chkB_PHD.Text = "Load Property Ownership Header";
            this.chkB_PHD.UseVisualStyleBackColor = true;
            this.chkB_PHD.CheckedChanged += new System.EventHandler(this.chkB_PHD_CheckedChanged);
            // 
            // chkB_PGT
            // 
            this.chkB_PGT.AutoSize = true;
            this.chkB_PGT.Location = new System.Drawing.Point(478, 234);
            this.chkB_PGT.Name = "chkB_PGT";
            this.chkB_PGT.Size = new System.Drawing.Size(188, 17);
            this.chkB_PGT.TabIndex = 77;
            this.chkB_PGT.Text = "Load Grantor/Assignor/Depth Info";
            this.chkB_PGT.UseVisualStyleBackColor = true;
            this.chkB_PGT.CheckedChanged += new System.EventHandler(this.chkB_PGT_CheckedChanged);
            // 
            // chkB_PSQ
            // 
            this.chkB_PSQ.AutoSize = true;
            this.chkB_PSQ.Location = new System.Drawing.Point(478, 278);
            this.chkB_PSQ.Name = "chkB_PSQ";
            this.chkB_PSQ.Size = new System.Drawing.Size(96, 17);
            this.chkB_PSQ.TabIndex = 79;
            this.chkB_PSQ.Text = "Load PSQ Info";
            this.chkB_PSQ.UseVisualStyleBackColor = true;
            this.chkB_PSQ.CheckedChanged += new System.EventHandler(this.chkB_PSQ_CheckedChanged);
            // 
            // chkB_PGE
            // 
            this.chkB_PGE.AutoSize = true;
            this.chkB_PGE.Location = new System.Drawing.Point(478, 256);
            this.chkB_PGE.Name = "chkB_PGE";
            this.chkB_PGE.Size = new System.Drawing.Size(96, 17);
            this.chkB_PGE.TabIndex = 80;
            this.chkB_PGE.Text = "Load PGE Info";
            this.chkB_PGE.UseVisualStyleBackColor = true;
            this.chkB_PGE.CheckedChanged += new System.EventHandler(this.chkB_PGE_CheckedChanged);
            // 
            // chkB_PTC
            // 
            this.chkB_PTC.AutoSize = true;
            this.chkB_PTC.Location = new System.Drawing.Point(479, 301);
            this.chkB_PTC.Name = "chkB_PTC";
            this.chkB_PTC.Size = new System.Drawing.Size(95, 17);
            this.chkB_PTC.TabIndex = 81;
            this.chkB_PTC.Text = "Load PTC Info";
            this.chkB_PTC.UseVisualStyleBackColor = true;
            this.chkB_PTC.CheckedChanged += new System.EventHandler(this.chkB_PTC_CheckedChanged);
            // 
            // EgTobinOwnership
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 400);
            this.Controls.Add(this.chkB_PTC);
            this.Controls.Add(this.chkB_PGE);
            this.Controls.Add(this.chkB_PSQ);
            this.Controls.Add(this.chkB_OWN);
            this.Controls.Add(this.chkB_PHD);
            this.Controls.Add(this.chkB_PGT);
            this.Controls.Add(this.rb_LoadSelected);
            this.Controls.Add(this.rb_LoadALLFiles);
            this.Name = "EgTobinOwnership";
            this.Text = "EgTobinOwnership";
            this.Load += new System.EventHandler(this.EgTobinOwnership_Load);
            this.Controls.SetChildIndex(this.buLoad, 0);
            this.Controls.SetChildIndex(this.buStop, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.rb_LoadALLFiles, 0);
            this.Controls.SetChildIndex(this.rb_LoadSelected, 0);
            this.Controls.SetChildIndex(this.chkB_PGT, 0);
            this.Controls.SetChildIndex(this.chkB_PHD, 0);
            this.Controls.SetChildIndex(this.chkB_OWN, 0);
            this.Controls.SetChildIndex(this.chkB_PSQ, 0);
            this.Controls.SetChildIndex(this.chkB_PGE, 0);
            this.Controls.SetChildIndex(this.chkB_PTC, 0);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rb_LoadSelected;
        private System.Windows.Forms.RadioButton rb_LoadALLFiles;
        private System.Windows.Forms.CheckBox chkB_OWN;
        private System.Windows.Forms.CheckBox chkB_PHD;
        private System.Windows.Forms.CheckBox chkB_PGT;
        private System.Windows.Forms.CheckBox chkB_PSQ;
        private System.Windows.Forms.CheckBox chkB_PGE;
        private System.Windows.Forms.CheckBox chkB_PTC;
    }
}
