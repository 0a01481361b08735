namespace AutoInstaller
{
    partial class ArgumentsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArgumentsForm));
            this.cb_ArgumentsReceiver = new System.Windows.Forms.CheckBox();
            this.btn_ArgumentsSave = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_ArgumentsWorkspace = new System.Windows.Forms.CheckBox();
            this.cb_ArgumentsPassword = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cb_ArgumentsReceiver
            // 
            resources.ApplyResources(this.cb_ArgumentsReceiver, "cb_ArgumentsReceiver");
            this.cb_ArgumentsReceiver.Name = "cb_ArgumentsReceiver";
            this.cb_ArgumentsReceiver.UseVisualStyleBackColor = true;
            this.cb_ArgumentsReceiver.Click += new System.EventHandler(this.cb_ArgumentsReceiver_Click);
            // 
            // btn_ArgumentsSave
            // 
            this.btn_ArgumentsSave.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btn_ArgumentsSave, "btn_ArgumentsSave");
            this.btn_ArgumentsSave.Name = "btn_ArgumentsSave";
            this.btn_ArgumentsSave.UseVisualStyleBackColor = true;
            this.btn_ArgumentsSave.Click += new System.EventHandler(this.btn_ArgumentsSave_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cb_ArgumentsWorkspace);
            this.groupBox1.Controls.Add(this.cb_ArgumentsPassword);
            this.groupBox1.Controls.Add(this.cb_ArgumentsReceiver);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cb_ArgumentsWorkspace
            // 
            resources.ApplyResources(this.cb_ArgumentsWorkspace, "cb_ArgumentsWorkspace");
            this.cb_ArgumentsWorkspace.Name = "cb_ArgumentsWorkspace";
            this.cb_ArgumentsWorkspace.UseVisualStyleBackColor = true;
            this.cb_ArgumentsWorkspace.Click += new System.EventHandler(this.cb_ArgumentsWorkspace_Click);
            // 
            // cb_ArgumentsPassword
            // 
            resources.ApplyResources(this.cb_ArgumentsPassword, "cb_ArgumentsPassword");
            this.cb_ArgumentsPassword.Name = "cb_ArgumentsPassword";
            this.cb_ArgumentsPassword.UseVisualStyleBackColor = true;
            // 
            // ArgumentsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_ArgumentsSave);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ArgumentsForm";
            this.Load += new System.EventHandler(this.ArgumentsForm_Load);
            this.LocationChanged += new System.EventHandler(this.ArgumentsForm_LocationChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckBox cb_ArgumentsReceiver;
        private System.Windows.Forms.Button btn_ArgumentsSave;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cb_ArgumentsPassword;
        private System.Windows.Forms.CheckBox cb_ArgumentsWorkspace;
    }
}
