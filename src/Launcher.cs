using System;
using System.Diagnostics;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

internal static class Launcher
{
    [STAThread]
    private static int Main()
    {
        // A new GUID per run keeps simultaneous launches from sharing or deleting each other's
        // files.
        string runtimeDirectory = Path.Combine(Path.GetTempPath(), "WoWBackup-runtime-" + Guid.NewGuid().ToString("N"));
        try
        {
            Directory.CreateDirectory(runtimeDirectory);
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] resources = new string[] { "App.ps1", "Core.ps1", "Discovery.ps1", "Drive.ps1", "WoWBackup.ico" };

            foreach (string resource in resources)
            {
                using (Stream source = assembly.GetManifestResourceStream(resource))
                {
                    if (source == null)
                    {
                        throw new InvalidOperationException("Missing embedded component: " + resource);
                    }

                    using (FileStream target = File.Create(Path.Combine(runtimeDirectory, resource)))
                    {
                        source.CopyTo(target);
                    }
                }
            }

            using (Runspace runspace = RunspaceFactory.CreateRunspace())
            {
                runspace.ApartmentState = ApartmentState.STA;
                // Runs the script on this [STAThread] thread instead of a new one, so any Windows
                // Forms windows it opens live on the interface thread.
                runspace.ThreadOptions = PSThreadOptions.UseCurrentThread;
                runspace.Open();
                runspace.SessionStateProxy.SetVariable("WoWBackupEntry", Path.Combine(runtimeDirectory, "App.ps1"));

                using (PowerShell shell = PowerShell.Create())
                {
                    shell.Runspace = runspace;
                    // The bypass applies only to this session's process scope. Calling through the
                    // variable passes the path as a value, so spaces in the temp path are not
                    // parsed as script text.
                    shell.AddScript("Set-ExecutionPolicy -Scope Process Bypass -Force; & $WoWBackupEntry");
                    shell.Invoke();
                    // Non-terminating script errors do not make Invoke throw, so they are
                    // collected here. Terminating ones throw and reach the catch below.
                    if (shell.HadErrors)
                    {
                        string message = "";
                        foreach (ErrorRecord error in shell.Streams.Error)
                        {
                            message += error.ToString() + Environment.NewLine;
                        }

                        MessageBox.Show(message, "WoW Backup 실행 오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return 1;
                    }
                }
            }

            return 0;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "WoW Backup 실행 오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
        finally
        {
            // A failed cleanup is ignored so it cannot replace the exit code already chosen.
            try
            {
                if (Directory.Exists(runtimeDirectory))
                {
                    Directory.Delete(runtimeDirectory, recursive: true);
                }
            }
            catch
            {
            }
        }
    }
}
