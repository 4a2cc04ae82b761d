using System;
using System.Windows.Forms;

namespace Quavito.Eva.Gui.Settings
{
	/// <summary>Keeps the settings of a control, named by the control, in its repository.</summary>
	public class ControlAdapter : BaseAdapter
	{
		private readonly Control _control;

		public ControlAdapter(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			_control = control;
			Identity = control.Name;
		}

		public Control Control
		{
			get { return _control; }
		}
	}

	/// <summary>Keeps the bounds and window state of a form.</summary>
	public class FormAdapter : ControlAdapter
	{
		public FormAdapter(Control control) : base(control)
		{
		}

		protected override void OnReadSettings()
		{
			Form form = (Form)Control;
			form.StartPosition = FormStartPosition.Manual;
			form.SetBounds(Repository.GetInt("Left", form.Left), Repository.GetInt("Top", form.Top), Repository.GetInt("Width", form.Width), Repository.GetInt("Height", form.Height));
			form.WindowState = Repository.GetString("WindowState", "") == FormWindowState.Maximized.ToString() ? FormWindowState.Maximized : FormWindowState.Normal;
		}

		protected override void OnWriteSettings()
		{
			Form form = (Form)Control;
			// The normal bounds are kept, so a maximized form opens at its former size when restored.
			System.Drawing.Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			Repository.Settings["Left"] = bounds.Left.ToString();
			Repository.Settings["Top"] = bounds.Top.ToString();
			Repository.Settings["Width"] = bounds.Width.ToString();
			Repository.Settings["Height"] = bounds.Height.ToString();
			Repository.Settings["WindowState"] = form.WindowState.ToString();
		}
	}

	/// <summary>Keeps the position of a splitter.</summary>
	public class SplitterAdapter : ControlAdapter
	{
		public SplitterAdapter(Control control) : base(control)
		{
		}

		protected override void OnReadSettings()
		{
			Splitter splitter = (Splitter)Control;
			splitter.SplitPosition = Repository.GetInt("SplitPosition", splitter.SplitPosition);
		}

		protected override void OnWriteSettings()
		{
			Repository.Settings["SplitPosition"] = ((Splitter)Control).SplitPosition.ToString();
		}
	}

	/// <summary>Keeps the selected page of a tab control.</summary>
	public class TabControlAdapter : ControlAdapter
	{
		public TabControlAdapter(Control control) : base(control)
		{
		}

		protected override void OnReadSettings()
		{
			TabControl tabControl = (TabControl)Control;
			int index = Repository.GetInt("SelectedIndex", tabControl.SelectedIndex);
			if (index >= 0 && index < tabControl.TabCount)
			{
				tabControl.SelectedIndex = index;
			}
		}

		protected override void OnWriteSettings()
		{
			Repository.Settings["SelectedIndex"] = ((TabControl)Control).SelectedIndex.ToString();
		}
	}

	/// <summary>Provides the repository added to or removed from a collection.</summary>
	public class RepositoryCollectionEventArgs : EventArgs
	{
		private readonly IRepository _repository;

		public RepositoryCollectionEventArgs(IRepository repository)
		{
			_repository = repository;
		}

		public IRepository Repository
		{
			get { return _repository; }
		}
	}
}

namespace Quavito.Eva.Gui.Utilities
{
	/// <summary>Provides the application a <see cref="Reconnector"/> event is about.</summary>
	public class ReconnectorEventArgs : EventArgs
	{
		private readonly Quavito.Eva.Core.Application _application;

		public ReconnectorEventArgs(Quavito.Eva.Core.Application application)
		{
			_application = application;
		}

		public Quavito.Eva.Core.Application Application
		{
			get { return _application; }
		}
	}
}
