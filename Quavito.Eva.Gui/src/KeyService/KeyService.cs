using System;
using System.Collections;
using System.Windows.Forms;

namespace Quavito.Eva.Gui.KeyService
{
	/// <summary>A listener of a <see cref="KeyService"/>.</summary>
	public interface IKeyListener
	{
	}

	/// <summary>A listener of key presses; returns true when it handled the key.</summary>
	public interface IKeyDownListener : IKeyListener
	{
		bool ProcessKeyDown(IntPtr handle, Keys code);
	}

	/// <summary>Moves the focus by keys for one control.</summary>
	public interface IKeyNavigationStrategy
	{
		Control Control { get; }
		void Attach(KeyService keyService);
		void Detach(KeyService keyService);
		void Focus();
	}

	/// <summary>Passes the keys pressed in controls to the listeners attached to them.</summary>
	public class KeyService
	{
		private readonly Hashtable _listeners = new Hashtable();

		public void AttachListener(IKeyListener listener, Control control)
		{
			ArrayList listeners = (ArrayList)_listeners[control];
			if (listeners == null)
			{
				listeners = new ArrayList();
				_listeners[control] = listeners;
				control.KeyDown += new KeyEventHandler(OnKeyDown);
			}
			if (!listeners.Contains(listener))
			{
				listeners.Add(listener);
			}
		}

		public void DetachListener(IKeyListener listener, Control control)
		{
			ArrayList listeners = (ArrayList)_listeners[control];
			if (listeners != null)
			{
				listeners.Remove(listener);
				if (listeners.Count == 0)
				{
					_listeners.Remove(control);
					control.KeyDown -= new KeyEventHandler(OnKeyDown);
				}
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			Control control = (Control)sender;
			foreach (IKeyListener listener in (ArrayList)((ArrayList)_listeners[control]).Clone())
			{
				IKeyDownListener keyDown = listener as IKeyDownListener;
				if (keyDown != null && keyDown.ProcessKeyDown(control.Handle, e.KeyCode))
				{
					e.Handled = true;
					break;
				}
			}
		}
	}

	/// <summary>Moves the focus to the next or previous control of a container in tab order.</summary>
	public class KeyNavigationAdapter
	{
		private readonly ContainerControl _container;

		public KeyNavigationAdapter(ContainerControl container)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			_container = container;
		}

		public bool FocusSuccessor()
		{
			return _container.SelectNextControl(_container.ActiveControl, true, true, true, true);
		}

		public bool FocusPredecessor()
		{
			return _container.SelectNextControl(_container.ActiveControl, false, true, true, true);
		}
	}
}
