// Stands in for Windows PowerShell's System.Management.Automation: Invoke hands the script to pwsh.
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace System.Management.Automation.Runspaces
{
    public enum PSThreadOptions
    {
        UseCurrentThread
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace() => new Runspace();
    }

    public class Runspace : IDisposable
    {
        // Pwsh off Windows refuses Set-ExecutionPolicy, which Windows PowerShell accepts.
        internal string Script = "function Set-ExecutionPolicy {}\n";

        public Threading.ApartmentState ApartmentState { get; set; }

        public PSThreadOptions ThreadOptions { get; set; }

        public Runspace SessionStateProxy => this;

        public void Open()
        {
        }

        public void SetVariable(string name, object value) => Script += "$" + name + " = '" + value.ToString().Replace("'", "''") + "'\n";

        public void Dispose()
        {
        }
    }
}

namespace System.Management.Automation
{
    public class ErrorRecord
    {
        internal string Message;

        public override string ToString() => Message;
    }

    public class PowerShell : IDisposable
    {
        private string script = "";

        public List<ErrorRecord> Error = new List<ErrorRecord>();

        public Runspaces.Runspace Runspace { get; set; }

        public bool HadErrors => Error.Count > 0;

        public PowerShell Streams => this;

        public static PowerShell Create() => new PowerShell();

        public PowerShell AddScript(string script)
        {
            this.script += script;
            return this;
        }

        public void Invoke()
        {
            ProcessStartInfo start = new ProcessStartInfo("pwsh", "-NoProfile -OutputFormat Text -EncodedCommand " + Convert.ToBase64String(Encoding.Unicode.GetBytes(Runspace.Script + script))) { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["NO_COLOR"] = "1";
            using (Process process = Process.Start(start))
            {
                string line;
                while ((line = process.StandardError.ReadLine()) != null)
                {
                    Error.Add(new ErrorRecord { Message = line });
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
