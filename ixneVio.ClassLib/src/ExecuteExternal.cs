/*
 * Runs an external program as a job step and waits for it to finish, optionally writing its
 * standard output to the trace log. Run builds the start information and sends any command that
 * does not end in .exe through cmd.exe. It then polls the process every half second until it exits
 * and reads the rest of the output. Any exception yields ActionState.Error and an
 * ExternalProgramFailed task. A non-zero exit code adds a task only when ThrowTaskOnNonZeroExit is
 * set, and the step still returns Ok.
 */
using System;
using System.Diagnostics;

using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using System.ComponentModel;

namespace ixneVio.ClassLib
{
    /// <summary>
    /// Helper to execute external programs/batch files
    /// </summary>
    [Serializable]
    public class ExecuteExternal : JobStep
    {
        private string _externalCommand;
        /// <summary>
        /// The command that should be executed.
        /// </summary>
        [Description("The command that should be executed")]
        public string ExternalCommand
        {
            get { return _externalCommand; }
            set { _externalCommand = value; }
        }

        private string _commandArguments;
        /// <summary>
        /// The arguments for a programm or batch file
        /// </summary>
        [Description("The arguments for the programm or batch file")]
        public string CommandArguments
        {
            get { return _commandArguments; }
            set { _commandArguments = value; }
        }


        /// <summary>
        /// When true, standard output is redirected and each line is logged at trace level; the
        /// last line read also becomes the task text on a non-zero exit.
        /// </summary>
        private bool _traceStandardOutput;

        public bool TraceStandardOutput
        {
            get { return _traceStandardOutput; }
            set { _traceStandardOutput = value; }
        }

        /// <summary>
        /// Adds an ExternalProgramFailed task for a non-zero exit code, but never changes the
        /// returned ActionState.
        /// </summary>
        private bool _throwTaskOnNonZeroExit;

        public bool ThrowTaskOnNonZeroExit
        {
            get { return _throwTaskOnNonZeroExit; }
            set { _throwTaskOnNonZeroExit = value; }
        }

        /// <summary>
        /// Not serialized, so after deserialization the log context is created again on first use
        /// through lc.
        /// </summary>
        [NonSerialized]
        private LogContext _lc;

        [Browsable(false)]
        protected LogContext lc
        {
            get
            {
                if (_lc == null)
                {
                    _lc = Job.Environment.CreateLogContext("ExternalExecuter", "");
                }
                return _lc;
            }
        }

        public ExecuteExternal() { }
        public override ActionState Run()
        {
            ActionState result = ActionState.Ok;
            lc.Enter("Run");
            lc.Action = _externalCommand;
            Process process = null;
            try
            {
                ProcessStartInfo pi = 
                    new ProcessStartInfo(_externalCommand);
                pi.UseShellExecute = false;
                // The extension test is case-sensitive: run.bat and also TOOL.EXE are started as
                // cmd.exe /C "<command>", while tool.exe is started directly.
                if (System.IO.Path.GetExtension(_externalCommand) != ".exe")
                {
                    pi.Arguments = "/C \""+_externalCommand+"\"";
                    pi.FileName = "cmd.exe";
                }
                if (CommandArguments != null && CommandArguments != string.Empty)
                {
                    // The space is added even when Arguments was empty, which gives a directly
                    // started .exe a leading space in its arguments.
                    pi.Arguments += " "+CommandArguments;
                }
                if (TraceStandardOutput)
                {
                    pi.RedirectStandardOutput = true;
                }
                lc.Info("Starting process {0}", _externalCommand);
                
                process = Process.Start(pi);

                string nextStandardOut = null;
                // Polling reads the redirected pipe while the process is still running, so output
                // shows up in the log as it is produced.
                while (!process.HasExited) {
                    process.WaitForExit(500);
                    process.Refresh();
                    if (TraceStandardOutput)
                    {
                        while (process.StandardOutput.Peek() > 0)
                        {
                            nextStandardOut = process.StandardOutput.ReadLine();
                            lc.Trace(nextStandardOut);
                        }                        
                    }
                }
                if (TraceStandardOutput)
                {
                    // Read what is still in the pipe after the process has exited.
                    string remainingOut;
                    // ReadLine returns null only at the end of the stream, so this loop picks up
                    // lines written just before exit that the polling loop did not reach.
                    while ((remainingOut = process.StandardOutput.ReadLine()) != null)
                    {
                        nextStandardOut = remainingOut;
                        lc.Trace(nextStandardOut);
                    }
                }
                lc.Info("Process ended {1} and returned: {0}", process.ExitCode,process.ExitTime);

                if (_throwTaskOnNonZeroExit && process.ExitCode != 0)
                {
                    // With no output captured, the task text falls back to the command name.
                    if(nextStandardOut == null)
                    {
                        nextStandardOut = "Program: "+_externalCommand;
                    }
                    this.Job.Environment.AddTask(TaskMessage.ExternalProgramFailed,
                        nextStandardOut);
                }
            }
            catch(Exception e)
            {
                lc.Exception(e);
                result = ActionState.Error;
                this.Job.Environment.AddTask(TaskMessage.ExternalProgramFailed,e.Message);
            }
            finally
            {
                // Running this in finally releases the process handle whether the run succeeded,
                // failed or threw.
                if (process != null)
                {
                    process.Close();
                    process.Dispose();
                    process = null;
                }
            }

            lc.Leave();
            return result;
        }

    }
}
