namespace EgDbMgrCommon
{
    partial class cDbMgrLoader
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.tb_Database = new System.Windows.Forms.TextBox();
            this.labelDataset = new System.Windows.Forms.Label();
            this.comboBoxDS = new System.Windows.Forms.ComboBox();
            this.rb_ByFile = new System.Windows.Forms.RadioButton();
            this.rb_ByFolder = new System.Windows.Forms.RadioButton();
            this.labelSource = new System.Windows.Forms.Label();
            this.richTextFileBrowser = new System.Windows.Forms.RichTextBox();
            this.LogIn_DB = new System.Windows.Forms.Button();
            this.buttonCreateDS = new System.Windows.Forms.Button();
            this.buttonDataBrowser = new System.Windows.Forms.Button();
            this.labelFile = new System.Windows.Forms.Label();
            this.cb_FileProcessing = new System.Windows.Forms.ComboBox();
            this.rb_LoadALLFiles = new System.Windows.Forms.RadioButton();
            this.rb_LoadSelected = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tbRecords = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbField = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbRecordDone = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonSaveScreen = new System.Windows.Forms.Button();
            this.buLoad = new System.Windows.Forms.Button();
            this.buStop = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelDatabase);
            this.groupBox2.Controls.Add(this.tb_Database);
            this.groupBox2.Controls.Add(this.labelDataset);
            this.groupBox2.Controls.Add(this.comboBoxDS);
            this.groupBox2.Controls.Add(this.rb_ByFile);
            this.groupBox2.Controls.Add(this.rb_ByFolder);
            this.groupBox2.Controls.Add(this.labelSource);
            this.groupBox2.Controls.Add(this.richTextFileBrowser);
            this.groupBox2.Controls.Add(this.LogIn_DB);
            this.groupBox2.Controls.Add(this.buttonCreateDS);
            this.groupBox2.Controls.Add(this.buttonDataBrowser);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(688, 119);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Database and Data Source";
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.Location = new System.Drawing.Point(10, 20);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Text = "Database:";
            // 
            // tb_Database
            // 
            this.tb_Database.Location = new System.Drawing.Point(90, 17);
            this.tb_Database.Name = "tb_Database";
            this.tb_Database.ReadOnly = true;
            this.tb_Database.Size = new System.Drawing.Size(216, 20);
            this.tb_Database.TabIndex = 1;
            // 
            // labelDataset
            // 
            this.labelDataset.AutoSize = true;
            this.labelDataset.Location = new System.Drawing.Point(10, 48);
            this.labelDataset.Name = "labelDataset";
            this.labelDataset.Text = "Dataset:";
            // 
            // comboBoxDS
            // 
            this.comboBoxDS.Location = new System.Drawing.Point(90, 45);
            this.comboBoxDS.Name = "comboBoxDS";
            this.comboBoxDS.Size = new System.Drawing.Size(216, 23);
            this.comboBoxDS.TabIndex = 2;
            this.comboBoxDS.TextChanged += new System.EventHandler(this.comboBoxDS_TextChanged);
            // 
            // rb_ByFile
            // 
            this.rb_ByFile.AutoSize = true;
            this.rb_ByFile.Location = new System.Drawing.Point(330, 18);
            this.rb_ByFile.Name = "rb_ByFile";
            this.rb_ByFile.TabIndex = 3;
            this.rb_ByFile.Text = "By File";
            // 
            // rb_ByFolder
            // 
            this.rb_ByFolder.AutoSize = true;
            this.rb_ByFolder.Checked = true;
            this.rb_ByFolder.Location = new System.Drawing.Point(420, 18);
            this.rb_ByFolder.Name = "rb_ByFolder";
            this.rb_ByFolder.TabIndex = 4;
            this.rb_ByFolder.TabStop = true;
            this.rb_ByFolder.Text = "By Folder";
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(10, 80);
            this.labelSource.Name = "labelSource";
            this.labelSource.Text = "Data Source:";
            // 
            // richTextFileBrowser
            // 
            this.richTextFileBrowser.Location = new System.Drawing.Point(90, 75);
            this.richTextFileBrowser.Multiline = false;
            this.richTextFileBrowser.Name = "richTextFileBrowser";
            this.richTextFileBrowser.Size = new System.Drawing.Size(460, 30);
            this.richTextFileBrowser.TabIndex = 5;
            this.richTextFileBrowser.Text = "";
            // 
            // LogIn_DB
            // 
            this.LogIn_DB.Location = new System.Drawing.Point(562, 15);
            this.LogIn_DB.Name = "LogIn_DB";
            this.LogIn_DB.Size = new System.Drawing.Size(115, 23);
            this.LogIn_DB.TabIndex = 6;
            this.LogIn_DB.Text = "Log In";
            // 
            // buttonCreateDS
            // 
            this.buttonCreateDS.Location = new System.Drawing.Point(562, 45);
            this.buttonCreateDS.Name = "buttonCreateDS";
            this.buttonCreateDS.Size = new System.Drawing.Size(115, 23);
            this.buttonCreateDS.TabIndex = 7;
            this.buttonCreateDS.Text = "Create DS";
            // 
            // buttonDataBrowser
            // 
            this.buttonDataBrowser.Location = new System.Drawing.Point(562, 75);
            this.buttonDataBrowser.Name = "buttonDataBrowser";
            this.buttonDataBrowser.Size = new System.Drawing.Size(115, 23);
            this.buttonDataBrowser.TabIndex = 8;
            this.buttonDataBrowser.Text = "Select Folder ...";
            this.buttonDataBrowser.Click += new System.EventHandler(this.buttonDataBrowser_ChooseFile);
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(12, 151);
            this.labelFile.Name = "labelFile";
            this.labelFile.Text = "File Processing:";
            // 
            // cb_FileProcessing
            // 
            this.cb_FileProcessing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_FileProcessing.Location = new System.Drawing.Point(150, 148);
            this.cb_FileProcessing.Name = "cb_FileProcessing";
            this.cb_FileProcessing.Size = new System.Drawing.Size(157, 23);
            this.cb_FileProcessing.TabIndex = 9;
            // 
            // rb_LoadALLFiles
            // 
            this.rb_LoadALLFiles.AutoSize = true;
            this.rb_LoadALLFiles.Location = new System.Drawing.Point(479, 148);
            this.rb_LoadALLFiles.Name = "rb_LoadALLFiles";
            this.rb_LoadALLFiles.TabIndex = 10;
            this.rb_LoadALLFiles.Text = "Load All Files";
            // 
            // rb_LoadSelected
            // 
            this.rb_LoadSelected.AutoSize = true;
            this.rb_LoadSelected.Location = new System.Drawing.Point(596, 148);
            this.rb_LoadSelected.Name = "rb_LoadSelected";
            this.rb_LoadSelected.TabIndex = 11;
            this.rb_LoadSelected.Text = "Load Selected";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 186);
            this.label1.Name = "label1";
            this.label1.Text = "Number Of Records:";
            // 
            // tbRecords
            // 
            this.tbRecords.Location = new System.Drawing.Point(150, 183);
            this.tbRecords.Name = "tbRecords";
            this.tbRecords.ReadOnly = true;
            this.tbRecords.Size = new System.Drawing.Size(100, 20);
            this.tbRecords.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 214);
            this.label2.Name = "label2";
            this.label2.Text = "Number Of Fields:";
            // 
            // tbField
            // 
            this.tbField.Location = new System.Drawing.Point(150, 211);
            this.tbField.Name = "tbField";
            this.tbField.ReadOnly = true;
            this.tbField.Size = new System.Drawing.Size(100, 20);
            this.tbField.TabIndex = 13;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 242);
            this.label3.Name = "label3";
            this.label3.Text = "Records processed:";
            // 
            // tbRecordDone
            // 
            this.tbRecordDone.Location = new System.Drawing.Point(150, 239);
            this.tbRecordDone.Name = "tbRecordDone";
            this.tbRecordDone.ReadOnly = true;
            this.tbRecordDone.Size = new System.Drawing.Size(100, 20);
            this.tbRecordDone.TabIndex = 14;
            this.tbRecordDone.Text = "0";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 280);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(420, 23);
            this.progressBar1.TabIndex = 15;
            // 
            // buttonSaveScreen
            // 
            this.buttonSaveScreen.Location = new System.Drawing.Point(12, 314);
            this.buttonSaveScreen.Name = "buttonSaveScreen";
            this.buttonSaveScreen.Size = new System.Drawing.Size(115, 23);
            this.buttonSaveScreen.TabIndex = 16;
            this.buttonSaveScreen.Text = "Save Screen";
            this.buttonSaveScreen.Visible = false;
            // 
            // buLoad
            // 
            this.buLoad.Location = new System.Drawing.Point(462, 314);
            this.buLoad.Name = "buLoad";
            this.buLoad.Size = new System.Drawing.Size(100, 23);
            this.buLoad.TabIndex = 17;
            this.buLoad.Text = "Load";
            // 
            // buStop
            // 
            this.buStop.Enabled = false;
            this.buStop.Location = new System.Drawing.Point(584, 314);
            this.buStop.Name = "buStop";
            this.buStop.Size = new System.Drawing.Size(100, 23);
            this.buStop.TabIndex = 18;
            this.buStop.Text = "Stop";
            // 
            // cDbMgrLoader
            // 
            this.ClientSize = new System.Drawing.Size(716, 380);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.cb_FileProcessing);
            this.Controls.Add(this.rb_LoadALLFiles);
            this.Controls.Add(this.rb_LoadSelected);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbRecords);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbField);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbRecordDone);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonSaveScreen);
            this.Controls.Add(this.buLoad);
            this.Controls.Add(this.buStop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "cDbMgrLoader";
            this.Text = "Loader";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelDatabase;
        protected System.Windows.Forms.TextBox tb_Database;
        private System.Windows.Forms.Label labelDataset;
        protected System.Windows.Forms.ComboBox comboBoxDS;
        protected System.Windows.Forms.RadioButton rb_ByFile;
        protected System.Windows.Forms.RadioButton rb_ByFolder;
        private System.Windows.Forms.Label labelSource;
        protected System.Windows.Forms.RichTextBox richTextFileBrowser;
        protected System.Windows.Forms.Button LogIn_DB;
        protected System.Windows.Forms.Button buttonCreateDS;
        protected System.Windows.Forms.Button buttonDataBrowser;
        private System.Windows.Forms.Label labelFile;
        protected System.Windows.Forms.ComboBox cb_FileProcessing;
        protected System.Windows.Forms.RadioButton rb_LoadALLFiles;
        protected System.Windows.Forms.RadioButton rb_LoadSelected;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.TextBox tbRecords;
        private System.Windows.Forms.Label label2;
        protected System.Windows.Forms.TextBox tbField;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.TextBox tbRecordDone;
        protected System.Windows.Forms.ProgressBar progressBar1;
        protected System.Windows.Forms.Button buttonSaveScreen;
        protected System.Windows.Forms.Button buLoad;
        protected System.Windows.Forms.Button buStop;
        protected System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
