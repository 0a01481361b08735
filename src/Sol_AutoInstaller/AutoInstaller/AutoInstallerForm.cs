using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Principal;
using System.Globalization;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using Microsoft.Win32;

namespace AutoInstaller
{
    public partial class AutoInstallerForm : Form
    {
        public static bool FileDownloadFinished { get; private set; }
        public const string INSTALLER_TO_CREATE = "DRAMELIN-CLOUD";
        /// <summary>
        /// Set in the constructor; ArgumentsForm reaches the main form through this.
        /// </summary>
        public static AutoInstallerForm AIF;
        private ResourceManager res_man;
        private CultureInfo cul;
        private ThreadHandling threadhandling = new ThreadHandling();
        public ArgumentsForm argumentsForm = new ArgumentsForm();

        private void Awake()
        {
            AIF = this;
        }

        public AutoInstallerForm()
        {
            // AIF is assigned before the controls are built. The argumentsForm field initializer
            // has already run, but that form only reads AIF once it is loaded or moved.
            Awake();
            InitializeComponent();
            pb_Logo.ImageLocation = "https://downloads.example/downloads/logos/Raltator.png";
        }

        private void btn_Install_Click(object sender, EventArgs e)
        {
            // Hidden so the menus and a second install cannot be started during the run.
            menuStrip_AutoInstallerForm.Visible = false;
            btn_Install.Visible = false;

            // Runtimes are called first, then the old clients are removed before the new ones are
            // installed.
            threadhandling.installDotNetFramework();

            threadhandling.installCPP();

            threadhandling.uninstallCitrix();
            threadhandling.uninstallTricerat();
            threadhandling.installCitrix();
            threadhandling.installTricerat();
        }

        private void btn_Finish_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void AutoInstallerForm_Load(object sender, EventArgs e)
        {
            // Unsupported languages fall back to English, so switch_language always finds a
            // checked item.
            string langCode = getCurrentSysLanguage();
            switch (langCode)
            {
                case "de":
                    germanToolStripMenuItem.Checked = true;
                    break;
                case "en":
                    englishToolStripMenuItem.Checked = true;
                    break;
                case "fr":
                    frenchToolStripMenuItem.Checked = true;
                    break;
                default:
                    englishToolStripMenuItem.Checked = true;
                    break;
            }

            // Replaced at once by switch_language; cul stays null until that call.
            res_man = new ResourceManager("AutoInstaller.Res_" + CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, Assembly.GetExecutingAssembly());
            switch_language();

            // Both read res_man and cul for their messages, so they must come after
            // switch_language. Application.Exit returns to the caller, so checkAdmin still runs
            // after a failed checkOS.
            checkOS();
            checkAdmin();
        }

