namespace ixneVio.GuiApi
{
	using System;
	using System.Runtime.Remoting;

	/// <summary>
	/// Lets a remote event source call back into this client: the source is given ForwardTarget,
	/// a delegate of the wrapped delegate's type bound to this MarshalByRefObject, which passes
	/// each call on to the wrapped delegate.
	/// </summary>
	public class RemoteEventBase : MarshalByRefObject, IDisposable
	{
		private Delegate _target;
		private Delegate _forwardTarget;

		protected RemoteEventBase(Delegate target)
		{
			_target = target;
			_forwardTarget = Delegate.CreateDelegate(target.GetType(), this, typeof(RemoteEventBase).GetMethod("Forward"));
		}

		public static RemoteEventBase Create(Delegate target)
		{
			return new RemoteEventBase(target);
		}

		public Delegate ForwardTarget
		{
			get { return _forwardTarget; }
		}

		public void Forward(object sender, EventArgs e)
		{
			Delegate target = _target;
			if (target != null)
				target.DynamicInvoke(sender, e);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void Dispose()
		{
			_target = null;
			RemotingServices.Disconnect(this);
		}
	}
}
