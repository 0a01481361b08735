/*
 * Sets up a chain of background threads that each download one installer or removal tool from the
 * configured download server, wait on the form's shared download-finished flag, and then run the
 * file through the form. Each thread first joins the thread stored in its predecessor's field.
 * Calling installDotNetFramework, installCPP, uninstallCitrix, uninstallTricerat, installCitrix
 * and installTricerat in that order therefore runs the steps one after another. A predecessor
 * field that is still null when the thread checks it is skipped. Every started step thread is
 * recorded in threads, which checkDone waits on before it reports completion.
 */
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;

namespace AutoInstaller
{
    public class ThreadHandling
    {

        public Thread thr_uninstallCitrix;
        public Thread thr_installCitrix;
        public Thread thr_uninstallTricerat;
        public Thread thr_installTricerat;
        public Thread thr_installNetFramework;
        public Thread thr_installCPP2013;
        public Thread thr_installCPP2008;
        public Thread thr_installCPP2015;
        /// <summary>
        /// Not added to threads, so checkDone never waits on its own thread.
        /// </summary>
        private Thread thr_setDone;

        /// <summary>
        /// Appended on the calling thread right after each Start, while earlier step threads may
        /// already be running; checkDone reads a snapshot of it.
        /// </summary>
        public List<Thread> threads = new List<Thread>();

        public void installDotNetFramework()
        {
            // When the framework is not needed, no thread is created and thr_installNetFramework
            // stays null, so the CPP 2008 thread skips its Join and starts downloading at once.
            if (AutoInstallerForm.AIF.needsDotNetFramework())
            {
                thr_installNetFramework = new Thread(new ThreadStart(delegate
                {
                    AutoInstallerForm.AIF.downloadFile(".NET Framework", Properties.Settings.Default.DownloadServer + "NET_Framework/NET_Framework.exe", "C:\\NET_Framework.exe");
                    // FileDownloadFinished is a static flag on the form shared by every step,
                    // checked every 3 seconds; the Join chain keeps these steps from downloading
                    // at the same time.
                    while (AutoInstallerForm.FileDownloadFinished == false) { Thread.Sleep(3000); }
                    AutoInstallerForm.AIF.executeExe(true, ".NET Framework", "C:\\NET_Framework.exe", "/q /norestart", "", false);
                }));
                thr_installNetFramework.Start();
                threads.Add(thr_installNetFramework);
            }
        }

        /// <summary>
        /// The three calls must stay in this order: each thread joins the field set by the call
        /// before it, and that field is read when the thread runs, not when the delegate is
        /// created.
        /// </summary>
        public void installCPP()
        {
            installCPP2008();
            installCPP2013();
            installCPP2015();
        }

        public void installCPP2008()
        {
            thr_installCPP2008 = new Thread(new ThreadStart(delegate
            {
                // Waits for the .NET Framework install to finish, or not at all if that step was
                // never started.
                if (thr_installNetFramework != null) { thr_installNetFramework.Join(); }
                AutoInstallerForm.AIF.downloadFile("CPP 2008", Properties.Settings.Default.DownloadServer + "C_PlusPlus/Visual_C_PP_2008.exe", "C:\\Visual_C_PP_2008.exe");
                while (AutoInstallerForm.FileDownloadFinished == false) { Thread.Sleep(3000); }
                AutoInstallerForm.AIF.executeExe(true, "CPP 2008", "C:\\Visual_C_PP_2008.exe", "/install /quiet /norestart", "", false);
            }));
            thr_installCPP2008.Start();
            threads.Add(thr_installCPP2008);
        }

        public void installCPP2013()
        {
            thr_installCPP2013 = new Thread(new ThreadStart(delegate
            {
                // Joins the CPP 2008 thread, which installCPP has already assigned before this
                // thread starts.
                if (thr_installCPP2008 != null) { thr_installCPP2008.Join(); }
                AutoInstallerForm.AIF.downloadFile("CPP 2013", Properties.Settings.Default.DownloadServer + "C_PlusPlus/Visual_C_PP_2013.exe", "C:\\Visual_C_PP_2013.exe");
                while (AutoInstallerForm.FileDownloadFinished == false) { Thread.Sleep(3000); }
                AutoInstallerForm.AIF.executeExe(true, "CPP 2013", "C:\\Visual_C_PP_2013.exe", "/install /quiet /norestart", "", false);
            }));
            thr_installCPP2013.Start();
            threads.Add(thr_installCPP2013);
        }

        public void installCPP2015()
        {
            thr_installCPP2015 = new Thread(new ThreadStart(delegate
            {
                // Joins the CPP 2013 thread, keeping the three runtimes in the order 2008, 2013,
                // 2015.
                if (thr_installCPP2013 != null) { thr_installCPP2013.Join(); }
                AutoInstallerForm.AIF.downloadFile("CPP 2015", Properties.Settings.Default.DownloadServer + "C_PlusPlus/Visual_C_PP_2015.exe", "C:\\Visual_C_PP_2015.exe");
                while (AutoInstallerForm.FileDownloadFinished == false) { Thread.Sleep(3000); }
                AutoInstallerForm.AIF.executeExe(true, "CPP 2015", "C:\\Visual_C_PP_2015.exe", "/install /quiet /norestart", "", false);
            }));
            thr_installCPP2015.Start();
            threads.Add(thr_installCPP2015);
        }

