namespace Quavito.Eva.Gui.DragDrop
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using Quavito.Collections;
	using Quavito.Reflection;
	using Quavito.Eva.Core;

	/// <summary>
	/// A help class that manages drag and drop related overhead for UI components.
	/// Instantiate for each UI componenet that needs drag and drop transactions.
	/// </summary>
	public class DragDropHelper
	{
		#region Events
		/// <summary>
		/// Delegate to handle the canAdd method.
		/// </summary>
		public delegate bool CanMethod(object instance, IMetaRelationship relation, IDragDropData values);
		/// <summary>
		/// Delegate to handle the DoAdd, DoCreate and DoMove methods
		/// </summary>
		public delegate void ActionMethod(object instance, IMetaRelationship relation, IDragDropData values);
		#endregion

		#region Variables
		// Mask for the keypress;
		protected const int FlagLeftMouse = 0x0001;
		/// <summary>
		/// The flags mirror the key state bits of DragEventArgs.KeyState, so they must keep these
		/// values: left button 1, right button 2, Shift 4, Ctrl 8, middle button 16, Alt 32.
		/// </summary>
		protected const int FlagRightMouse = 0x0002;
		protected const int FlagShift = 0x0004;
		protected const int FlagCtrl = 0x0008;
		protected const int FlagMiddleMouse = 0x0010;
		protected const int FlagAlt = 0x0020;
		/// <summary>
		/// Image list used internally to display the dragged objects.
		/// </summary>
		private ImageList _imageListDrag = new ImageList();
		/// <summary>
		/// Table of canMethod objects for each relationship
		/// </summary>
		private CanMethods _canAddMethods = new CanMethods();
		private CanMethods _canCreateMethods = new CanMethods();
		private CanMethods _canRemoveMethods = new CanMethods();
		/// <summary>
		/// Table of ActionMethod objects for each relationship
		/// </summary>
		private ActionMethods _doAddMethods = new ActionMethods();
		private ActionMethods _doCreateMethods = new ActionMethods();
		private ActionMethods _doRemoveMethods = new ActionMethods();
		/// <summary>
		/// Implment IDragDrop inside the class that needs it to provide concrete values for the fields below.
		/// </summary>
		private IDragDropAdapter _adapter = null;
		/// <summary>
		/// Data in process for menu handling
		/// </summary>
		private DragDropHelperData _menuData = null;
		#endregion

		#region Construction and initialization
		/// <summary>
		/// Standard Constructor.
		/// Create and bind a DragDropHelper to the implementing UI.
		/// </summary>
		public DragDropHelper(IDragDropAdapter adapter)
		{
			// The adapter is used without a null check in most handlers, so it is expected to be
			// set for the lifetime of this helper.
			_adapter = adapter;
			// Set the default canMethods DragDropHandler for Can*
			CanAddMethod.Default = new CanMethod(this.CanAdd);
			CanRemoveMethod.Default = new CanMethod(this.CanRemove);
			CanCreateMethod.Default = new CanMethod(this.CanCreate);
			// Set the default ActionMethods DragDropHandler for Do*
			DoAddMethod.Default = new ActionMethod(this.DoAdd);
			DoRemoveMethod.Default = new ActionMethod(this.DoRemove);
			DoCreateMethod.Default = new ActionMethod(this.DoCreate);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Method to register the needed event handlers.
		/// </summary>
		public void RegisterEvents()
		{
			// Handlers are attached through reflection by event name, so a control that lacks one
			// of these events simply does not get that handler.
			if (_adapter.Control != null)
			{
				ClassReflector ctrlType = new ClassReflector((_adapter.Control).GetType());

				IDragDropBitmap ddb = _adapter as IDragDropBitmap;
				if (ddb != null)
				{
					EventReflector eventRef = ctrlType.GetEvent("DragLeave");
					if (eventRef != null)
						eventRef.Event.AddEventHandler(_adapter.Control, new EventHandler(DragLeaveHandler));
				}

				if (_adapter.AllowDrag)
				{
					EventReflector eventRef = ctrlType.GetEvent("MouseMove");
					if (eventRef != null)
						eventRef.Event.AddEventHandler(_adapter.Control, new MouseEventHandler(MouseMoveHandler));
				}
				if (_adapter.AllowDrop)
				{
					EventReflector eventRef = ctrlType.GetEvent("DragEnter");
					if (eventRef != null)
						eventRef.Event.AddEventHandler(_adapter.Control, new DragEventHandler(DragEnterHandler));
					eventRef = ctrlType.GetEvent("DragDrop");
					if (eventRef != null)
						eventRef.Event.AddEventHandler(_adapter.Control, new DragEventHandler(DragDropHandler));
					eventRef = ctrlType.GetEvent("DragOver");
					if (eventRef != null)
						eventRef.Event.AddEventHandler(_adapter.Control, new DragEventHandler(DragOverHandler));
				}
				// The control's AllowDrop follows the adapter, so dropping is switched off when
				// the adapter does not allow it.
				_adapter.Control.AllowDrop = _adapter.AllowDrop;
			}

		}

		/// <summary>
		/// Method to unregister the event handlers.
		/// </summary>
		public void UnregisterEvents()
		{
			if (_adapter.Control != null)
			{
				// Removal must mirror the AllowDrag and AllowDrop branches of RegisterEvents; if
				// those flags changed in between, handlers attached earlier stay attached.
				ClassReflector ctrlType = new ClassReflector(_adapter.Control.GetType());

				IDragDropBitmap ddb = _adapter as IDragDropBitmap;
				if (ddb != null)
				{
					EventReflector eventRef = ctrlType.GetEvent("DragLeave");
					if (eventRef != null)
						eventRef.Event.RemoveEventHandler(_adapter.Control, new EventHandler(DragLeaveHandler));
				}

				if (_adapter.AllowDrag)
				{
					EventReflector eventRef = ctrlType.GetEvent("MouseMove");
					if (eventRef != null)
						eventRef.Event.RemoveEventHandler(_adapter.Control, new MouseEventHandler(MouseMoveHandler));
				}

				if (_adapter.AllowDrop)
				{
					EventReflector eventRef = ctrlType.GetEvent("DragEnter");
					if (eventRef != null)
						eventRef.Event.RemoveEventHandler(_adapter.Control, new DragEventHandler(DragEnterHandler));
					eventRef = ctrlType.GetEvent("DragDrop");
					if (eventRef != null)
						eventRef.Event.RemoveEventHandler(_adapter.Control, new DragEventHandler(DragDropHandler));
					eventRef = ctrlType.GetEvent("DragOver");
					if (eventRef != null)
						eventRef.Event.RemoveEventHandler(_adapter.Control, new DragEventHandler(DragOverHandler));
				}
			}
		}

		/// <summary>
		/// Event handler for drag and drop action.
		/// </summary>
		public void DragDropHandler(object sender, DragEventArgs e)
		{
			DoDrop(new DragDropHelperData(this, e));
		}

		/// <summary>
		/// Event handler for startting drag and drop action.
		/// </summary>
		public void MouseMoveHandler(object sender, MouseEventArgs e)
		{
			// Both buttons start a drag so that a right-button drag can end in the effect menu.
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				if (_adapter.Control != null)
				{
					IReadSet selected = _adapter.DragDropValues;
					DragDropHelperData data = new DragDropHelperData(this, e);
					IDragDropData values = new DragDropData(this, data.SourceInstance, data.SourceMetaField, selected);

					IDragDropBitmap ddb = _adapter as IDragDropBitmap;
					bool created = false;
					// The drag image list is cleared on every drag, so it never holds more than
					// the current bitmap.
					_imageListDrag.Images.Clear();
					if (ddb != null)
					{
						Bitmap b = ddb.CreateDragBitmap();
						if (b != null)
						{
							// The drag image is capped at 256 pixels on each side; for example a
							// 400 by 120 bitmap gives a 256 by 120 image size.
							int lx = (b.Width > 256) ? 256 : b.Width;
							int ly = (b.Height > 256) ? 256 : b.Height;

							_imageListDrag.ImageSize = new Size(lx, ly);
							_imageListDrag.Images.Add(b);
							Point offset = ddb.GetDragBitmapMouseOffset();
							if (DragServices.ImageList_BeginDrag(_imageListDrag.Handle, 0, offset.X, offset.Y))
								created = true;
						}

					}
					// An empty or null selection still starts a drag, but with no allowed effect,
					// so no drop can follow.
					if (selected != null && selected.Count > 0)
						_adapter.Control.DoDragDrop(values, (DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll));
					else
						_adapter.Control.DoDragDrop(values, DragDropEffects.None);

					// EndDrag runs only when BeginDrag succeeded, keeping the begin and end calls
					// paired.
					if (created)
						DragServices.ImageList_EndDrag();
				}
			}
		}

		/// <summary>
		/// Drag enter handler.
		/// </summary>
		public void DragEnterHandler(object sender, DragEventArgs e)
		{
			IDragDropBitmap ddb = _adapter as IDragDropBitmap;
			if (ddb != null)
			{
				// Convert drag point to client coordinates.
				Point pt = (_adapter.Control).PointToClient(new Point(e.X, e.Y));
				// The drag image position is the client point offset by the control's Left and
				// Top.
				DragServices.ImageList_DragEnter(_adapter.Control.Handle, pt.X - _adapter.Control.Left, pt.Y - _adapter.Control.Top);
			}

			try
			{
				CanDrop(new DragDropHelperData(this, e));
			}
			catch (Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// Drag leave handler.
		/// </summary>
		public void DragLeaveHandler(object sender, EventArgs e)
		{
			DragServices.ImageList_DragLeave(_adapter.Control.Handle);
			_adapter.Control.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Drag move handler.
		/// </summary>
		public void DragOverHandler(object sender, DragEventArgs e)
		{
			IDragDropBitmap ddb = _adapter as IDragDropBitmap;
			if (ddb != null)
			{
				// Convert drag point to client coordinates.
				Point pt = (_adapter.Control).PointToClient(new Point(e.X, e.Y));
				DragServices.ImageList_DragMove(pt.X, pt.Y);
			}
			try
			{
				CanDrop(new DragDropHelperData(this, e));
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Delegate method for the Move context menu.
		/// </summary>
		public void OnMove(object sender, EventArgs e)
		{
			DoDropInternal(_menuData, DragDropEffects.Move);
		}

		/// <summary>
		/// Delegate method for the Copy context menu.
		/// </summary>
		public void OnCopy(object sender, EventArgs e)
		{
			DoDropInternal(_menuData, DragDropEffects.Copy);
		}

		/// <summary>
		/// Delegate method for the Link context menu.
		/// </summary>
		public void OnLink(object sender, EventArgs e)
		{
			DoDropInternal(_menuData, DragDropEffects.Link);
		}

		/// <summary>
		/// Method that is called when a drag&drop occurred.
		/// </summary>
		internal void DoDrop(DragDropHelperData data)
		{

			// For a right-button drop the effect is chosen from a menu; the data is kept in
			// _menuData so that the menu handlers can finish the drop after this method returns.
			if (data.ShowMenu)
			{
				ContextMenu menu = GetContextMenu(data);
				_menuData = data;
				// GetContextMenu returns null when the matrix offers no effect.
				if (menu != null)
					menu.Show(_adapter.Control, data.ClickPosition);
				return;
			}
			// Otherwise the effect already set by CanDrop during DragOver decides the action.
			DoDropInternal(data, data.DragEventArgs.Effect);
		}

		/// <summary>
		/// Builds a context menu based upon the supported effects.
		/// </summary>		
		private ContextMenu GetContextMenu(DragDropHelperData data)
		{
			ContextMenu menu = null;
			// Effects other than Copy, Link and Move leave their menu slot null.
			DragDropEffects[] possibleEffects = DragDropMatrix.GetPossibleDragDropEffects(data.SourceRelationship, data.TargetRelationship, data.Data.Values.Count);
			MenuItem[] items = new MenuItem[possibleEffects.Length];
			for (int i = 0; i < possibleEffects.Length; i++)
			{
				switch (possibleEffects[i])
				{
					case DragDropEffects.Copy:
						items[i] = new MenuItem(ResolveSystemString("@Copy"), new EventHandler(OnCopy));
						break;
					case DragDropEffects.Link:
						items[i] = new MenuItem(ResolveSystemString("@Link"), new EventHandler(OnLink));
						break;
					case DragDropEffects.Move:
						items[i] = new MenuItem(ResolveSystemString("@Move"), new EventHandler(OnMove));
						break;
				}
			}
			if (items.Length > 0)
			{
				menu = new ContextMenu(items);
			}
			return menu;
		}

		private void DoDropInternal(DragDropHelperData data, DragDropEffects effect)
		{
			// Without a target relationship the drop does nothing and raises no change events.
			if (data.TargetRelationship != null)
			{
				Adapter.RaiseDataChanging();
				switch (effect)
				{
					case DragDropEffects.Move:
						// A move within the same instance and relationship skips the remove, so
						// the values are only added again; otherwise the source helper removes
						// them first, inside its own change notification.
						if ((data.SourceInstance != data.TargetInstance) || (data.SourceRelationship != data.TargetRelationship))
						{
							data.SourceDragDropHelper.Adapter.RaiseDataChanging();
							data.SourceDragDropHelper.DoRemoveMethod[data.SourceRelationship](data.SourceInstance, data.SourceRelationship, data.Data);
							data.SourceDragDropHelper.Adapter.RaiseDataChanged();
						}
						this.DoAddMethod[data.TargetRelationship](data.TargetInstance, data.TargetRelationship, data.Data);
						break;
					case DragDropEffects.Copy:
						this.DoCreateMethod[data.TargetRelationship](data.TargetInstance, data.TargetRelationship, data.Data);
						break;
					case DragDropEffects.Link:
						this.DoAddMethod[data.TargetRelationship](data.TargetInstance, data.TargetRelationship, data.Data);
						break;
				}
				Adapter.RaiseDataChanged();
			}
		}


		/// <summary>
		/// Method to check if method is allowed.
		/// </summary>
		internal void CanDrop(DragDropHelperData data)
		{
			// Find out if the effect can be copy, move or link via matrix.
			DragDropEffects possibleEffect = DragDropEffects.None;

			// Find out if effect is determined by key pressed.
			DragDropEffects keyEffect = GetEffectsByKeyState(data.DragEventArgs.KeyState);

			// If no menu, use matrix.
			if (!MenuRequest(data.DragEventArgs.KeyState))
			{

				possibleEffect = GetEffectsByFields(data, keyEffect);
			}
			else
			{
				possibleEffect = keyEffect;
			}

			data.DragEventArgs.Effect = possibleEffect;
		}

		/// <summary>
		/// The adapter.
		/// </summary>
		public IDragDropAdapter Adapter
		{
			get { return _adapter; }
		}

		/// <summary>
		/// Given a DragDropEffects predominated by a logic xor relationship the OLE effects
		/// are computed.
		/// </summary>
		/// <param name="keystate"></param>
		/// <returns></returns>
		private DragDropEffects GetEffectsByKeyState(int keystate)
		{
			// Neither button down gives None, so no drop is allowed.
			DragDropEffects possibleEffect = DragDropEffects.None;
			if ((keystate & FlagLeftMouse) > 0)
			{
				// The left button without modifiers allows the combination Scroll, Move and Copy,
				// which later code reads as "no preference" and resolves from the matrix.
				possibleEffect = DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy;
				if ((keystate & FlagAlt) > 0)
				{
					// Alt together with Shift or Ctrl leaves the combination unchanged.
					if ((keystate & (FlagShift | FlagCtrl)) == 0)
						possibleEffect = DragDropEffects.Link;
				}
				else
				{
					if ((keystate & FlagCtrl) > 0)
					{
						if ((keystate & FlagShift) > 0)
						{
							possibleEffect = DragDropEffects.Link;
						}
						else
						{
							possibleEffect = DragDropEffects.Copy;
						}
					}
					else
					{
						if ((keystate & FlagShift) > 0)
						{
							possibleEffect = DragDropEffects.Move;
						}

					}
				}
			}
			else
			{
				if ((keystate & FlagRightMouse) > 0)
				{
					possibleEffect = DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy;
				}

			}
			return possibleEffect;
		}

		/// <summary>
		/// Checks different aspects of the possible effects with the presence of IMetaRelationShips.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="wantedEffect"></param>
		/// <returns></returns>
		private DragDropEffects GetEffectsByFields(DragDropHelperData data, DragDropEffects wantedEffect)
		{
			DragDropEffects possibleEffect = wantedEffect;
			// we should have a target and source relationship if not no
			// drag&drop desired.
			if ((data.SourceMetaField == null) ||
				(data.TargetMetaField == null) ||
				(!data.SourceMetaField.IsRelationship) ||
				(!data.TargetMetaField.IsRelationship))
			{
				possibleEffect = DragDropEffects.None;
			}
			else
			{
				Quavito.Eva.Core.Application app = data.SourceMetaField.Application;
				// All checks run inside a read transaction on the source field's application.
				using (app.ReadTransaction())
				{


					// A drop onto the same instance and relationship is handled as a self
					// reference and bypasses the matrix.
					if (IsSameRelationship(data))
					{
						possibleEffect = GetEffectsForSelfReference(data, wantedEffect);
						possibleEffect = GetEffectsByCanMethods(data, possibleEffect);
					}
					else
					{
						possibleEffect = GetEffectsByMatrix(data, wantedEffect);
					}
				}
			}
			return possibleEffect;
		}

		/// <summary>
		/// Are the source and target relationships identical and therefore self references.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private bool IsSameRelationship(DragDropHelperData data)
		{
			return ((data.SourceRelationship == data.TargetRelationship) &&
					(data.TargetInstance == data.SourceInstance));
		}
		private DragDropEffects GetEffectsForSelfReference(DragDropHelperData data, DragDropEffects wantedEffect)
		{
			DragDropEffects possibleEffect = DragDropEffects.None;
			// only allow remove same relationships in the same view (DragDropHelper)
			if (this.Adapter == data.SourceDragDropHelper.Adapter)
			{
				if ((wantedEffect == DragDropEffects.Move) || (wantedEffect == (DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy)))
					possibleEffect = DragDropEffects.Move;
			}

			return possibleEffect;
		}

		// Method restricts the wanted effect by the Can methods of the source and target relationship
		private DragDropEffects GetEffectsByCanMethods(DragDropHelperData data, DragDropEffects wantedEffect)
		{
			DragDropEffects possibleEffect = wantedEffect;
			switch (wantedEffect)
			{
				// A move asks the source helper whether it may remove and this helper whether it
				// may add; both must agree.
				case DragDropEffects.Move:
					// for each source and target ask once.
					if (!data.SourceDragDropHelper.CanRemoveMethod[data.SourceRelationship](data.SourceInstance, data.SourceRelationship, data.Data) ||
						!this.CanAddMethod[data.TargetRelationship](data.TargetInstance, data.TargetRelationship, data.Data))
						possibleEffect = DragDropEffects.None;
					break;
				case DragDropEffects.Copy:
					if (!this.CanCreateMethod[data.TargetRelationship](data.TargetInstance, data.TargetRelationship, data.Data))
						possibleEffect = DragDropEffects.None;
					break;
				case DragDropEffects.Link:
					if (!this.CanAddMethod[data.TargetRelationship](data.TargetInstance, data.TargetRelationship, data.Data))
						possibleEffect = DragDropEffects.None;
					break;
			}
			return possibleEffect;
		}

		/// <summary>
		/// Method returns the matching DragDropEffects of the source and target relationship
		/// </summary>
		/// <param name="data"></param>
		/// <param name="wantedEffect"></param>
		/// <returns></returns>
		private DragDropEffects GetEffectsByMatrix(DragDropHelperData data, DragDropEffects wantedEffect)
		{
			DragDropEffects possibleEffect = wantedEffect;
			switch (wantedEffect)
			{
				// The "no preference" combination first takes the matrix default; if the Can
				// methods refuse it, Move, Copy and Link are tried in that order and the first one
				// allowed wins.
				case (DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy):
					possibleEffect = DragDropMatrix.GetDefaultDragDropEffects(data.SourceRelationship, data.TargetRelationship, data.Data.Values.Count);
					if (possibleEffect != DragDropEffects.None)
					{
						possibleEffect = GetEffectsByCanMethods(data, possibleEffect);
						if (possibleEffect == DragDropEffects.None)
						{
							DragDropEffects[] possibleEffects = new DragDropEffects[3];
							possibleEffects[0] = DragDropEffects.Move;
							possibleEffects[1] = DragDropEffects.Copy;
							possibleEffects[2] = DragDropEffects.Link;
							// try other effects one last time
							foreach (DragDropEffects effect in possibleEffects)
							{
								// Each fallback effect goes through the default branch below, so
								// the recursion ends after one level.
								possibleEffect = GetEffectsByMatrix(data, effect);
								if (possibleEffect != DragDropEffects.None)
								{
									// do the can'tie
									possibleEffect = GetEffectsByCanMethods(data, possibleEffect);

								}
								// retuned a valid effect. We're done with this loop.
								if (possibleEffect != DragDropEffects.None)
									break;
							}
						}

					}
					break;
				default:
					// the matrix does not allow  this effect (source and target cannot understand)
					if (!DragDropMatrix.DragDropEffectAllowed(data.SourceRelationship, data.TargetRelationship, data.Data.Values.Count, possibleEffect))
					{
						possibleEffect = DragDropEffects.None;
					}
					else
						possibleEffect = GetEffectsByCanMethods(data, possibleEffect);
					break;
			}
			return possibleEffect;
		}

		/// <summary>
		/// Determines if the key state autmatically presents the effect selection menu.
		/// </summary>
		/// <returns></returns>
		private bool MenuRequest(int keystate)
		{
			bool menuNeeded = false;

			// Only a right-button drag with the left button up asks for the menu.
			if (((keystate & FlagLeftMouse) == 0) && ((keystate & FlagRightMouse) > 0))
			{
				// Right mouse down menu always set possible effect
				menuNeeded = true;
			}
			return menuNeeded;
		}

		/// <summary>
		/// Convenience Method that resolves system strings.
		/// </summary>
		/// <param name="sysString"></param>
		/// <returns></returns>
		private string ResolveSystemString(string sysString)
		{
			string resolvedSysString = sysString;
			// Without an application the key itself, for example "@Copy", is used as the menu
			// text.
			if (_adapter != null && _adapter.Application != null)
			{
				resolvedSysString = _adapter.Application.ResolveSystemResourceString(sysString, new string[0]);
			}
			return resolvedSysString;
		}

		/// <summary>
		/// The CanAdd methods collection.
		/// </summary>
		public CanMethods CanAddMethod
		{
			get { return _canAddMethods; }
		}

		/// <summary>
		/// The CanCreate methods collection.
		/// </summary>
		public CanMethods CanCreateMethod
		{
			get { return _canCreateMethods; }
		}

		/// <summary>
		/// The CanRemove methods collection.
		/// </summary>
		public CanMethods CanRemoveMethod
		{
			get { return _canRemoveMethods; }
		}

		/// <summary>
		/// The DoAdd methods collection.
		/// </summary>
		public ActionMethods DoAddMethod
		{
			get { return _doAddMethods; }
		}

		/// <summary>
		/// The DoCreate methods collection.
		/// </summary>
		public ActionMethods DoCreateMethod
		{
			get { return _doCreateMethods; }
		}

		/// <summary>
		/// The DoRemove methods collection.
		/// </summary>
		public ActionMethods DoRemoveMethod
		{
			get { return _doRemoveMethods; }
		}

		/// <summary>
		/// Method to check if a add is allowed into the view of this DragDropHelper.
		/// </summary>
		public bool CanAdd(object instance, IMetaRelationship relationship, IDragDropData data)
		{
			// Each check is false for a null relationship and true for an empty selection only
			// when a value was checked; with no values a relation stays false.
			bool yes = false;
			if (relationship != null)
			{
				if (relationship.IsRelation)
				{
					IMetaRelation relation = relationship as IMetaRelation;
					foreach (object o in data.Values)
					{
						// Every dragged value must be accepted; the first refusal stops the loop.
						yes = relation.CanAdd(instance, o);
						if (!yes)
							break;
					}
				}
				else
				{
					// A relationship that is not a relation is treated as a single field and only
					// asks whether the field may change.
					yes = relationship.MetaField.CanChange(instance);
				}
			}
			return yes;
		}

		/// <summary>
		/// Method to check if a create is allowed into the view of this DragDropHelper.
		/// </summary>
		public bool CanCreate(object instance, IMetaRelationship relation, IDragDropData data)
		{
			bool yes = false;
			if (relation != null)
			{
				// With no values the result stays false.
				foreach (object o in data.Values)
				{
					yes = relation.CanCreate(instance, o);
					if (!yes)
						break;
				}
			}
			return yes;
		}

		/// <summary>
		/// Method to check if a remove is allowed into the view of this DragDropHelper.
		/// </summary>
		public bool CanRemove(object instance, IMetaRelationship relationship, IDragDropData data)
		{
			bool yes = false;
			if (relationship != null)
			{
				if (relationship.IsRelation)
				{
					IMetaRelation relation = relationship as IMetaRelation;
					foreach (object o in data.Values)
					{
						yes = relation.CanRemove(instance, o);
						if (!yes)
							break;
					}
				}
				else
				{
					yes = relationship.MetaField.CanChange(instance);
				}
			}
			return yes;
		}

		/// <summary>
		/// Method to do the add into the view of this DragDropHelper.
		/// </summary>
		public void DoAdd(object instance, IMetaRelationship relationship, IDragDropData data)
		{
			Adapter.RaiseDataChanging();
			Quavito.Eva.Core.Application app = relationship.Application;
			// All values are added in one write transaction, so they are committed together.
			using (ITransaction transaction = app.WriteTransaction())
			{
				if (relationship.IsRelation)
				{
					IMetaRelation relation = relationship as IMetaRelation;
					foreach (object o in data.Values)
						relation.AddValue(instance, o);

				}
				else
				{
					IMetaReference reference = relationship as IMetaReference;
					if (reference != null)
						foreach (object o in data.Values)
							reference.SetValue(instance, o);
				}
				transaction.Commit();
			}				
			Adapter.RaiseDataChanged();
		}

		/// <summary>
		/// Method to do the create from the view of this DragDropHelper.
		/// </summary>
		public void DoCreate(object instance, IMetaRelationship relationship, IDragDropData data)
		{
			Adapter.RaiseDataChanging();
			Quavito.Eva.Core.Application app = relationship.Application;
			using (ITransaction transaction = app.WriteTransaction())
			{
				if (relationship.IsRelation)
				{
					IMetaRelation relation = relationship as IMetaRelation;
					foreach (object o in data.Values)
					{
						// Each copy is a new instance created under the target; the relationship's
						// own field is passed to CopyInstance with false.
						object n = relation.Create(instance);
						relation.Application.CopyInstance(o, n, false, new IMetaField[] { relation.MetaField });
					}
				}
				else
				{
					IMetaReference reference = relationship as IMetaReference;
					foreach (object o in data.Values)
					{
						object n = reference.Create(instance);
						reference.Application.CopyInstance(o, n, false, new IMetaField[] { reference.MetaField });
					}
				}
				transaction.Commit();
			}
			Adapter.RaiseDataChanged();
		}

		/// <summary>
		/// Method to do the remove from the view of this DragDropHelper.
		/// </summary>
		public void DoRemove(object instance, IMetaRelationship relationship, IDragDropData data)
		{
			Adapter.RaiseDataChanging();
			Quavito.Eva.Core.Application app = relationship.Application;
			using (ITransaction transaction = app.WriteTransaction())
			{
				if (relationship.IsRelation)
				{
					IMetaRelation relation = relationship as IMetaRelation;
					foreach (object o in data.Values)
						relation.RemoveValue(instance, o);
				}
				else
				{
					IMetaReference reference = relationship as IMetaReference;
					// A reference is cleared to null regardless of which values were dragged.
					if (reference != null)
						reference.SetValue(instance, null);
				}
				transaction.Commit();
			}
			Adapter.RaiseDataChanged();
		}
		#endregion
	}
}
