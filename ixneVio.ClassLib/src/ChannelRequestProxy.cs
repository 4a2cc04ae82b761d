/*
 * Resolves a channel on the current node by name and creates a receiver or a sender for it,
 * depending on the channel's direction. It then initializes that object as a proxyable channel and
 * takes the event the proxy produces. Depending on EventTreatment, the event is either thrown as a
 * new event or used to move the job to another execution node, where it becomes the job event. The
 * channel and the log context are looked up on first use and cached in non-serialized fields. Two
 * converters supply designer choice lists: plugin types for the interface name IChannelProxy, and
 * the channel names of the job definition's node.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using ixneVio.BaseLib;
using Quavito.Eva.Core;
using ixneVio.Api;
using ixneVio.Data;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Channels;

namespace ixneVio.ClassLib
{
	[Serializable, WorkflowCategory("Communication")]
	public class ChannelRequestProxy : JobStep
	{
		/// <summary>
		/// Decides what Run does with the event the proxy returns: throw it on, or switch the
		/// execution node in place.
		/// </summary>
		public enum ProxyEventTreatment
		{
			RouteAsEvent,
			ChangeProcessingNodeInPlace
		}

		string _channelName;

		ProxyEventTreatment _eventTreatment;

		/// <summary>
		/// Not serialized, so after deserialization the channel is looked up again from
		/// _channelName on first access.
		/// </summary>
		[NonSerialized, Browsable(false)]
		CoreChannel _channel;

		[NonSerialized]
		IProxyableChannel _proxy;

		[NonSerialized]
		LogContext _lc;

		[TypeConverter(typeof(AllChannelTypeConverter)),
		Description("The Channel to initialize as proxy channel")]
		public string ChannelName
		{
			get { return _channelName; }
			set { _channelName = value; }
		}

		public ProxyEventTreatment EventTreatment
		{
			get { return _eventTreatment; }
			set { _eventTreatment = value; }
		}

		[Browsable(false)]
		CoreChannel Channel
		{
			get
			{
				// With no name configured the property yields null, and Run then throws "Missing
				// entry for channel".
				if (_channelName == null)
					return null;
				// Only a found channel is cached; a failed lookup leaves the field null and is
				// repeated on every access.
				if (_channel == null)
				{
					_channel = this.App.Node.FindChannel(_channelName);
				}
				return _channel;
			}
		}

		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null)
				{
					_lc = this.Job.Environment.CreateLogContext("RequestProxy", "");
				}
				return _lc;
			}
		}

		public ChannelRequestProxy() : base()
		{
		}

		public override ActionState Run()
		{
			ActionState ret = ActionState.Ok;
			IChannelProxyEvent proxyEvent;

			if (Channel == null)
			{
				throw new Exception("Missing entry for channel");
			}

			// Receive channels get a receiver and every other direction gets a sender. Either one
			// must implement IProxyableChannel, or the as-cast yields null and the check below
			// throws.
			if (Channel.ChannelDirection == ChannelDirection.Receive)
			{
				this._proxy =	Channels.Utils.CreateChannelReceiver(Channel, Job.Environment.JobSpec.Event) as
					IProxyableChannel;
			}
			else
			{
				this._proxy = Channels.Utils.CreateChannelSender(Channel, Job.Environment.JobSpec.Event) as
					IProxyableChannel;
			}

			if (_proxy == null)
			{
				throw new Exception("Unable to establish proxy channel for " + Channel.Name);
			}

			// The two exceptions thrown above escape Run directly; only failures from here on
			// become a ChannelErrorOccured task and an ExitJob result.
			try
			{
				lc.Info("Initialising ChannelProxy");

				// Initialization receives the inner Channel of the CoreChannel, not the
				// CoreChannel itself.
				_proxy.Initialize(this.Channel.Channel);

				proxyEvent = _proxy.GetProxyEvent();
				if (proxyEvent != null)
				{
					switch (EventTreatment)
					{
						case ProxyEventTreatment.RouteAsEvent:

							lc.Info("Got event type {0} for Node {1}. Throwing Event ...", proxyEvent.GetType().Name, proxyEvent.RouteToNodeOid);

							Job.Environment.ThrowEvent(proxyEvent);

							lc.Trace("Setting JobSpec.Event to null: It's encapsulated by ChannelProxyEvent and may not get Disposed");
							Job.Environment.JobSpec.Event = null;
							break;

						case ProxyEventTreatment.ChangeProcessingNodeInPlace:
							// If the node cannot be changed, an error is logged, the proxy is
							// disposed and the job ends; the job event is left as it was.
							if (!Job.Environment.ChangeExecutionNode(proxyEvent.RouteToNodeOid))
							{
								lc.Error("Unable to route event to Node Oid {0}", proxyEvent.RouteToNodeOid);
								if (_proxy is IDisposable)
								{
									(_proxy as IDisposable).Dispose();
								}
								ret = ActionState.ExitJob;
								break;
							}
							lc.Info("Execution Node has been changed to {0}", App.Node.Name);
							// On success the proxy event replaces the job event, so steps that
							// read JobSpec.Event afterwards, such as channel creation in
							// ChannelSender, work with the proxy event.
							Job.Environment.JobSpec.Event = proxyEvent;
							break;
					}
				}
				else
				{
					lc.Error("Proxy returned no event");
					// The proxy is disposed only when no event came back, the node change failed
					// or an exception occurred; on the success paths it stays open.
					if (_proxy is IDisposable)
					{
						(_proxy as IDisposable).Dispose();
					}

					ret = ActionState.ExitJob;
				}
			}
			catch (Exception ex)
			{
				lc.Exception(ex);
				Job.Environment.AddTask(TaskMessage.ChannelErrorOccured, ex.Message);
				ret = ActionState.ExitJob;
				if (_proxy is IDisposable)
				{
					(_proxy as IDisposable).Dispose();
				}
			}
			return ret;
		}
	}


	#region TypeList ChannelProxyTypeList

	/// <summary>
	/// Hands the types that PluginManager finds for the interface name "IChannelProxy" to
	/// TypeListConverter as its list.
	/// </summary>
	public class ChannelProxyTypeList : TypeListConverter
	{
		public ChannelProxyTypeList()
			: base(PluginManager.GetTypesByInterface("IChannelProxy"))
		{

		}
	}

	#endregion TypeList ChannelProxyTypeList

	#region TypeList AllChannelTypeConverter

	public class AllChannelTypeConverter : System.ComponentModel.StringConverter
	{
		public AllChannelTypeConverter()
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// The values are offered but not exclusive, so a channel name that is not in the list can
		/// still be typed in.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// A list is built only when the edited instance is a WorkflowBox; for anything else no
			// values are offered.
			WorkflowBox wb = context.Instance as WorkflowBox;
			if (wb == null)
				return null;

			using (wb.Job.LocalApp.ReadTransaction())
			{
				StringCollection col = new StringCollection();
				// Names come from the job definition's node, read inside a read transaction.
				foreach (CoreChannel cc in wb.Job.JobDef.Node.Channels)
				{
					col.Add(cc.Name);
				}
				return new TypeConverter.StandardValuesCollection(col);
			}
		}
	}

	#endregion TypeList AllChannelTypeConverter
}
