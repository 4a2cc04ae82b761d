/*
 * Finds and loads the Eva configuration file at construction. The search tries, in order: the path
 * named by an app setting (as given, then prefixed with the current directory), the executing
 * assembly's path plus .config, Quavito.Eva.dll.config in the current directory, and a fixed file
 * on drive C. It settles the database adapter name from the built-in default, then an app setting,
 * then the dbAdapter attribute of the loaded file. When nothing is found, FileName is empty and
 * XmlDocument stays null.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence.Common
{
	[Obsolete("delete this")]
	public class ConfigFile
	{
		private string _fileName;
		private XmlDocument xmlDocument_;
		private	string _dbAdapterName = "Quavito.Eva.DbAdapter.Ado";
		
		internal ConfigFile()
		{
			using (new Quavito.Services.Tracing.ScopeTrace(GomaTrace.StartupSwitch.TraceVerbose,
                                                        "ConfigFile.ConfigFile(): Load config file"))
			{
				FileStream fs = null;

				_fileName = "";
				if (GomaTrace.StartupSwitch.TraceVerbose) GomaTrace.WriteLine("Check AppSettings['Persistence.Config.File']");
				// Overrides the built-in adapter name; the config file, read later, can override
				// it again.
				object o = ConfigurationSettings.AppSettings ["Quavito.Persistence.DbAdapter"];
				if (o != null)
				{
					_dbAdapterName = o.ToString();
					if (GomaTrace.StartupSwitch.TraceVerbose) 
						GomaTrace.WriteLine("Find app-setting Quavito.Persistence.DbAdapter: " + _dbAdapterName);
				}
				o = ConfigurationSettings.AppSettings ["Quavito.Persistence.Config.File"];
				if (o != null)
				{
					_fileName = o.ToString();
			
					if (GomaTrace.StartupSwitch.TraceVerbose) GomaTrace.WriteLine("Try to find config at: " + _fileName);
					if (GomaTrace.StartupSwitch.TraceVerbose) GomaTrace.WriteLine("or at: " + Environment.CurrentDirectory + _fileName);
					// An empty or missing setting skips both attempts.
					if (_fileName != null && _fileName.Length > 0 && File.Exists(_fileName))
					{
						// FileShare.ReadWrite lets other processes keep the file open for reading
						// or writing while it is loaded.
						fs = new FileStream (_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					}
					else if ((_fileName != null && _fileName.Length > 0) && File.Exists(Environment.CurrentDirectory + _fileName))
					{
						fs = new FileStream (Environment.CurrentDirectory + _fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					}
				}
				else 
				{
					if (GomaTrace.StartupSwitch.TraceVerbose) GomaTrace.WriteLine("AppSettings['Persistence.Config.File'] is not set");
				}

				// Each fallback runs only if every earlier attempt found no file.
				if (fs == null)
				{
					_fileName = System.Reflection.Assembly.GetExecutingAssembly().Location  + ".config";
                    if (GomaTrace.StartupSwitch.TraceVerbose)  
						GomaTrace.WriteLine("Try to find config at assembly location: " + _fileName);
					if (File.Exists(_fileName))
					{
						fs = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					}
				}
				if (fs == null)
				{
					// Built with a backslash separator, so this fallback assumes Windows paths.
					_fileName = Directory.GetCurrentDirectory() + "\\" + "Quavito.Eva.dll.config";
					if (GomaTrace.StartupSwitch.TraceVerbose) 
						GomaTrace.WriteLine("Try to find config in current directory: " + _fileName);
					if (File.Exists(_fileName))
					{
						fs = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					}
				}
				if (fs == null)
				{
					_fileName = @"c:\Quavito.Eva.dll.config";
					if (GomaTrace.StartupSwitch.TraceVerbose) GomaTrace.WriteLine("Try to find config in: " + _fileName);
					if (File.Exists(_fileName))
					{
						fs = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					}
					else
						_fileName = "";
				}
				if (fs == null)
				{
					if (GomaTrace.StartupSwitch.TraceVerbose) GomaTrace.WriteLine("Config file not found");
				}
				else
				{
					XmlNode xmlNode  = null;
					if (GomaTrace.StartupSwitch.TraceVerbose) GomaTrace.WriteLine("Config file found, load configuration.");
					xmlDocument_ = new XmlDocument();
					// A null resolver stops the load from fetching external resources such as DTDs
					// or entities.
					xmlDocument_.XmlResolver = null;
					
					try 
					{
						xmlDocument_.Load (fs);
					}
					catch (ApplicationException e)
					{
						throw new Exception(e, "Could not load config file", ExceptionType.Internal);
					}
					xmlNode = xmlDocument_.SelectSingleNode("configuration/quavito/options");
					if (xmlNode != null)
					{
						// The current adapter name is passed as the fallback for a missing
						// attribute.
						_dbAdapterName = XmlFunctions.GetStringAttribute (xmlNode, "dbAdapter", _dbAdapterName);
					}

					// The optional goma/trace section adjusts System.Diagnostics trace settings
					// from its attributes.
					xmlNode = xmlDocument_.SelectSingleNode("configuration/goma/trace");
					if (xmlNode != null)
					{
						Trace.AutoFlush = XmlFunctions.GetBoolAttribute(xmlNode, "autoflush", false);
						if (Trace.AutoFlush = XmlFunctions.GetBoolAttribute(xmlNode, "consoleListener", false))
						{
							Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
						}
					}
					// The stream stays open through parsing and is closed only after all sections
					// are read.
					fs.Close();
				}
			}
		}

		public XmlDocument XmlDocument
		{
			get
			{
				return xmlDocument_;
			}
		}
		
		public string DbAdapter
		{
			get
			{
				return _dbAdapterName;
			}
		}
		
		public string FileName
		{
			get
			{
				return _fileName;
			} 
		}
	}
}
