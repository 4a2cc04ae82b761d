/*
 * Models a box on a job's workflow panel, holding its position, name, description, parent Job and
 * the list of outgoing pointers to other boxes. Docking points are found by reflection and cached:
 * methods carrying WorkflowMethodAttribute become in-docks, and events carrying
 * WorkflowEventAttribute become out-docks. Boxes are connected through AddOutPointer, which stores
 * the pointer and subscribes the destination delegate to this box's event, so raising the event
 * runs the destination. RemoveOutPointer undoes both.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;

using ixneVio.BaseLib;
using ixneVio.Data;

namespace ixneVio.ClassLib
{
	[Serializable]
	[LazySerialize]
	public class WorkflowBox
	{
		/// <summary>
		/// Holds Pointers to destination Boxes.
		/// </summary>
		private WorkflowPointerList _OutPointers;

		/// <summary>
		/// Cached Docking Info
		/// </summary>
		[NonSerialized]
		private WorkflowDockingDescriptor[] _InDockingDefs;
		/// <summary>
		/// Both docking caches are left out of serialization and are rebuilt on first access
		/// afterwards.
		/// </summary>
		[NonSerialized]
		private WorkflowDockingDescriptor[] _OutDockingDefs;

		/// <summary>
		/// Area Representing this Box on the Panel
		/// </summary>
		private RectangleF _BoundingRect;

		/// <summary>
		/// Parent
		/// </summary>
		private Job _Job;

		/// <summary>
		/// Get Outpointers. Should be hidden in Designer, as the list has to be manipulated
		/// with AddOutPointer and Remove OutPointer
		/// </summary>
		[ListAddMethod("AddOutPointer")]
		[Browsable(false)]
		virtual public WorkflowPointerList OutPointers
		{
			get { return _OutPointers; }
		}

		private string _Name = string.Empty;
		private string _Description = string.Empty;

		/// <summary>
		/// OutPointers is never null after construction, and Name defaults to the runtime type
		/// name.
		/// </summary>
		public WorkflowBox()
		{
			_OutPointers = new WorkflowPointerList();
			_Name = GetType().Name;
		}


		/// <summary>
		/// BoundingRect of the Box on the Job Panel
		/// </summary>
		[UnSaved]
		[Browsable(false)]
		public RectangleF BoundingRect
		{
			get { return _BoundingRect; }
			set { _BoundingRect = value; }
		}

		[Browsable(false)]
		public float RectX
		{
			get { return BoundingRect.X; }
			// BoundingRect returns a copy of the struct, so each Rect setter rebuilds the whole
			// rectangle from the other three current values.
			set { RecalcBoundingRect(value, RectY, RectHeight, RectWidth); }
		}

		[Browsable(false)]
		public float RectY
		{
			get { return BoundingRect.Y; }
			set { RecalcBoundingRect(RectX, value, RectHeight, RectWidth); }
		}

		[Browsable(false)]
		public float RectHeight
		{
			get { return BoundingRect.Height; }
			set { RecalcBoundingRect(RectX, RectY, value, RectWidth); }
		}

		[Browsable(false)]
		public float RectWidth
		{
			get { return BoundingRect.Width; }
			set { RecalcBoundingRect(RectX, RectY, RectHeight, value); }
		}


		/// <summary>
		/// Recalcs the BoundingRect 
		/// </summary>
		private void RecalcBoundingRect(float x, float y, float height, float width)
		{
			// The parameters take height before width, while RectangleF takes width first; e.g.
			// RectWidth = 50 on (10, 20, w30, h40) calls RecalcBoundingRect(10, 20, 40, 50) and
			// yields (10, 20, w50, h40).
			this.BoundingRect = new RectangleF(x, y, width, height);
		}

		[Browsable(false)]
		public Job Job
		{
			get { return _Job; }
			set { _Job = value; }
		}


		/// <summary>
		/// Convenience Method
		/// </summary>
        [Browsable(false)]
        [UnSaved]
		public Application App
		{
			get 
			{ 
				// Needs Job and its Environment to be set; otherwise the read throws
				// NullReferenceException.
				return Job.Environment.App;
			}
		}


		#region BuildIn Properties
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}
		#endregion


		/// <summary>
		/// Text that gets displayed inside the box
		/// </summary>
		[Browsable(false)]
		virtual public string DisplayText
		{
			get { return Name + "\n" + Description; }
		}


		virtual public object FindEntryPoint(WorkflowBox fromBox, WorkflowPointer p)
		{
			// Base boxes expose no entry point; derived boxes may override this.
			return null;
		}


		[UnSaved]
		[Browsable(false)]
		public WorkflowDockingDescriptor[] InDockingDefs
		{
			get 
			{
				if (_InDockingDefs == null)
				{
					_InDockingDefs = GetDefaultInDockingDefs(this, true);
				}
				return _InDockingDefs;
			}
		}

		[UnSaved]
		[Browsable(false)]
		public WorkflowDockingDescriptor[] OutDockingDefs
		{
			get
			{
				if (_OutDockingDefs == null)
				{
					_OutDockingDefs = GetDefaultOutDockingDefs(this, true);
				}
				return _OutDockingDefs;
			}
		}

		public WorkflowDockingDescriptor FindInDescriptor(Type delegateType)
		{
			// Returns the first descriptor whose delegate type matches exactly, or null when none
			// does.
			foreach (WorkflowDockingDescriptor dd in InDockingDefs)
			{
				if (dd.DelegateType == delegateType)
				{
					return dd;
				}
			}
			return null;
		}

		public WorkflowDockingDescriptor FindOutDescriptor(Type delegateType)
		{
			foreach (WorkflowDockingDescriptor dd in OutDockingDefs)
			{
				if (dd.DelegateType == delegateType)
				{
					return dd;
				}
			}
			return null;
		}

		#region DynamicDockingDefs
		virtual public bool AddOutPointer(WorkflowPointer p)
		{
			_OutPointers.Add(p);
			// The destination delegate is attached to this box's event through reflection, so the
			// pointer must already carry SourceEventInfo and DestinationDelegate.
			p.SourceEventInfo.AddEventHandler(this, p.DestinationDelegate);
			return true;
		}

		virtual public bool RemoveOutPointer(WorkflowPointer p)
		{
			_OutPointers.Remove(p);
			// Detaching has an effect only if an equal delegate is currently attached to the
			// event.
			p.SourceEventInfo.RemoveEventHandler(this, p.DestinationDelegate);
			return true;
		}

		#endregion


		/// <summary>
		/// Takes all Events and builds a WorkflowDockingDescriptor for each.
		/// </summary>
		public static WorkflowDockingDescriptor[] GetDefaultOutDockingDefs(WorkflowBox wfb, bool inherited)
		{
			Type t = wfb.GetType();
			ArrayList dd = new ArrayList();

			BindingFlags reflectOn = BindingFlags.Public | BindingFlags.NonPublic |
				BindingFlags.Instance;

			if (!inherited)
			{
				reflectOn |= BindingFlags.DeclaredOnly;
			}

			// With inherited false, DeclaredOnly limits the result to this type's own events; in
			// either case reflection does not return private events of base classes.
			EventInfo[] eventInfos = t.GetEvents(reflectOn);

			foreach (EventInfo ei in eventInfos)
			{
				object[] attributes = ei.GetCustomAttributes(typeof(WorkflowEventAttribute), true);

				if (attributes != null && attributes.Length > 0)
				{
					// Only the first attribute counts, and events marked WorkflowDockingDef.None
					// get no descriptor; the descriptor is named after the event and takes its
					// handler type.
					WorkflowEventAttribute wfAttr = attributes[0] as WorkflowEventAttribute;
					if (wfAttr.DockingDef != WorkflowDockingDef.None)
					{
						// Event found with Attribute
						WorkflowDockingDescriptor defaultDockingDef = new WorkflowDockingDescriptor(
							wfb, ei.Name, ei.EventHandlerType);

						defaultDockingDef.DockingDef = wfAttr.DockingDef;
						defaultDockingDef.EntryPoint = ei;

						dd.Add(defaultDockingDef);
					}
				}
			}

			return (WorkflowDockingDescriptor[])dd.ToArray(typeof(WorkflowDockingDescriptor));
		}

		/// <summary>
		/// Takes all Methods with a WorkflowMethodAttribute and builds a WorkflowDockingDescriptor for each.
		/// </summary>
		public static WorkflowDockingDescriptor[] GetDefaultInDockingDefs(WorkflowBox wfb, bool inherited)
		{
			Type t = wfb.GetType();
			ArrayList dd = new ArrayList();

			BindingFlags reflectOn = BindingFlags.Public | BindingFlags.NonPublic |
				BindingFlags.Instance;

			if (!inherited)
			{
				reflectOn |= BindingFlags.DeclaredOnly;
			}

			MethodInfo[] methodInfos = t.GetMethods(reflectOn);

			foreach (MethodInfo mi in methodInfos)
			{
				object[] attributes = mi.GetCustomAttributes(typeof(WorkflowMethodAttribute), true);

				if (attributes != null && attributes.Length > 0)
				{
					// Every attribute with a delegate type gives its own descriptor, always with
					// Multiple docking; for example, JobStep.Run, marked with RunHandler, yields
					// one in-dock named Run for RunHandler.
					foreach (WorkflowMethodAttribute attr in attributes)
					{
						if (attr.DelegateType != null)
						{
							// Method found with Attribute
							WorkflowDockingDescriptor defaultDockingDef = new WorkflowDockingDescriptor(
								wfb, mi.Name, attr.DelegateType);

							defaultDockingDef.DockingDef = WorkflowDockingDef.Multiple;
							defaultDockingDef.EntryPoint = mi;

							dd.Add(defaultDockingDef);
						}
					}
				}
			}

			return (WorkflowDockingDescriptor[])dd.ToArray(typeof(WorkflowDockingDescriptor));
		}
	}
}
