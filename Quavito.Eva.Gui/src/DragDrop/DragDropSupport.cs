/*
 * Supports drag and drop between adapters by relationship. When a drag starts, a DragDropData
 * carries the source helper, instance, field and dragged values as the drag's data object. On drag
 * over or drop, DragDropHelperData reads it back from the DragEventArgs and asks the target
 * adapter for the instance and field under the client point, passing the runtime types of the
 * dragged values. DragDropMatrix derives the allowed and default effects from the source and
 * target relationships and the number of values. CanMethods and ActionMethods map relationships to
 * delegates with a fallback, and DragServices calls the comctl32 drag-image functions only on
 * Win32NT.
 */
namespace Quavito.Eva.Gui.DragDrop
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Quavito.Collections;
	using Quavito.Eva.Core;
	using Application = Quavito.Eva.Core.Application;

	/// <summary>An adapter whose control takes part in relationship-aware drag and drop.</summary>
	public interface IDragDropAdapter
	{
		Control Control { get; }
		Application Application { get; }
		bool AllowDrag { get; }
		bool AllowDrop { get; }
		IReadSet DragDropValues { get; }
		IMetaField GetMetaField(int posX, int posY, bool asTarget, Type[] sourceTypes);
		object GetDataInstance(int posX, int posY, bool asTarget);
		void RaiseDataChanging();
		void RaiseDataChanged();
	}

	/// <summary>The values being dragged.</summary>
	public interface IDragDropData
	{
		IReadSet Values { get; }
	}

	/// <summary>An adapter that draws the image shown while dragging.</summary>
	public interface IDragDropBitmap
	{
		Bitmap CreateDragBitmap();
		Point GetDragBitmapMouseOffset();
	}

	/// <summary>The dragged values and where they come from; the data object of a drag.</summary>
	public class DragDropData : IDragDropData
	{
		private readonly DragDropHelper _helper;
		private readonly object _sourceInstance;
		private readonly IMetaField _sourceField;
		private readonly IReadSet _values;

		public DragDropData(DragDropHelper helper, object sourceInstance, IMetaField sourceField, IReadSet values)
		{
			_helper = helper;
			_sourceInstance = sourceInstance;
			_sourceField = sourceField;
			// A null set becomes an empty Set, so Values is never null and a count of zero is
			// possible.
			_values = values == null ? new Set() : values;
		}

		public DragDropHelper Helper
		{
			get { return _helper; }
		}

		public object SourceInstance
		{
			get { return _sourceInstance; }
		}

		public IMetaField SourceMetaField
		{
			get { return _sourceField; }
		}

		public IReadSet Values
		{
			get { return _values; }
		}
	}

	/// <summary>One drag or drop event seen by a <see cref="DragDropHelper"/>: source and target instance and field.</summary>
	public class DragDropHelperData
	{
		private readonly DragEventArgs _dragEventArgs;
		private readonly DragDropHelper _sourceHelper;
		private readonly DragDropData _data;
		private readonly object _sourceInstance;
		private readonly IMetaField _sourceField;
		private readonly object _targetInstance;
		private readonly IMetaField _targetField;
		private readonly Point _clickPosition;

		/// <summary>The start of a drag at the mouse position.</summary>
		public DragDropHelperData(DragDropHelper helper, MouseEventArgs e)
		{
			_sourceHelper = helper;
			_clickPosition = new Point(e.X, e.Y);
			// At drag start the adapter is asked as source (asTarget false), with no value types;
			// the target members and the event data stay null.
			_sourceInstance = helper.Adapter.GetDataInstance(e.X, e.Y, false);
			_sourceField = helper.Adapter.GetMetaField(e.X, e.Y, false, Type.EmptyTypes);
		}

		/// <summary>A drag over or a drop on the helper's control.</summary>
		public DragDropHelperData(DragDropHelper helper, DragEventArgs e)
		{
			_dragEventArgs = e;
			// Data that is not a DragDropData gives null, and then only the click position is
			// filled; the source and target members stay null.
			_data = e.Data.GetData(typeof(DragDropData)) as DragDropData;
			// DragEventArgs carries screen coordinates; converting them gives client coordinates,
			// as MouseEventArgs already has at drag start.
			_clickPosition = helper.Adapter.Control.PointToClient(new Point(e.X, e.Y));
			if (_data != null)
			{
				_sourceHelper = _data.Helper;
				_sourceInstance = _data.SourceInstance;
				_sourceField = _data.SourceMetaField;
				// Collects the runtime type of each dragged value, in enumeration order, so the
				// target adapter can pick a field that accepts them.
				ArrayList types = new ArrayList();
				foreach (object value in _data.Values)
				{
					types.Add(value.GetType());
				}
				_targetInstance = helper.Adapter.GetDataInstance(_clickPosition.X, _clickPosition.Y, true);
				_targetField = helper.Adapter.GetMetaField(_clickPosition.X, _clickPosition.Y, true, (Type[])types.ToArray(typeof(Type)));
			}
		}

		public DragEventArgs DragEventArgs
		{
			get { return _dragEventArgs; }
		}

		public IDragDropData Data
		{
			get { return _data; }
		}

		public DragDropHelper SourceDragDropHelper
		{
			get { return _sourceHelper; }
		}

		public object SourceInstance
		{
			get { return _sourceInstance; }
		}

		public IMetaField SourceMetaField
		{
			get { return _sourceField; }
		}

		public IMetaRelationship SourceRelationship
		{
			// Null when there is no source field or the field is not a relationship.
			get { return _sourceField != null && _sourceField.IsRelationship ? _sourceField.Relationship : null; }
		}

		public object TargetInstance
		{
			get { return _targetInstance; }
		}

		public IMetaField TargetMetaField
		{
			get { return _targetField; }
		}

		public IMetaRelationship TargetRelationship
		{
			get { return _targetField != null && _targetField.IsRelationship ? _targetField.Relationship : null; }
		}

		public Point ClickPosition
		{
			get { return _clickPosition; }
		}

		/// <summary>A drop with the right mouse button asks which effect to take.</summary>
		public bool ShowMenu
		{
			// Bit 0x0002 of KeyState is the right mouse button in WinForms.
			get { return _dragEventArgs != null && (_dragEventArgs.KeyState & 0x0002) != 0; }
		}
	}

	/// <summary>
	/// Which effects a drop may have by the kinds of source and target relationship: a part moves
	/// between aggregations, a link is added to an association, a copy creates a new part.
	/// </summary>
	public sealed class DragDropMatrix
	{
		private DragDropMatrix()
		{
		}

		public static bool DragDropEffectAllowed(IMetaRelationship source, IMetaRelationship target, int count, DragDropEffects effect)
		{
			// No target, no values, or a reference target with more than one value allows no
			// effect; for example, three values dropped on a reference are refused.
			if (target == null || count == 0 || (target.IsReference && count != 1))
			{
				return false;
			}
			switch (effect)
			{
				case DragDropEffects.Move:
					// A move needs a source relationship of the same aggregation kind: aggregation
					// to aggregation, or non-aggregation to non-aggregation.
					return source != null && source.IsAggregation == target.IsAggregation;
				case DragDropEffects.Link:
					return target.IsAssociation;
				case DragDropEffects.Copy:
					return target.IsAggregation;
			}
			return false;
		}

		public static DragDropEffects[] GetPossibleDragDropEffects(IMetaRelationship source, IMetaRelationship target, int count)
		{
			ArrayList effects = new ArrayList();
			// This order sets the default, because the first allowed effect wins. An aggregation
			// source and an aggregation target give Move then Copy, so the default is Move. A null
			// source with an aggregation target gives only Copy.
			foreach (DragDropEffects effect in new DragDropEffects[] { DragDropEffects.Move, DragDropEffects.Copy, DragDropEffects.Link })
			{
				if (DragDropEffectAllowed(source, target, count, effect))
				{
					effects.Add(effect);
				}
			}
			return (DragDropEffects[])effects.ToArray(typeof(DragDropEffects));
		}

		public static DragDropEffects GetDefaultDragDropEffects(IMetaRelationship source, IMetaRelationship target, int count)
		{
			DragDropEffects[] effects = GetPossibleDragDropEffects(source, target, count);
			// None when no effect is allowed.
			return effects.Length > 0 ? effects[0] : DragDropEffects.None;
		}
	}

	/// <summary>Can-methods by relationship, with a default for all others.</summary>
	public class CanMethods
	{
		private readonly Hashtable _methods = new Hashtable();
		private DragDropHelper.CanMethod _default;

		public DragDropHelper.CanMethod Default
		{
			get { return _default; }
			set { _default = value; }
		}

		public DragDropHelper.CanMethod this[IMetaRelationship relationship]
		{
			get
			{
				// A null relationship or one without an entry falls back to Default, since the
				// Hashtable returns null for a missing key.
				DragDropHelper.CanMethod method = relationship == null ? null : (DragDropHelper.CanMethod)_methods[relationship];
				return method != null ? method : _default;
			}
			set { _methods[relationship] = value; }
		}
	}

	/// <summary>Action-methods by relationship, with a default for all others.</summary>
	public class ActionMethods
	{
		private readonly Hashtable _methods = new Hashtable();
		private DragDropHelper.ActionMethod _default;

		public DragDropHelper.ActionMethod Default
		{
			get { return _default; }
			set { _default = value; }
		}

		public DragDropHelper.ActionMethod this[IMetaRelationship relationship]
		{
			get
			{
				// Same lookup as CanMethods: a missing or null relationship gives Default.
				DragDropHelper.ActionMethod method = relationship == null ? null : (DragDropHelper.ActionMethod)_methods[relationship];
				return method != null ? method : _default;
			}
			set { _methods[relationship] = value; }
		}
	}

	/// <summary>Drag images of comctl32; where it is missing (Mono) no image is dragged.</summary>
	public sealed class DragServices
	{
		private DragServices()
		{
		}

		private static bool IsWindows
		{
			// Only Win32NT counts as Windows; every other platform value returns false.
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
		}

		[DllImport("comctl32.dll", EntryPoint = "ImageList_BeginDrag")]
		private static extern bool BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot);
		[DllImport("comctl32.dll", EntryPoint = "ImageList_DragEnter")]
		private static extern bool DragEnter(IntPtr hwndLock, int x, int y);
		[DllImport("comctl32.dll", EntryPoint = "ImageList_DragLeave")]
		private static extern bool DragLeave(IntPtr hwndLock);
		[DllImport("comctl32.dll", EntryPoint = "ImageList_DragMove")]
		private static extern bool DragMove(int x, int y);
		[DllImport("comctl32.dll", EntryPoint = "ImageList_EndDrag")]
		private static extern void EndDrag();

		public static bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot)
		{
			// The && operator skips the native call off Windows and returns false there; the same
			// holds for the other wrappers.
			return IsWindows && BeginDrag(himlTrack, iTrack, dxHotspot, dyHotspot);
		}

		public static bool ImageList_DragEnter(IntPtr hwndLock, int x, int y)
		{
			return IsWindows && DragEnter(hwndLock, x, y);
		}

		public static bool ImageList_DragLeave(IntPtr hwndLock)
		{
			return IsWindows && DragLeave(hwndLock);
		}

		public static bool ImageList_DragMove(int x, int y)
		{
			return IsWindows && DragMove(x, y);
		}

		public static void ImageList_EndDrag()
		{
			if (IsWindows)
			{
				// EndDrag returns nothing, so an if guards the call instead.
				EndDrag();
			}
		}
	}
}
