using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace AutoInstaller.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so form and ui belong to one test. Tests that only
    /// start the program as a process leave ui null, and Dispose skips them.
    /// </summary>
    public class FormTests : IDisposable
    {
        private AutoInstallerForm form;
        private Thread ui;

        // Starts the main window as Program does, on its own UI thread, with the given system language.
        private void Open(string culture)
        {
            // Open blocks until Shown, so form is set and has a handle before the test thread
            // calls Invoke on it.
            var shown = new ManualResetEventSlim();
            ui = new Thread(() =>
            {
                form = new AutoInstallerForm();
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            // Windows Forms needs a single-threaded apartment on its UI thread, set before Start.
            ui.SetApartmentState(ApartmentState.STA);
            // This is set before Start so the form's constructor already sees it. fr-FR gives
            // French texts, and a culture without a translation gives English.
            ui.CurrentUICulture = new CultureInfo(culture);
            ui.Start();
            Assert.True(shown.Wait(30000), "window did not open");
        }

        /// <summary>
        /// Controls are read and changed only on the UI thread. Invoke runs the delegate there and
        /// waits, and its object result is cast back.
        /// </summary>
        private T On<T>(Func<T> action) => (T)form.Invoke(action);

        private void Do(Action action) => form.Invoke(action);

        private Control Find(string name) => form.Controls.Find(name, true)[0];

        private ToolStripMenuItem Item(string name)
        {
            ToolStripItemCollection items = ((MenuStrip)Find("menuStrip_AutoInstallerForm")).Items;
            // Top-level items are tried first, then the Languages submenu. A name found in neither
            // gives null.
            return (ToolStripMenuItem)(items[name] ?? ((ToolStripMenuItem)items["languagesToolStripMenuItem"]).DropDownItems[name]);
        }

        private bool[] LanguagesChecked() => On(() => new[] { Item("germanToolStripMenuItem").Checked, Item("englishToolStripMenuItem").Checked, Item("frenchToolStripMenuItem").Checked });

        // A click as the user gives it: the box toggles itself, then its Click handler runs.
        private static void Click(CheckBox box) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });

        private static bool[] Ticks(ArgumentsForm parameters) => new[] { parameters.CB_ArgumentsReceiver.Checked, parameters.CB_ArgumentsWorkspace.Checked, parameters.CB_ArgumentsPassword.Checked };

        private static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoInstaller.exe");

        // The program itself, started with mono as autoinstaller.sh starts it, in English.
        private static ProcessStartInfo ProgramStartInfo()
        {
            var info = new ProcessStartInfo("mono", "\"" + Exe + "\"") { UseShellExecute = false };
            // Mono takes the culture from LANG, so the program shows English whatever the
            // machine's language.
            info.EnvironmentVariables["LANG"] = "en_US.UTF-8";
            return info;
        }

        // Runs xdotool and returns what it printed; a search --sync that finds nothing in 30 s is ended and prints nothing.
        private static string Xdotool(string arguments)
        {
            using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                if (!xdotool.WaitForExit(30000)) { xdotool.Kill(); }
                return xdotool.StandardOutput.ReadToEnd().Trim();
            }
        }

        public void Dispose()
        {
            // This is posted to the UI thread because ExitThread ends the message loop of the
            // thread that calls it. A thread that has already ended, as after Finish, is skipped.
            if (ui != null && ui.IsAlive) { form.BeginInvoke((MethodInvoker)Application.ExitThread); }
            Assert.True(ui == null || ui.Join(30000), "window did not close");
        }

        [Fact]
        public void Start_ShowsWindowInSystemLanguage()
        {
            Open("fr-FR");
            Assert.Equal(new[] { false, false, true }, LanguagesChecked());
            Assert.Equal("DRAMELIN-CLOUD Programme d'installation", On(() => Find("lbl_Title").Text));
            Assert.Equal("Installer", On(() => Find("btn_Install").Text));
            Assert.Equal("Langues", On(() => Item("languagesToolStripMenuItem").Text));
            Assert.Equal("Enregistrer", On(() => form.argumentsForm.BTN_ArgumentsSave.Text));
        }

        [Fact]
        public void Start_InAnotherSystemLanguage_ShowsWindowInEnglish()
        {
            Open("es-ES");
            Assert.Equal(new[] { false, true, false }, LanguagesChecked());
            Assert.Equal("Install", On(() => Find("btn_Install").Text));
        }

        [Fact]
        public void Start_WithoutWindowsStandIn_ShowsOsError()
        {
            ProcessStartInfo info = ProgramStartInfo();
            // The program starts without the LD_PRELOAD it would otherwise inherit. Only a box
            // titled exactly Error counts.
            info.EnvironmentVariables.Remove("LD_PRELOAD");
            using (Process app = Process.Start(info))
            {
                bool found = Xdotool("search --sync --name ^Error$") != "";
                app.Kill();
                Assert.True(found, "no error box");
            }
        }

        [Fact]
        public void LanguagesMenu_SwitchesEveryText()
        {
            Open("en-US");
            Do(() => { Item("germanToolStripMenuItem").PerformClick(); });
            Assert.Equal(new[] { true, false, false }, LanguagesChecked());
            Assert.Equal("DRAMELIN-CLOUD Installationsprogramm", On(() => Find("lbl_Title").Text));
            Assert.Equal("Parameter", On(() => Item("parameterToolStripMenuItem").Text));
            Assert.Equal("Citrix Receiver installieren", On(() => form.argumentsForm.CB_ArgumentsReceiver.Text));
        }

        [Fact]
        public void Parameters_TicksExcludeEachOtherAndAreSaved()
        {
            // These statics outlive a test and are shared by every test in the process, so they
            // are cleared before and after.
            ArgumentsForm.receiverChecked = ArgumentsForm.workspaceChecked = ArgumentsForm.passwordChecked = false;
            Open("en-US");
            Do(() => { Item("parameterToolStripMenuItem").PerformClick(); });
            ArgumentsForm parameters = On(() => form.argumentsForm);
            Assert.True(On(() => parameters.Visible));
            Assert.Equal(On(() => form.Location), On(() => parameters.Location));

            // Ticking receiver after workspace clears workspace, while password is independent,
            // which leaves receiver and password ticked.
            Do(() => { Click(parameters.CB_ArgumentsWorkspace); Click(parameters.CB_ArgumentsReceiver); Click(parameters.CB_ArgumentsPassword); });
            Assert.Equal(new[] { true, false, true }, On(() => Ticks(parameters)));
            Do(() => { parameters.BTN_ArgumentsSave.PerformClick(); });
            Assert.False(On(() => parameters.Visible));
            Assert.True(ArgumentsForm.receiverChecked && ArgumentsForm.passwordChecked && !ArgumentsForm.workspaceChecked);

            Do(() => { Item("parameterToolStripMenuItem").PerformClick(); });
            // Reopening builds a new window that takes its ticks from the saved statics, not from
            // the old window.
            Assert.NotSame(parameters, On(() => form.argumentsForm));
            Assert.Equal(new[] { true, false, true }, On(() => Ticks(form.argumentsForm)));
            ArgumentsForm.receiverChecked = ArgumentsForm.passwordChecked = false;
        }

        // As setPasswordMode names it: Mono's registry keeps one cache for each spelling of a key.
        private const string CitrixKey = @"Software\WOW6432Node\Citrix\\AuthManager";

        private static object PasswordMode()
        {
            // This gives null when the key is missing, which Install makes sure of before each
            // run.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CitrixKey)) { return key?.GetValue("SavePasswordMode"); }
        }

        // Clicks Install in the working folder of the Windows stand-in, against the download server's stand-in that
        // autoinstaller.sh started, waits for the finish controls and returns the installers' log.
        private string[] Install()
        {
            string work = Environment.GetEnvironmentVariable("AUTOINSTALLER_WORK");
            Directory.SetCurrentDirectory(work);
            File.Delete("installers.log");
            // false means no exception when the key is absent.
            Registry.LocalMachine.DeleteSubKeyTree(CitrixKey, false);
            // DownloadServer is application-scoped and has no setter, so the indexer overrides it
            // in memory for this process only.
            Properties.Settings.Default["DownloadServer"] = Environment.GetEnvironmentVariable("AUTOINSTALLER_SERVER");
            Open("en-US");
            Do(() => { ((Button)Find("btn_Install")).PerformClick(); });
            for (int i = 0; i < 240 && !On(() => Find("btn_Finish").Visible); i++) { Thread.Sleep(500); }
            Assert.True(On(() => Find("lbl_Finish").Visible && Find("btn_Finish").Visible), "installation did not finish");
            Assert.False(On(() => Find("btn_Install").Visible || Find("menuStrip_AutoInstallerForm").Visible));
            // No file may be left in the C: folder under the working folder once the run ends.
            Assert.Empty(Directory.GetFiles(Path.Combine(work, "C:")));
            return File.ReadAllLines("installers.log");
        }

        [Fact]
        public void Install_DownloadsAndRunsEveryInstallerInOrder()
        {
            // The order is that of the join chain in ThreadHandling. With no tick set, Citrix is
            // the LTSR build.
            Assert.Equal(new[]
            {
                "NET_Framework.exe /q /norestart",
                "Visual_C_PP_2008.exe /install /quiet /norestart",
                "Visual_C_PP_2013.exe /install /quiet /norestart",
                "Visual_C_PP_2015.exe /install /quiet /norestart",
                "ReceiverCleanupUtility.exe /silent",
                "TriceratRemovalScript.exe",
                "CitrixWorkspaceAppLTSR.exe /Silent /noreboot /AutoUpdateCheck=disabled SELFSERVICEMODE=false",
                @"msiexec.exe /qn APPDIR=C:\Program Files\Tricerat /i C:\ScrewDriversClient_x64.msi",
            }, Install());
            Assert.Equal("Done.", On(() => Find("lbl_Progress").Text));
            Assert.Null(PasswordMode());
        }

        // Runs the program itself, as its start does, against a download server that has no installers (missing/), or that
        // answers with a page in place of each installer (?/, which its stand-in answers with its folder listing).
        [Theory]
        [InlineData("missing/", "Error")]
        [InlineData("?/", "Download completed.")]
        public void Install_WhenAnInstallerFails_ShowsTheErrorAndEnds(string path, string shownFirst)
        {
            string server = Environment.GetEnvironmentVariable("AUTOINSTALLER_SERVER") + path;
            // This rewrites the program's config file beside the exe, replacing every <value>
            // element with the server plus path. The change stays in the file after the test.
            File.WriteAllText(Exe + ".config", Regex.Replace(File.ReadAllText(Exe + ".config"), "<value>.*</value>", "<value>" + server + "</value>"));
            string work = Environment.GetEnvironmentVariable("AUTOINSTALLER_WORK");
            File.Delete(Path.Combine(work, "installers.log"));
            ProcessStartInfo info = ProgramStartInfo();
            info.WorkingDirectory = work;
            info.RedirectStandardError = true;
            using (Process app = Process.Start(info))
            {
                try
                {
                    Xdotool("search --sync --name ^Install$ mousemove --window %1 5 5 click 1");
                    // Whichever of the two titles appears first must be the expected one.
                    Assert.Equal(shownFirst, Xdotool("search --sync --name ^(Download.completed.|Error)$ getwindowname"));
                    // The error is dismissed with its OK button, after which the program must end
                    // by itself within 30 s.
                    Xdotool("search --sync --name ^Error$ search --name ^OK$ mousemove --window %1 5 5 click 1");
                    Assert.True(app.WaitForExit(30000), "program did not end");
                    // The error output is read only after exit, so all of it is there. No
                    // unhandled-exception trace may appear.
                    Assert.DoesNotContain("Unhandled", app.StandardError.ReadToEnd());
                }
                finally
                {
                    if (!app.HasExited) { app.Kill(); }
                }
            }
            Assert.False(File.Exists(Path.Combine(work, "installers.log")));
        }

        [Theory]
        [InlineData(true, "CitrixReceiverWeb.exe")]
        [InlineData(false, "CitrixWorkspaceAppWeb.exe")]
        public void Install_RunsTheCitrixChosenUnderParameters(bool receiver, string installer)
        {
            ArgumentsForm.receiverChecked = receiver;
            ArgumentsForm.workspaceChecked = !receiver;
            try { Assert.Contains(installer + " /Silent /noreboot /AutoUpdateCheck=disabled SELFSERVICEMODE=false", Install()); }
            finally { ArgumentsForm.receiverChecked = ArgumentsForm.workspaceChecked = false; }
        }

        [Fact]
        public void Install_WithNeverSavePassword_SetsCitrixPasswordMode()
        {
            ArgumentsForm.passwordChecked = true;
            try { Install(); }
            finally { ArgumentsForm.passwordChecked = false; }
            Assert.Equal("Never", PasswordMode());
        }

        [Fact]
        public void Finish_EndsTheProgram()
        {
            Open("en-US");
            Do(() => { form.setProgressDone(); });
            Do(() => { ((Button)Find("btn_Finish")).PerformClick(); });
            Assert.True(ui.Join(30000), "program did not end");
        }

        [Fact]
        public void RenameFile_GivesTheWebInstallerName()
        {
            Open("en-US");
            Assert.Equal(@"C:\CitrixWorkspaceAppWeb.exe", form.renameFile(@"C:\CitrixWorkspaceApp.exe"));
        }

        [Fact]
        public void NeedsDotNetFramework_OnlyBelowRelease528040()
        {
            const string ndp = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
            Open("en-US");
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ndp)) { key.SetValue("Release", 528039); }
                // The bound is 528040: 528039 still needs the framework, and 528040 no longer
                // does.
                Assert.True(form.needsDotNetFramework());
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ndp)) { key.SetValue("Release", 528040); }
                Assert.False(form.needsDotNetFramework());
            }
            finally { Registry.LocalMachine.DeleteSubKeyTree(ndp, false); }
        }
    }
}
