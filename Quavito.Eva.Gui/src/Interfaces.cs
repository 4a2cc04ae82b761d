using System;
using System.Windows.Forms;
using Quavito.Collections;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui
{
	/// <summary>An adapter that can be activated and stores settings.</summary>
	public interface IAdapter
	{
		bool IsActivated { get; }
		void Activate();
		void Deactivate();
		void ReadSettings();
		void WriteSettings();
	}

	/// <summary>An adapter bound to a component and a <see cref="View"/>.</summary>
	public interface IBindingAdapter : IAdapter, IApplicationBoundObject
	{
		View View { get; }
		bool IsAggregatingAdapter { get; }
	}

	/// <summary>A binding adapter showing data of the view's instance.</summary>
	public interface IDataAdapter : IBindingAdapter
	{
		object DataInstance { get; }
		bool IsAssigned { get; }
		IMetaField MetaField { get; }
	}

	/// <summary>A data adapter bound to one field of the view's class.</summary>
	public interface IFieldAdapter : IDataAdapter
	{
		string Field { get; }
	}

	/// <summary>An adapter offering a selection of values.</summary>
	public interface ISelectionAdapter
	{
	}

	/// <summary>A container holding binding adapters.</summary>
	public interface IBindingAdapterContainer
	{
		BindingAdapterCollection Adapters { get; }
	}

	/// <summary>An adapter whose refreshes follow the visibility of a host control.</summary>
	public interface IVisibilityHostee
	{
		Control VisibilityHost { get; set; }
	}

	/// <summary>An adapter configured with a visibility context.</summary>
	public interface IVisibilityConfiguration
	{
		string Visibility { get; }
	}

	/// <summary>The context a value set popup works in.</summary>
	public interface IValueSetContext : IApplicationBoundObject
	{
		bool AllowCreate { get; }
		bool AllowDelete { get; }
		bool AllowEdit { get; }
		object CurrentSelection { get; }
		object DataInstance { get; }
		IMetaField MetaField { get; }
		IReadSet ValueSet { get; }
		View View { get; }
		string Visibility { get; }
		void Close();
	}

	/// <summary>A control that lets the user pick a value of a value set.</summary>
	public interface IValueSetControl : IDisposable
	{
		Control Control { get; }
		object Selection { get; }
		bool IsValid { get; }
		void Initialize(IValueSetContext context);
		void Cleanup();
	}

	/// <summary>Creates the instances of a <see cref="View"/>.</summary>
	public interface ICreateStrategy
	{
		bool SystemDefined { get; }
		bool CanCreate(View view);
		object Create(View view);
	}

	/// <summary>A message an adapter shows.</summary>
	public interface IMessage
	{
		MessageType MessageType { get; }
		string Text { get; }
	}
}
