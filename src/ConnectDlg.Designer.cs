namespace jaldatec
{
    partial class ConnectDlg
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
            this.labelServer = new System.Windows.Forms.Label();
            this.textBoxServer = new System.Windows.Forms.TextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.textBoxDatabase = new System.Windows.Forms.TextBox();
            this.checkBoxMerchandiseLevels = new System.Windows.Forms.CheckBox();
            this.checkBoxPartitions = new System.Windows.Forms.CheckBox();
            this.checkBoxResetPartitions = new System.Windows.Forms.CheckBox();
            this.checkBoxCloneDummyCube = new System.Windows.Forms.CheckBox();
            this.checkBoxCloneEmptyCube = new System.Windows.Forms.CheckBox();
            this.checkBoxClearPartitions = new System.Windows.Forms.CheckBox();
            this.checkBoxSetFactMeasures = new System.Windows.Forms.CheckBox();
            this.checkBoxFactMeasuresVisible = new System.Windows.Forms.CheckBox();
            this.checkBoxDimAttributes = new System.Windows.Forms.CheckBox();
            this.checkBoxDimAttrVisible = new System.Windows.Forms.CheckBox();
            this.checkBoxCloneProject = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(12, 15);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(80, 20);
            this.labelServer.Text = "Server";
            // 
            // textBoxServer
            // 
            this.textBoxServer.Location = new System.Drawing.Point(100, 12);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new System.Drawing.Size(220, 20);
            // 
            // labelDatabase
            // 
            this.labelDatabase.Location = new System.Drawing.Point(12, 41);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(80, 20);
            this.labelDatabase.Text = "Database";
            // 
            // textBoxDatabase
            // 
            this.textBoxDatabase.Location = new System.Drawing.Point(100, 38);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.Size = new System.Drawing.Size(220, 20);
            // 
            // checkBoxMerchandiseLevels
            // 
            this.checkBoxMerchandiseLevels.Checked = true;
            this.checkBoxMerchandiseLevels.Location = new System.Drawing.Point(12, 70);
            this.checkBoxMerchandiseLevels.Name = "checkBoxMerchandiseLevels";
            this.checkBoxMerchandiseLevels.Size = new System.Drawing.Size(300, 20);
            this.checkBoxMerchandiseLevels.Text = "Merchandise levels";
            // 
            // checkBoxPartitions
            // 
            this.checkBoxPartitions.Location = new System.Drawing.Point(12, 94);
            this.checkBoxPartitions.Name = "checkBoxPartitions";
            this.checkBoxPartitions.Size = new System.Drawing.Size(300, 20);
            this.checkBoxPartitions.Text = "Partitions";
            // 
            // checkBoxResetPartitions
            // 
            this.checkBoxResetPartitions.Location = new System.Drawing.Point(12, 118);
            this.checkBoxResetPartitions.Name = "checkBoxResetPartitions";
            this.checkBoxResetPartitions.Size = new System.Drawing.Size(300, 20);
            this.checkBoxResetPartitions.Text = "Reset partitions";
            // 
            // checkBoxCloneDummyCube
            // 
            this.checkBoxCloneDummyCube.Location = new System.Drawing.Point(12, 142);
            this.checkBoxCloneDummyCube.Name = "checkBoxCloneDummyCube";
            this.checkBoxCloneDummyCube.Size = new System.Drawing.Size(300, 20);
            this.checkBoxCloneDummyCube.Text = "Clone dummy cube";
            // 
            // checkBoxCloneEmptyCube
            // 
            this.checkBoxCloneEmptyCube.Location = new System.Drawing.Point(12, 166);
            this.checkBoxCloneEmptyCube.Name = "checkBoxCloneEmptyCube";
            this.checkBoxCloneEmptyCube.Size = new System.Drawing.Size(300, 20);
            this.checkBoxCloneEmptyCube.Text = "Clone empty cube";
            // 
            // checkBoxClearPartitions
            // 
            this.checkBoxClearPartitions.Location = new System.Drawing.Point(12, 190);
            this.checkBoxClearPartitions.Name = "checkBoxClearPartitions";
            this.checkBoxClearPartitions.Size = new System.Drawing.Size(300, 20);
            this.checkBoxClearPartitions.Text = "Clear partitions";
            // 
            // checkBoxSetFactMeasures
            // 
            this.checkBoxSetFactMeasures.Location = new System.Drawing.Point(12, 214);
            this.checkBoxSetFactMeasures.Name = "checkBoxSetFactMeasures";
            this.checkBoxSetFactMeasures.Size = new System.Drawing.Size(300, 20);
            this.checkBoxSetFactMeasures.Text = "Set fact measures";
            // 
            // checkBoxFactMeasuresVisible
            // 
            this.checkBoxFactMeasuresVisible.Location = new System.Drawing.Point(12, 238);
            this.checkBoxFactMeasuresVisible.Name = "checkBoxFactMeasuresVisible";
            this.checkBoxFactMeasuresVisible.Size = new System.Drawing.Size(300, 20);
            this.checkBoxFactMeasuresVisible.Text = "Fact measures visible";
            // 
            // checkBoxDimAttributes
            // 
            this.checkBoxDimAttributes.Location = new System.Drawing.Point(12, 262);
            this.checkBoxDimAttributes.Name = "checkBoxDimAttributes";
            this.checkBoxDimAttributes.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDimAttributes.Text = "Dimension attributes";
            // 
            // checkBoxDimAttrVisible
            // 
            this.checkBoxDimAttrVisible.Location = new System.Drawing.Point(12, 286);
            this.checkBoxDimAttrVisible.Name = "checkBoxDimAttrVisible";
            this.checkBoxDimAttrVisible.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDimAttrVisible.Text = "Dimension attributes visible";
            // 
            // checkBoxCloneProject
            // 
            this.checkBoxCloneProject.Location = new System.Drawing.Point(12, 310);
            this.checkBoxCloneProject.Name = "checkBoxCloneProject";
            this.checkBoxCloneProject.Size = new System.Drawing.Size(300, 20);
            this.checkBoxCloneProject.Text = "Clone project";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(164, 342);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(245, 342);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            // 
            // ConnectDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(332, 377);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.textBoxServer);
            this.Controls.Add(this.labelDatabase);
            this.Controls.Add(this.textBoxDatabase);
            this.Controls.Add(this.checkBoxMerchandiseLevels);
            this.Controls.Add(this.checkBoxPartitions);
            this.Controls.Add(this.checkBoxResetPartitions);
            this.Controls.Add(this.checkBoxCloneDummyCube);
            this.Controls.Add(this.checkBoxCloneEmptyCube);
            this.Controls.Add(this.checkBoxClearPartitions);
            this.Controls.Add(this.checkBoxSetFactMeasures);
            this.Controls.Add(this.checkBoxFactMeasuresVisible);
            this.Controls.Add(this.checkBoxDimAttributes);
            this.Controls.Add(this.checkBoxDimAttrVisible);
            this.Controls.Add(this.checkBoxCloneProject);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ConnectDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ri-tool";
            this.Load += new System.EventHandler(this.ConnectDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.TextBox textBoxServer;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.TextBox textBoxDatabase;
        public System.Windows.Forms.CheckBox checkBoxMerchandiseLevels;
        public System.Windows.Forms.CheckBox checkBoxPartitions;
        public System.Windows.Forms.CheckBox checkBoxResetPartitions;
        public System.Windows.Forms.CheckBox checkBoxCloneDummyCube;
        public System.Windows.Forms.CheckBox checkBoxCloneEmptyCube;
        public System.Windows.Forms.CheckBox checkBoxClearPartitions;
        public System.Windows.Forms.CheckBox checkBoxSetFactMeasures;
        public System.Windows.Forms.CheckBox checkBoxFactMeasuresVisible;
        public System.Windows.Forms.CheckBox checkBoxDimAttributes;
        public System.Windows.Forms.CheckBox checkBoxDimAttrVisible;
        public System.Windows.Forms.CheckBox checkBoxCloneProject;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
