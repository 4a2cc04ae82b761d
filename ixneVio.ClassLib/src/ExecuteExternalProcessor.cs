/*
 * Runs an external command once for each attachment of every input message. Each attachment is
 * written to a temporary .dat file, and the argument template is resolved so that ${Filename}
 * becomes that file's quoted full path. Run prepares one ProcessStartInfo and the temp-file set,
 * then calls ExecuteWithAttachment inside a single write transaction. ExecuteWithAttachment sets
 * _currentTempFilePath before it resolves arguments, and ResolveMacro reads that field. Failures
 * become tasks in the job environment, and all temp files are deleted when Run ends.
 */
using System;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using System.ComponentModel;
using System.Diagnostics;

using System.IO;
using Quavito.Eva.Core;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Summary description for ExecuteExternalProcessor.
	/// </summary>
	[Serializable]
	public class ExecuteExternalProcessor : JobStep
	{
		private string _externalCommand;
		/// <summary>
		/// By default the command receives only the resolved temp file path.
		/// </summary>
		private string _commandArguments = "${Filename}";
		bool	_traceStandardOutput;
		bool	_throwTaskOnNonZeroExit;

		[NonSerialized]
		private LogContext _lc;

		TempFiles	_tempFiles;

		[Description("The command that should be executed")]
		public string ExternalCommand
		{
			get { return _externalCommand; }
			set { _externalCommand = value; }
		}

		[Description("The arguments for the programm or batch file. ${Filename} is the full path to the temporary filename for the message to be processed.")]
		public string CommandArguments
		{
			get { return _commandArguments; }
			set { _commandArguments = value; }
		}

		
		public bool TraceStandardOutput
		{
			get { return _traceStandardOutput; }
			set { _traceStandardOutput = value; }
		}

		public bool ThrowTaskOnNonZeroExit
		{
			get { return _throwTaskOnNonZeroExit; }
			set { _throwTaskOnNonZeroExit = value; }
		}

		[System.ComponentModel.Browsable(false)]
		protected LogContext lc
		{
			get 
			{ 
				if(_lc == null) 
					_lc = this.Job.Environment.CreateLogContext("ExternalProcessor", "");
				return _lc;
			}
		}
		/// <summary>
		/// Set for each attachment just before the arguments are resolved; ResolveMacro relies on
		/// that order.
		/// </summary>
		string	_currentTempFilePath;
		public ExecuteExternalProcessor()
		{
		}


		public override ActionState Run()
		{
			ActionState  retV = ActionState.Ok;
			lc.Enter("Run");
			lc.Action =_externalCommand;
            // The path is relative to the current directory, and the whole set is removed in the
            // finally block below.
            _tempFiles = new TempFiles("./temp");
			try
			{
				string command = _externalCommand;
				if(command != null)
					command = command.Replace('/','\\');
				
				string extraCmdArgs = string.Empty;
				ProcessStartInfo	psi = new ProcessStartInfo(command);
				psi.UseShellExecute  = false;
				psi.CreateNoWindow = true;
				// Anything other than an .exe, such as "tools\run.bat", is started through cmd.exe
				// with /C "tools\run.bat" as the base arguments.
				if (Path.GetExtension(command) != ".exe")
				{
					extraCmdArgs    = "/C \"" + command + "\"";
					psi.FileName    = "cmd.exe";
				}


				// ExecuteWithAttachment catches its own exceptions and reports them as tasks tied
				// to the attachment, so a failing attachment neither stops the loop nor changes
				// Run's result from Ok.
				using(ITransaction t = App.WriteTransaction())
				{
					foreach (Message msg in Job.InputMessages)
					{
						foreach (Attachment a in msg.Attachments)
						{
							ExecuteWithAttachment(extraCmdArgs, psi, a);
						}
					}
					t.Commit();
				}
			}
			catch(Exception ex)
			{
				lc.Exception(ex);
				retV = ActionState.Error;
				Job.Environment.AddTask(TaskMessage.ExternalProgramFailed, ex.Message);
			}
		    finally
			{
				_tempFiles.Delete();
			}
			lc.Leave();
			return retV;
		}

		private bool ExecuteWithAttachment(string baseArgs, ProcessStartInfo si, Attachment a)
		{
			bool ret = true;
			Process p = null;
			Stream inputStream = null;
			try
			{
				// Each attachment gets its own file, and GetFullPath makes the path absolute so
				// the child process finds it from any working directory.
				string tempFilePath = Path.GetFullPath(_tempFiles.AddExtension("dat"));
				_currentTempFilePath = tempFilePath;
				string extraArgs = GetProcessCommandArguments();
				// For cmd.exe, the whole command line gets one more pair of quotes. For example,
				// base /C "x.bat" and argument "C:\t\1.dat" give /C ""x.bat" "C:\t\1.dat"". Other
				// commands get the base, a space, then the arguments.
				if(si.FileName == "cmd.exe" && baseArgs.StartsWith("/C \""))
					si.Arguments = "/C \"" + baseArgs.Substring(3) + " " + extraArgs+ "\"";
				else
					si.Arguments = baseArgs  +  " "  + extraArgs;

				inputStream = a.OpenReadStream();
				FileTools.WriteFile(inputStream, tempFilePath);

				inputStream.Close();
				inputStream = null;

				// The start info is shared across attachments, so once this is set it stays on for
				// later calls.
				if(TraceStandardOutput)
				{
					si.RedirectStandardOutput = true;
				}
				lc.Info("Starting process {0} [Arguments: {1}]", si.FileName, si.Arguments);
				p = Process.Start(si);
			
				string stdOut = null;
				// Polls every 500 ms and drains the output lines available while the process runs.
				while(!p.HasExited)
				{
					p.WaitForExit(500);
					p.Refresh();
					if(TraceStandardOutput)
					{
						while(p.StandardOutput.Peek() > 0)
						{
							stdOut = p.StandardOutput.ReadLine();
							lc.Trace(stdOut);
						}
					}
				}	
				// Reads whatever output remains after exit, so stdOut holds the last line seen.
				if(TraceStandardOutput)
				{
					string line;
					while((line = p.StandardOutput.ReadLine()) != null)
					{
						stdOut = line;
						lc.Trace(stdOut);
					}
				}
				lc.Info("Process ended at {1} and returned: {0}", p.ExitCode, p.ExitTime);
                if (ThrowTaskOnNonZeroExit && p.ExitCode != 0)
                {
                    // With no output, the task text falls back to the full command line.
                    if(stdOut == null)
                        stdOut = "Program: " + si.FileName + " " +  si.Arguments;
                    
                    Job.Environment.AddTask(TaskMessage.ExternalProgramFailed, stdOut, a);
					ret = false;
                }
			}

			catch (Exception ex)
			{
				lc.Exception(ex);
                Job.Environment.AddTask(TaskMessage.ExternalProgramFailed, ex.Message, a);
                if (inputStream != null)
                    inputStream.Close();
				ret = false;
			}
			finally
			{
				if(p != null)
				{
					p.Close();
					p.Dispose();
					p = null;
				}
			}
			return ret;
		}

		private string GetProcessCommandArguments()
		{
			return StringTools.ResolveMacros(this.CommandArguments, new StringTools.ResolveMacroValue(ResolveMacro));
		}

		private string ResolveMacro(string macroName, string subMacroName)
		{
			string resolvedValue = string.Empty;
			switch(macroName)
			{
				case "Filename":
					resolvedValue = _currentTempFilePath;
					break;
				case "SystemVariable":
					resolvedValue = "NotImplementedYet: " + subMacroName;
					break;
			}
			// Non-empty values are quoted so paths with spaces stay one argument; unknown macro
			// names give an unquoted empty string.
			if(resolvedValue != string.Empty)
				resolvedValue = "\"" + resolvedValue + "\"";
			return resolvedValue;

		}
	}
}
