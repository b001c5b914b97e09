/*
 * Lets only one copy of the program own a named mutex at a time. The owner either opens the main
 * window when no arguments are given, or runs a headless snapshot that chains camera load,
 * readiness wait, calibration load and snapshot while the exit code stays 0, then prints that
 * code. A second copy looks for another process started from the same executable, restores it if
 * minimised and brings its window forward, warning when that fails. The mutex is released only
 * when this copy holds it, and is always closed.
 */
using System;
using System.Windows.Forms;
using AccuLine.Properties;
using System.Threading;
using SelvaLix.Code;
using LorreRel;
using System.Diagnostics;
using DradaBex;
using SelvaLix.Helpers;
using Microsoft.Win32;
using AccuLineApi;
using System.Security.Principal;
using System.Security.AccessControl;

namespace AccuLine
{
    class Program
    {
        #region Entry point
        [STAThread]
        static int Main(string[] args)
        {
            #region one instance
            const string appName = "AccuLine";
            int exitCode = 0;
             Mutex mutex = new System.Threading.Mutex(false, appName);
            bool hasHandle = false;
            try
            {
                try
                {
                    // A zero timeout makes this a non-blocking test: false means another instance
                    // already holds the mutex.
                    hasHandle = mutex.WaitOne(0, false);
                }
                catch (System.Threading.AbandonedMutexException)
                {
                    // An abandoned mutex still passes ownership to this thread, so the run goes on
                    // as the owner.
                    hasHandle = true;
                }

                if (hasHandle)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // With arguments present, any first argument other than snapshot starts
                    // nothing and leaves exitCode at 0.
                    if (args.Length > 0)
                    {
                        if (args[0] == "snapshot")
                        {
                            FormMain form = new FormMain(false);

                            // Each step runs only while the previous one returned 0, so the
                            // printed code comes from the first failing step; WaitUntilCameraReady
                            // does not change it.
                            exitCode = form.LoadCamera();
                            if (exitCode == 0)
                                form.WaitUntilCameraReady();
                            if (exitCode == 0)
                                exitCode = form.LoadCalibrationInfo();
                            if (exitCode == 0)
                                exitCode = form.OnTakeSnapshotFromApi(args[1], false);

                            Console.WriteLine(exitCode.ToString());
                            form.ExitProcess();

                        }
                    }
                    else
                    {
                        Application.Run(new FormMain(true));
                    }
                }
                else
                {
                    #region main entry
                    bool woken = false;

                    Process current = Process.GetCurrentProcess();
                    Process[] processes = Process.GetProcessesByName(current.ProcessName);
                    Process prevProcess = null;

                    foreach (Process process in processes)
                    {
                        if (process.Id != current.Id)
                        {
                            // Matching the full module path skips processes that share the name
                            // but run another executable.
                            if (process.MainModule.FileName == current.MainModule.FileName)
                            {
                                prevProcess = process;
                                break;
                            }
                        }
                    }

                    if (prevProcess != null)
                    {
                        if (Win32Api.IsIconic(prevProcess.MainWindowHandle))
                        {
                            Win32Api.ShowWindowAsync(prevProcess.MainWindowHandle, Win32Api.SW_RESTORE);
                        }
                        woken = Win32Api.SetForegroundWindow(prevProcess.MainWindowHandle);
                    }

                    // Reached when no such process was found or its window could not be brought to
                    // the foreground.
                    if (!woken)
                    {
                        MessageBox.Show(Resources.WarStartedAlready);
                    }
                    #endregion

                    // The finally block still runs, closing the mutex without releasing it, since
                    // this copy never owned it.
                    return 0;
                }
            }
            finally
            {
                if (hasHandle)
                {
                    mutex.ReleaseMutex();
                }
                mutex.Close();
            }
            #endregion

            return exitCode;
        }
        #endregion

        #region aux methods
        /// <summary>
        /// Same search and restore as the second-instance branch of Main; returns false when no
        /// other process from this executable is found.
        /// </summary>
        protected bool WakeupWindow()
        {
            bool woken = false;

            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            Process prevProcess = null;

            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    if (process.MainModule.FileName == current.MainModule.FileName)
                    {
                        prevProcess = process;
                        break;
                    }
                }
            }

            if (prevProcess != null)
            {
                if (Win32Api.IsIconic(prevProcess.MainWindowHandle))
                {
                    Win32Api.ShowWindowAsync(prevProcess.MainWindowHandle, Win32Api.SW_RESTORE);
                }
                woken = Win32Api.SetForegroundWindow(prevProcess.MainWindowHandle);
            }

            return woken;
        }
        #endregion aux methods
    }
}
