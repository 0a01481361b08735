using System;
using System.Windows.Forms;

namespace AutoInstaller
{
    public partial class ArgumentsForm : Form
    {
        public ArgumentsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Static so the choices outlive each form instance; the parameter menu creates a new form
        /// every time and copies these back into its boxes.
        /// </summary>
        public static bool receiverChecked;
        public static bool workspaceChecked;
        public static bool passwordChecked;

        public CheckBox CB_ArgumentsReceiver
        {
            get { return cb_ArgumentsReceiver; }
        }

        public CheckBox CB_ArgumentsPassword
        {
            get { return cb_ArgumentsPassword; }
        }

        public CheckBox CB_ArgumentsWorkspace
        {
            get { return cb_ArgumentsWorkspace; }
        }

        public Button BTN_ArgumentsSave
        {
            get { return btn_ArgumentsSave; }
        }

        private void ArgumentsForm_LocationChanged(object sender, EventArgs e)
        {
            // Pins this window to the main window's position, so any drag snaps back.
            this.Location = AutoInstallerForm.AIF.Location;
        }

        private void btn_ArgumentsSave_Click(object sender, EventArgs e)
        {
            receiverChecked = cb_ArgumentsReceiver.Checked;
            passwordChecked = cb_ArgumentsPassword.Checked;
            workspaceChecked = cb_ArgumentsWorkspace.Checked;
            AutoInstallerForm.AIF.argumentsForm.Visible = false;
        }

        private void ArgumentsForm_Load(object sender, EventArgs e)
        {
            AutoInstallerForm.AIF.switch_language();
        }

        /// <summary>
        /// Receiver and workspace exclude each other; the password option is independent.
        /// </summary>
        private void cb_ArgumentsReceiver_Click(object sender, EventArgs e)
        {
            cb_ArgumentsWorkspace.Checked = false;
        }

        private void cb_ArgumentsWorkspace_Click(object sender, EventArgs e)
        {
            cb_ArgumentsReceiver.Checked = false;
        }
    }
}