        public void checkOS()
        {
            string checkOS_Error = res_man.GetString("checkOS_Error", cul);
            string error = res_man.GetString("error", cul);
            // Builds below 7601 are refused.
            if (Environment.OSVersion.Version.Build < 7601)
            {
                MessageBox.Show(checkOS_Error, error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }

        public void checkAdmin()
        {
            string checkAdmin_Error = res_man.GetString("checkAdmin_Error", cul);
            string error = res_man.GetString("error", cul);
            if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                MessageBox.Show(checkAdmin_Error, error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }

        /// <summary>
        /// If no language item is checked, the previous res_man and cul stay in use. This also
        /// fills the texts of the current argumentsForm instance, which is why ArgumentsForm_Load
        /// calls it.
        /// </summary>
        public void switch_language()
        {
            if (englishToolStripMenuItem.Checked)
            {
                res_man = new ResourceManager("AutoInstaller.Res_en", Assembly.GetExecutingAssembly());
                cul = CultureInfo.CreateSpecificCulture("en");
            }
            else if (germanToolStripMenuItem.Checked)
            {
                res_man = new ResourceManager("AutoInstaller.Res_de", Assembly.GetExecutingAssembly());
                cul = CultureInfo.CreateSpecificCulture("de");
            }
            else if (frenchToolStripMenuItem.Checked)
            {
                res_man = new ResourceManager("AutoInstaller.Res_fr", Assembly.GetExecutingAssembly());
                cul = CultureInfo.CreateSpecificCulture("fr");
            }

            btn_Install.Text = res_man.GetString("btn_Install", cul);
            lbl_Title.Text = INSTALLER_TO_CREATE + " " + res_man.GetString("lbl_Title", cul);
            lbl_Description.Text = res_man.GetString("lbl_DescriptionDRAMELIN", cul);
            lbl_Progress.Text = res_man.GetString("lbl_Progress", cul);
            lbl_Finish.Text = res_man.GetString("lbl_Finish", cul);
            btn_Finish.Text = res_man.GetString("btn_Finish", cul);

            languagesToolStripMenuItem.Text = res_man.GetString("languagesToolStripMenuItem", cul);
            germanToolStripMenuItem.Text = res_man.GetString("germanToolStripMenuItem", cul);
            englishToolStripMenuItem.Text = res_man.GetString("englishToolStripMenuItem", cul);
            frenchToolStripMenuItem.Text = res_man.GetString("frenchToolStripMenuItem", cul);
            argumentsForm.BTN_ArgumentsSave.Text = res_man.GetString("btn_ArgumentsSave", cul);
            argumentsForm.CB_ArgumentsReceiver.Text = res_man.GetString("cb_ArgumentsReceiver", cul);
            argumentsForm.CB_ArgumentsPassword.Text = res_man.GetString("cb_ArgumentsPassword", cul);
            argumentsForm.CB_ArgumentsWorkspace.Text = res_man.GetString("cb_ArgumentsWorkspace", cul);
            parameterToolStripMenuItem.Text = res_man.GetString("parameterToolStripMenuItem", cul);
        }

        public void executeExe(bool install, string programName, string filePath, string arguments, string uninstallName = "", bool msi = false)
        {
            // Cleared here; in this file only webClient_DownloadFileCompleted sets it back to
            // true.
            AutoInstallerForm.FileDownloadFinished = false;
            // Texts are formatted here so the BeginInvoke delegates only capture finished strings.
            string executeExe_Install = string.Format(res_man.GetString("executeExe_Install", cul), programName);
            string executeExe_Uninstall = string.Format(res_man.GetString("executeExe_Uninstall", cul), uninstallName);
            string executeExe_SucessfullInstall = string.Format(res_man.GetString("executeExe_SucessfullInstall", cul), programName);
            string executeExe_SucessfullUninstall = string.Format(res_man.GetString("executeExe_SucessfullUninstall", cul), uninstallName);
            string error = res_man.GetString("error", cul);

            // BeginInvoke queues the update on the form's thread without waiting, so this method
            // can run off the UI thread.
            this.BeginInvoke((MethodInvoker)delegate
            {
                progressBar_single.Style = ProgressBarStyle.Marquee;
                progressBar_single.MarqueeAnimationSpeed = 20;
                lbl_Progress.Text = install ? executeExe_Install : executeExe_Uninstall;
            });

            ProcessStartInfo processInfo = new ProcessStartInfo();
            if (msi)
            {
                processInfo.FileName = "msiexec.exe";
                // Caller arguments go before /i. Example: arguments "/qn" and filePath C:\t\a.msi
                // give: /qn /i "C:\t\a.msi"
                processInfo.Arguments = string.Format("{0} /i \"{1}\" ", arguments, filePath); // /i -> install
            }
            else
            {
                // Started directly, with no shell and no window.
                processInfo.CreateNoWindow = true;
                processInfo.UseShellExecute = false;

                processInfo.FileName = filePath;
                processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processInfo.Arguments = arguments;
            }

            try
            {
                // WaitForExit blocks the calling thread until the setup ends; the exit code is not
                // read.
                using (Process process = Process.Start(processInfo))
                {
                    // waits until the current process is closed
                    process.WaitForExit();
                }

                this.BeginInvoke((MethodInvoker)delegate
                {
                    progressBar_single.Style = ProgressBarStyle.Continuous;
                    progressBar_single.MarqueeAnimationSpeed = 0;
                    lbl_Progress.Text = install ? executeExe_SucessfullInstall : executeExe_SucessfullUninstall;
                });

                // Reached only if the process started and ended without an exception.
                checkIfFileExists(filePath); // delete downloaded setup files afterwards
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1); // the next install threads would go on and fail on the closed window
            }
        }

        public void downloadFile(string programName, string uri, string filePath)
        {
            string downloadFile_Download = string.Format(res_man.GetString("downloadFile_Download", cul), programName);
            string error = res_man.GetString("error", cul);
            checkIfFileExists(filePath);

            // Citrix setups are saved under a Web name, e.g. C:\t\CitrixReceiver.exe becomes
            // C:\t\CitrixReceiverWeb.exe.
            if (filePath.Contains("CitrixReceiver.exe") || filePath.Contains("CitrixWorkspaceApp.exe"))
            {
                filePath = renameFile(filePath);
            }

            this.BeginInvoke((MethodInvoker)delegate
            {
                lbl_Progress.Text = downloadFile_Download;
            });

            try
            {
                using (WebClient webClient = new WebClient())
                {
                    webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);
                    webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(webClient_DownloadFileCompleted);
                    // DownloadFileAsync returns at once, and progress and completion arrive
                    // through the two handlers. The catch therefore only covers starting the
                    // download, such as a malformed uri.
                    webClient.DownloadFileAsync(new Uri(uri), filePath);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                double totalByte = e.BytesReceived;
                double allByte = e.TotalBytesToReceive;
                // Example: 1500 of 6000 bytes gives 25.0, truncated to 25 for the bar.
                double percentage = totalByte / allByte * 100;

                lbl_Progress.Text = "Download: " + e.BytesReceived.ToString() + " / " + e.TotalBytesToReceive.ToString() + " bytes ";
                int value = (int)Math.Truncate(percentage);
                progressBar_single.Value = value;
            });
        }

        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            string webClient_DownloadFileCompleted_Completed = res_man.GetString("webClient_DownloadFileCompleted_Completed", cul);
            string error = res_man.GetString("error", cul);
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.ToString(), error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1); // the install threads wait for this download, so Application.Exit would not end them
            }