        public void uninstallCitrix()
        {
            thr_uninstallCitrix = new Thread(new ThreadStart(delegate
            {
                // The Citrix cleanup waits for the last C++ runtime; if installCPP was never
                // called, the field is null and cleanup starts immediately.
                if (thr_installCPP2015 != null) { thr_installCPP2015.Join(); }
                AutoInstallerForm.AIF.downloadFile("CleanupUtility", Properties.Settings.Default.DownloadServer + "citrix/ReceiverCleanupUtility.exe", "C:\\ReceiverCleanupUtility.exe");
                while (AutoInstallerForm.FileDownloadFinished == false) { Thread.Sleep(3000); }
                AutoInstallerForm.AIF.executeExe(false, "CleanupUtility", "C:\\ReceiverCleanupUtility.exe", "/silent", "Citrix", false);
            }));
            thr_uninstallCitrix.Start();
            threads.Add(thr_uninstallCitrix);

        }

        public void uninstallTricerat()
        {
            thr_uninstallTricerat = new Thread(new ThreadStart(delegate
            {
                // Removal of the Tricerat client follows the Citrix cleanup.
                if (thr_uninstallCitrix != null) { thr_uninstallCitrix.Join(); }
                AutoInstallerForm.AIF.downloadFile("TriceratRemovalScript", Properties.Settings.Default.DownloadServer + "receiverTricerat/TriceratRemovalScript.exe", "C:\\TriceratRemovalScript.exe");
                while (AutoInstallerForm.FileDownloadFinished == false) { Thread.Sleep(3000); }
                AutoInstallerForm.AIF.executeExe(false, "TriceratRemovalScript", "C:\\TriceratRemovalScript.exe", "", "Tricerat ScrewDriver", false);
            }));
            thr_uninstallTricerat.Start();
            threads.Add(thr_uninstallTricerat);
        }

        public void installCitrix()
        {
            thr_installCitrix = new Thread(new ThreadStart(delegate
            {
                // Both removal threads must finish before a new client is installed; when
                // uninstallTricerat has run, it already waited on the cleanup, so the first Join
                // then returns without a further wait.
                if (thr_uninstallCitrix != null) { thr_uninstallCitrix.Join(); }
                if (thr_uninstallTricerat != null) { thr_uninstallTricerat.Join(); }
                // receiverChecked takes precedence over workspaceChecked, and when neither is set
                // the LTSR package is used; for example, both flags true downloads the Receiver.
                if (ArgumentsForm.receiverChecked)
                {
                    AutoInstallerForm.AIF.downloadFile("Citrix Receiver", Properties.Settings.Default.DownloadServer + "citrix/CitrixReceiver.exe", "C:\\CitrixReceiver.exe");
                }
                else if (ArgumentsForm.workspaceChecked)
                {
                    AutoInstallerForm.AIF.downloadFile("Citrix Workspace App", Properties.Settings.Default.DownloadServer + "citrix/CitrixWorkspaceApp.exe", "C:\\CitrixWorkspaceApp.exe");
                }
                else
                {
                    AutoInstallerForm.AIF.downloadFile("Citrix Workspace App LTSR", Properties.Settings.Default.DownloadServer + "citrix/CitrixWorkspaceAppLTSR.exe", "C:\\CitrixWorkspaceAppLTSR.exe");
                }

                while (AutoInstallerForm.FileDownloadFinished == false) { Thread.Sleep(3000); }
                // The same flag checks are repeated after the download, so the chosen branch
                // matches the download only if the flags do not change meanwhile.
                if (ArgumentsForm.receiverChecked)
                {
                    AutoInstallerForm.AIF.executeExe(true, "Citrix Receiver", "C:\\CitrixReceiverWeb.exe", "/Silent /noreboot /AutoUpdateCheck=disabled SELFSERVICEMODE=false", "", false);
                }
                else if (ArgumentsForm.workspaceChecked)
                {
                    AutoInstallerForm.AIF.executeExe(true, "Citrix Workspace App", "C:\\CitrixWorkspaceAppWeb.exe", "/Silent /noreboot /AutoUpdateCheck=disabled SELFSERVICEMODE=false", "", false);
                }
                else
                {
                    AutoInstallerForm.AIF.executeExe(true, "Citrix Workspace App", "C:\\CitrixWorkspaceAppLTSR.exe", "/Silent /noreboot /AutoUpdateCheck=disabled SELFSERVICEMODE=false", "", false);
                }
            }));
            thr_installCitrix.Start();
            threads.Add(thr_installCitrix);
        }

        public void installTricerat()
        {
            thr_installTricerat = new Thread(new ThreadStart(delegate
            {
                if (thr_uninstallTricerat != null) { thr_uninstallTricerat.Join(); }
                // Joins the Citrix install, so this is the last step in the chain.
                if (thr_installCitrix != null) { thr_installCitrix.Join(); }
                AutoInstallerForm.AIF.downloadFile("Tricerat ScrewDriver x64", Properties.Settings.Default.DownloadServer + "receiverTricerat/ScrewDriversClient_x64.msi", "C:\\ScrewDriversClient_x64.msi");
                while (AutoInstallerForm.FileDownloadFinished == false) { Thread.Sleep(3000); }
                AutoInstallerForm.AIF.executeExe(true, "Tricerat ScrewDriver x64", "C:\\ScrewDriversClient_x64.msi", "/qn APPDIR=\"C:\\Program Files\\Tricerat\"", "", true);
            }));
            thr_installTricerat.Start();
            threads.Add(thr_installTricerat);
            // checkDone is started from here, so this method must be the last one called; any step
            // thread added to threads after this point is not in checkDone's snapshot.
            checkDone();
        }

        public void checkDone()
        {
            thr_setDone = new Thread(new ThreadStart(delegate
            {
                // ToList copies the list so that additions from other threads during the loop do
                // not invalidate the enumerator.
                foreach (Thread thr in threads.ToList())
                {
                    thr.Join();
                }
                // Waits a further 2 seconds after every listed thread has ended, then marks
                // progress as done.
                Thread.Sleep(2000);
                AutoInstallerForm.AIF.setProgressDone();
            }));
            thr_setDone.Start();
        }
    }
}
