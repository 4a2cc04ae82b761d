/*
 * Job step that hands each task of the running job's process instance to a pluggable backend
 * dispatcher. The backend type is kept only as a type name and is resolved through PluginManager
 * whenever BackendType is read. Run creates the instance if none exists, initializes it,
 * dispatches every task inside one write transaction and then commits. Any exception is logged and
 * turns the result into Error. In both outcomes the instance is disposed if it supports
 * IDisposable and then cleared, so every Run works with a fresh backend.
 */
using System;
using System.ComponentModel;

using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.Data;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;

namespace ixneVio.ClassLib.Jobs
{
	/// <summary>
	/// Interpret the tasks of the currently running job in a backend. The backend type is BackendType or user selected.
	/// </summary>
	[WorkflowCategory("Communication")]
	[Serializable(), ixneVio.BaseLib.LazySerializeAttribute]
	public class TaskDispatcher : JobStep
	{
		/// <summary>
		/// Built on first use of lc and not serialized, so a deserialized step builds a new one
		/// when it next logs.
		/// </summary>
		[NonSerialized()]
		private LogContext _lc = null;
		private string _backendTypeName = null;
		[NonSerialized()]
		private IBackendTaskDispatcher _BackendInstance = null;

		public TaskDispatcher()
		{

		}

		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null)
				{
					_lc = this.Job.Environment.CreateLogContext("BackendTaskDispatcher", "");
					if (this.BackendType != null)
						_lc.Action = this.BackendType.Name;
				}
				return _lc;
			}
		}
		public string BackendTypeName
		{
			get { return _backendTypeName; }
			set { _backendTypeName = value; }
		}

		/// <summary>
		/// Gets / Sets the type to be used for Backend instanciations. the type must impelement ixneVio.Api.IBackendTaskDispatcher
		/// </summary>
		[UnSaved(), TypeConverter(typeof(BackendTaskDispatcherTypeList))]
		public Type BackendType
		{
			get { return  PluginManager.GetTypeByName(_backendTypeName); }
			// Only the full name is stored, because BackendType itself is marked UnSaved. A null
			// value throws here, since FullName is read from it.
			set { _backendTypeName = value.FullName; }
		}

		/// <summary>
		/// overriden run method.
		/// </summary>
		/// <returns></returns>
		override public ActionState Run()
		{
			ActionState retVal = ActionState.Ok;
			try
			{
				if (_BackendInstance == null)
				{
					lc.LogInfo("Creating Backend Instance");
					// The created object is cast to IBackendTaskDispatcher, so a configured type
					// that does not implement it throws and is caught below as an Error.
					_BackendInstance = (IBackendTaskDispatcher) PluginManager.CreateInstance(this.BackendType);
					if (_BackendInstance is ILoggingObject)
						(_BackendInstance as ILoggingObject).Log = lc;
				}
				_BackendInstance.Initialize();
				using( ITransaction tx = this.Job.LocalApp.WriteTransaction() )
				{
					foreach (Task task in this.Job.Environment.ProcessInstance.Tasks)
						_BackendInstance.DispatchTask(task);

				    lc.LogInfo("{0} Tasks collected sent to BackendInstance ... ", this.Job.Environment.ProcessInstance.Tasks.Count);
					// Commit is reached only when every DispatchTask call and the log line return
					// without throwing.
					tx.Commit();
				}
			}
			catch (System.Exception e)
			{
				lc.LogException(e);
				retVal = ActionState.Error;
			}
			if (_BackendInstance != null)
			{
				if (_BackendInstance is IDisposable)
					(_BackendInstance as IDisposable).Dispose();

				_BackendInstance = null;
			}
			return retVal;
		}
	}
}
