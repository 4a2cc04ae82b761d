/*
 * Rotates the application log into a dated file, then either deletes that file or appends it to an
 * archive folder and prunes archived logs past an age limit. Run builds the dated name from the
 * current log file name and asks the log manager to rotate into it. Any exception is logged and
 * reported as an Error result plus a generic task.
 */
using System;
using System.IO;
using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Jobs
{

	[Serializable]
	public class LogRotator : JobStep
	{
		/// <summary>
		/// When false, the rotated file is deleted right away, and no archiving or pruning takes
		/// place.
		/// </summary>
		bool _archivateOldLogs = true;
		string _archiveFolder = "./Logs";
        /// <summary>
        /// Zero or less turns off pruning of the archive folder.
        /// </summary>
        int _removeLogsOlderThanDays = 14;

        public LogRotator() 
		{
		}

		public bool ArchivateOldLogs 
		{
			get{ return _archivateOldLogs; }
			set{ _archivateOldLogs = value; }
		}

		public string ArchiveFolder 
		{
			get{ return _archiveFolder; }
			set{ _archiveFolder = value; }
		}
	    public int RemoveLogsOlderThanDays
	    {
	        get { return _removeLogsOlderThanDays;  }
	        set { _removeLogsOlderThanDays = value; }
	    }

		public override ActionState Run() 
		{
			ActionState result = ActionState.Ok;
			// Goes back one hour so that a run just after midnight, say at 00:10, stamps the file
			// with the previous day's date, which is the day the log covers.
			DateTime logDate = DateTime.Now.AddHours(-1);
			string logFileName = BaseLib.LogMan.LogFileName;
			string baseFileName = Path.GetFileNameWithoutExtension(logFileName);
			// Only the base name is used, so the dated file lands in the working directory. For a
			// log named server.log this gives server-yyyy-MM-dd.log.
			string rotatedLogFile = string.Format("{0}-{1:yyyy-MM-dd}.log", baseFileName, logDate);

			LogContext lc = Job.Environment.CreateLogContext("LogRotator", "Run");
			lc.Enter("LogRotation");
			try
			{
				// A leftover file of the same name is removed first so rotation starts on an empty
				// target.
				if (File.Exists(rotatedLogFile))
					File.Delete(rotatedLogFile);

				BaseLib.LogMan.RotateLog(rotatedLogFile);

				if (!ArchivateOldLogs)
				{
					File.Delete(rotatedLogFile);
				}
				else if (!string.IsNullOrEmpty(ArchiveFolder))
				{
					DirectoryInfo archiveDir = BaseLib.FileTools.CheckCreateDirectory(ArchiveFolder);
					if (archiveDir != null)
					{
						string archiveFile = Path.Combine(ArchiveFolder, rotatedLogFile);
						// Append mode lets a second rotation on the same day add to the existing
						// archive file rather than replace it.
						using (FileStream target = new FileStream(archiveFile, FileMode.Append, FileAccess.Write, FileShare.Read))
						using (FileStream source = new FileStream(rotatedLogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							BaseLib.FileTools.WriteThrough(source, target);
						}
						File.Delete(rotatedLogFile);
					}

					if (RemoveLogsOlderThanDays > 0)
						RemoveOldLogs(baseFileName);
				}
			}
			catch (Exception ex)
			{
				lc.Exception(ex);
				result = ActionState.Error;
				Job.Environment.AddTask(TaskMessage.GenericException, ex.Message);
			}
			lc.Leave();
			return result;
		}

		private void RemoveOldLogs(string baseFileName)
		{
			DirectoryInfo archiveDir = new DirectoryInfo(ArchiveFolder);
			DateTime limit = DateTime.Now.AddDays(-RemoveLogsOlderThanDays);
			// Matches every file in the archive folder that starts with the base name. It compares
			// the file's creation time, not the date in its name.
			foreach (FileInfo file in archiveDir.GetFiles(baseFileName + "*"))
			{
				if (file.CreationTime < limit)
					file.Delete();
			}
		}
	}
}
