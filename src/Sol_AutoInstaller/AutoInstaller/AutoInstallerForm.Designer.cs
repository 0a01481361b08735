namespace AutoInstaller
{
    partial class AutoInstallerForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoInstallerForm));
            this.btn_Install = new System.Windows.Forms.Button();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.lbl_Description = new System.Windows.Forms.Label();
            this.progressBar_single = new System.Windows.Forms.ProgressBar();
            this.lbl_Progress = new System.Windows.Forms.Label();
            this.btn_Finish = new System.Windows.Forms.Button();
            this.lbl_Finish = new System.Windows.Forms.Label();
            this.menuStrip_AutoInstallerForm = new System.Windows.Forms.MenuStrip();
            this.languagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frenchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parameterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pb_Logo = new System.Windows.Forms.PictureBox();
            this.menuStrip_AutoInstallerForm.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Install
            // 
            this.btn_Install.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btn_Install, "btn_Install");
            this.btn_Install.Name = "btn_Install";
            this.btn_Install.UseVisualStyleBackColor = true;
            this.btn_Install.Click += new System.EventHandler(this.btn_Install_Click);
            // 
            // lbl_Title
            // 
            resources.ApplyResources(this.lbl_Title, "lbl_Title");
            this.lbl_Title.Name = "lbl_Title";
            // 
            // lbl_Description
            // 
            resources.ApplyResources(this.lbl_Description, "lbl_Description");
            this.lbl_Description.Name = "lbl_Description";
            // 
            // progressBar_single
            // 
            resources.ApplyResources(this.progressBar_single, "progressBar_single");
            this.progressBar_single.Name = "progressBar_single";
            // 
            // lbl_Progress
            // 
            resources.ApplyResources(this.lbl_Progress, "lbl_Progress");
            this.lbl_Progress.Name = "lbl_Progress";
            // 
            // btn_Finish
            // 
            this.btn_Finish.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btn_Finish, "btn_Finish");
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.UseVisualStyleBackColor = true;
            this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
            // 
            // lbl_Finish
            // 
            resources.ApplyResources(this.lbl_Finish, "lbl_Finish");
            this.lbl_Finish.Name = "lbl_Finish";
            // 
            // menuStrip_AutoInstallerForm
            // 
            this.menuStrip_AutoInstallerForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languagesToolStripMenuItem,
            this.parameterToolStripMenuItem});
            resources.ApplyResources(this.menuStrip_AutoInstallerForm, "menuStrip_AutoInstallerForm");
            this.menuStrip_AutoInstallerForm.Name = "menuStrip_AutoInstallerForm";
            // 
            // languagesToolStripMenuItem
            // 
            this.languagesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.germanToolStripMenuItem,
            this.englishToolStripMenuItem,
            this.frenchToolStripMenuItem});
            this.languagesToolStripMenuItem.Name = "languagesToolStripMenuItem";
            resources.ApplyResources(this.languagesToolStripMenuItem, "languagesToolStripMenuItem");
            // 
            // germanToolStripMenuItem
            // 
            this.germanToolStripMenuItem.Name = "germanToolStripMenuItem";
            resources.ApplyResources(this.germanToolStripMenuItem, "germanToolStripMenuItem");
            this.germanToolStripMenuItem.Click += new System.EventHandler(this.germanToolStripMenuItem_Click);
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // frenchToolStripMenuItem
            // 
            this.frenchToolStripMenuItem.Name = "frenchToolStripMenuItem";
            resources.ApplyResources(this.frenchToolStripMenuItem, "frenchToolStripMenuItem");
            this.frenchToolStripMenuItem.Click += new System.EventHandler(this.frenchToolStripMenuItem_Click);
            // 
            // parameterToolStripMenuItem
            // 
            this.parameterToolStripMenuItem.Name = "parameterToolStripMenuItem";
            resources.ApplyResources(this.parameterToolStripMenuItem, "parameterToolStripMenuItem");
            this.parameterToolStripMenuItem.Click += new System.EventHandler(this.parameterToolStripMenuItem_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lbl_Description);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // pb_Logo
            // 
            resources.ApplyResources(this.pb_Logo, "pb_Logo");
            this.pb_Logo.Name = "pb_Logo";
            this.pb_Logo.TabStop = false;
            // 
            // AutoInstallerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pb_Logo);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lbl_Finish);
            this.Controls.Add(this.btn_Finish);
            this.Controls.Add(this.lbl_Progress);
            this.Controls.Add(this.progressBar_single);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.btn_Install);
            this.Controls.Add(this.menuStrip_AutoInstallerForm);
            this.Name = "AutoInstallerForm";
            this.Load += new System.EventHandler(this.AutoInstallerForm_Load);
            this.menuStrip_AutoInstallerForm.ResumeLayout(false);
            this.menuStrip_AutoInstallerForm.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_Install;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Label lbl_Description;
        private System.Windows.Forms.ProgressBar progressBar_single;
        private System.Windows.Forms.Label lbl_Progress;
        private System.Windows.Forms.Button btn_Finish;
        private System.Windows.Forms.Label lbl_Finish;
        private System.Windows.Forms.MenuStrip menuStrip_AutoInstallerForm;
        private System.Windows.Forms.ToolStripMenuItem languagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem germanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frenchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parameterToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox pb_Logo;
    }
}