            this.BeginInvoke((MethodInvoker)delegate
            {
                lbl_Progress.Text = webClient_DownloadFileCompleted_Completed;
            });

            // Reached only after a successful download, because on error the process has already
            // exited.
            FileDownloadFinished = true;
        }

        private void checkIfFileExists(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath); //delete existing Installers
            }
        }

        public string renameFile(string filePath)
        {
            string[] split = filePath.Split('.');
            // Keeps the text before the last dot and appends Web.exe, as in the example in
            // downloadFile.
            string newFilePath = split[split.Length - 2] + "Web.exe"; // rename Receiver.exe to ReceiverWeb.exe for installation prompt
            return newFilePath;
        }

        public bool checkArchitecture64Bit()
        {
            return Environment.Is64BitOperatingSystem;
        }

        private string getCurrentSysLanguage()
        {
            // "de-DE" gives "de"; a neutral name like "fr" stays "fr".
            return CultureInfo.CurrentUICulture.Name.Split('-')[0];
        }

        public bool needsDotNetFramework() // Check .NET Framework Version
        {
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                if (ndpKey != null)
                {
                    // A missing Release value reads as 0 and counts as needing the framework.
                    int releaseKey = (int)ndpKey.GetValue("Release", 0);

                    
                    // Release values from 528040 up need no install.
                    if (releaseKey >= 528040) 
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // A missing NDP key also means the framework is needed.
                    return true;
                }
            }
        }

        public void setProgressDone()
        {
            string setProgressDone_Done = res_man.GetString("setProgressDone_Done", cul);
            this.BeginInvoke((MethodInvoker)delegate
            {
                progressBar_single.Style = ProgressBarStyle.Continuous;
                lbl_Progress.Text = setProgressDone_Done;
                lbl_Finish.Visible = true;
                btn_Finish.Visible = true;


                // Read inside the UI delegate, so this uses whatever the arguments Save button
                // last stored.
                if (ArgumentsForm.passwordChecked)
                {
                    setPasswordMode();
                }
            });
        }

        private void setPasswordMode()
        {
            // The key is created if absent. Writing under HKLM needs the administrator rights
            // checked at load.
            RegistryKey regKey = Registry.LocalMachine.CreateSubKey(checkArchitecture64Bit() ? @"Software\WOW6432Node\Citrix\\AuthManager" : @"Software\Citrix\AuthManager");
            regKey.SetValue("SavePasswordMode", "Never", RegistryValueKind.String);
        }

        private void parameterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A fresh form each time. Because the field is replaced before Show, its Load runs
            // switch_language on this instance.
            argumentsForm = new ArgumentsForm();

            argumentsForm.Show();
            // Setting Checked in code does not raise Click, so the exclusion handlers do not run
            // here.
            if (ArgumentsForm.receiverChecked)
            {
                argumentsForm.CB_ArgumentsReceiver.Checked = true;
            }

            if (ArgumentsForm.workspaceChecked)
            {
                argumentsForm.CB_ArgumentsWorkspace.Checked = true;
            }

            if (ArgumentsForm.passwordChecked)
            {
                argumentsForm.CB_ArgumentsPassword.Checked = true;
            }

            // The same position that the form's LocationChanged handler enforces.
            argumentsForm.Location = AIF.Location;
            argumentsForm.TopMost = true;
        }

        private void germanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The other items are cleared first because switch_language takes the first checked
            // item in the order English, German, French.
            englishToolStripMenuItem.Checked = false;
            frenchToolStripMenuItem.Checked = false;
            germanToolStripMenuItem.Checked = true;

            switch_language();
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            germanToolStripMenuItem.Checked = false;
            frenchToolStripMenuItem.Checked = false;
            englishToolStripMenuItem.Checked = true;

            switch_language();
        }

        private void frenchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            germanToolStripMenuItem.Checked = false;
            englishToolStripMenuItem.Checked = false;
            frenchToolStripMenuItem.Checked = true;

            switch_language();
        }
    }
}
