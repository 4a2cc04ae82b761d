using System;
using System.Collections;
using System.Windows.Forms;

using Quavito.Eva.Core;
using System.Drawing;

using System.Drawing.Design;

namespace Quavito.Eva.Gui.Adapters {
	/// <summary>
	/// Provides simple caching strategy for additional icons.
	/// </summary>
	public abstract class IImageManager : IDisposable {
		/// <summary>
		/// Index of standard image.
		/// </summary>
		public const int DefaultImage		= 0;
		/// <summary>
		/// Index of reference image.
		/// </summary>
		public const int ReferenceImage		= 0;
		/// <summary>
		/// Index of relation image.
		/// </summary>
		public const int RelationImage		= 1;
		/// <summary>
		/// Index of reference link image.
		/// </summary>
		public const int ReferenceLinkImage	= 2;
		/// <summary>
		/// Index of relation link image.
		/// </summary>
		public const int RelationLinkImage	= 3;

		/// <summary>
		/// <see cref="ImageList"/> with additional icons.
		/// </summary>
		public abstract ImageList ImageList { get; }

		/// <summary>
		/// Updates the images of the specified <see cref="TreeNode"/>
		/// </summary>
		/// <param name="node">node to update.</param>
		public abstract void UpdateImage(TreeNode node);

		/// <summary>
		/// Returns the index of the icon image for the <see cref="Resources"/> of the specified <see cref="IMetaField"/>.
		/// </summary>
		/// <param name="metaField">field of which the icon should be returned.</param>
		/// <returns>specified icon image.</returns>
		public abstract int GetImageId(IMetaField metaField);

		/// <summary>
		/// Required public method of <see cref="IDisposable"/>.
		/// </summary>
		public abstract void Dispose();
	}

	/// <summary>
	/// The standard implementation of <see cref="IImageManager"/>.
	/// </summary>
	public class ImageManager : IImageManager {
		/// <summary>
		/// Rebuilt on each handle recreation and used as the base for relation overlays.
		/// </summary>
		Icon	_folderIcon	= null;

		/// <summary>
		/// Caches map fields or classes to image list indices so each icon is added only once.
		/// </summary>
		Hashtable metaFieldIds_			= new Hashtable();
		Hashtable metaClassSingleIds_	= new Hashtable();
		Hashtable metaClassMultiIds_	= new Hashtable();
		ImageList imageList_			= null;

		/// <summary>
		/// Creates a new instance of a <see cref="ImageManager"/>.
		/// </summary>
		public ImageManager() {
			imageList_ = new ImageList();

			LoadStandardIcons();

			imageList_.RecreateHandle	+= new EventHandler(OnRecreateHandle);
			imageList_.ColorDepth		= ColorDepth.Depth16Bit;
			imageList_.ImageSize		= new Size(16, 16);
		}

		/// <summary>
		/// <see cref="ImageList"/> with additional icons.
		/// </summary>
		public override ImageList ImageList {
			get { return imageList_; }
		}

		/// <summary>
		/// Cleans up resources that was requested from the system.
		/// </summary>
		public override void Dispose() {
			imageList_.Dispose();
			if (_folderIcon != null)
				_folderIcon.Dispose();

			metaClassSingleIds_.Clear();
			metaClassMultiIds_.Clear();
			metaFieldIds_.Clear();
		}

		/// <summary>
		/// Updates the images of the specified <see cref="TreeNode"/>
		/// </summary>
		/// <param name="node">node to update.</param>
		public override void UpdateImage(TreeNode node) {
			if (node == null) throw new ArgumentNullException("node");

			// A tag that is not INodeData makes the next access throw.
			int imageId = DefaultImage;

			INodeData nodeData = node.Tag as INodeData;

			if (nodeData.NodeType == NodeType.InstanceNode) {
				imageId = GetImageId(nodeData.InstanceClass, true);
				if (imageId == IImageManager.DefaultImage) imageId = IImageManager.DefaultImage;
			}
			// A structure node without a plural class icon falls back to its parent field's icon.
			if (nodeData.NodeType == NodeType.StructureNode) {
				imageId = GetImageId(nodeData.InstanceClass, false);
				if (imageId == IImageManager.DefaultImage)
					imageId = GetImageId(nodeData.ParentField);
			}
 				
			node.SelectedImageIndex	= imageId;
			node.ImageIndex = imageId;
		}

		/// <summary>
		/// The returned index is an ImageList position; icons are scaled to the list size before
		/// being added, so 16 by 16 by default.
		/// </summary>
		public override int GetImageId(IMetaField metaField) {
			int imageId = DefaultImage;
			if (metaField != null) {
				if (metaFieldIds_.ContainsKey(metaField)) 
					imageId = (int)metaFieldIds_[metaField];
				else { // add new image...
					Icon icon = metaField.Resources.FieldIcon;
					Image image;
					if (icon != null) {
						icon = new System.Drawing.Icon(icon, imageList_.ImageSize.Width, imageList_.ImageSize.Height);

						image = icon.ToBitmap();
						if (image != null) {
						    imageId = imageList_.Images.Count;
							imageList_.Images.Add(image);

							metaFieldIds_[metaField] = imageId;
						}
					} else if (metaField.IsReference) {
						imageId = GetImageId(metaField.Reference.TargetClass, true);
					} else if (metaField.IsRelation) { // create overlayed icon for relation...
						// Without a plural icon all relations share the relation image, unless a
						// single icon exists to overlay on the folder at 75 percent, 12 by 12 for
						// 16 pixels.
						if (metaField.Relation.TargetClass.Resources.PluralIcon == null) { // Additional all classes get the same image for relations
							imageId = RelationImage;

							// Try to overlay the plural class with its single class image
							if (metaField.Relation.TargetClass.Resources.SingleIcon != null) {
								Icon singleIcon = new Icon(metaField.Relation.TargetClass.Resources.SingleIcon, (int)(imageList_.ImageSize.Width * 0.75), (int)(imageList_.ImageSize.Height * 0.75));
								Icon overlayIcon = CreateOverlayIcon(_folderIcon, singleIcon);
								Image overlayImage = overlayIcon.ToBitmap();;

								if (overlayImage != null) {
									imageId = imageList_.Images.Count;
									imageList_.Images.Add(overlayImage);
								}
							}
						}
						else
							imageId = GetImageId(metaField.Relation.TargetClass, false);

						metaFieldIds_[metaField] = imageId;
					}
				} // end if (metaFieldIds_.ContainsKey(metaField))
			} // end if (metaField != null)

			return imageId;
		}

		/// <summary>
		/// Class icons are added unscaled; the single and plural caches are kept apart because one
		/// class has two icons.
		/// </summary>
		protected virtual int GetImageId(IMetaClass metaClass, bool single) {
			int imageId = DefaultImage;
			if (metaClass != null) {
				if (single && metaClassSingleIds_.ContainsKey(metaClass)) 
					imageId = (int)metaClassSingleIds_[metaClass];
				else if (!single && metaClassMultiIds_.ContainsKey(metaClass)) 
					imageId = (int)metaClassMultiIds_[metaClass];
				else { // add new image...
					Icon icon = single ? metaClass.Resources.SingleIcon : metaClass.Resources.PluralIcon;
					if (icon != null) {
						Image image = icon.ToBitmap();
						if (image != null) {
							imageId = imageList_.Images.Count;
							imageList_.Images.Add(image);

							if (single)
								metaClassSingleIds_[metaClass] = imageId;
							else
								metaClassMultiIds_[metaClass] = imageId;
						}
					}
				} // end if (single && metaClassSingleIds_.ContainsKey(metaClass))
			} // end if (metaClass != null)

			return imageId;
		}

		/// <summary>
		/// Handles recreation of <see cref="ImageList"/> for icon images.<br/>
		/// </summary>
		void OnRecreateHandle(object sender, EventArgs e) {
			LoadStandardIcons();
		}

		/// <summary>
		/// Add order fixes the constants: 0 reference, 1 folder, 2 reference link, 3 relation link.
		/// </summary>
		protected void LoadStandardIcons() {
			Icon icon_link		= new Icon(GetType(), "icon_link.ico");
			_folderIcon			= new Icon(new Icon(GetType(), "icon_folder.ico"), imageList_.ImageSize.Width, imageList_.ImageSize.Height);

			Icon icon_reference		= new Icon(new Icon(GetType(), "icon_component.ico"), imageList_.ImageSize.Width, imageList_.ImageSize.Height);
			Icon icon_referencelink	= CreateOverlayIcon(icon_reference, icon_link);
			Icon icon_relation		= CreateOverlayIcon(_folderIcon, icon_link);

			imageList_.Images.Add(icon_reference);
			imageList_.Images.Add(_folderIcon);
			imageList_.Images.Add(icon_referencelink);
			imageList_.Images.Add(icon_relation);
		}

		public static Icon CreateOverlayIcon(Icon baseIcon, Icon overIcon) {
			Bitmap baseBmp = baseIcon.ToBitmap();
			Bitmap overBmp = overIcon.ToBitmap();
			
			return Icon.FromHandle(CreateOverlayBitmap(baseBmp, overBmp).GetHicon());
		}

		public static Bitmap CreateOverlayBitmap(Bitmap baseBmp, Bitmap overBmp) {
			return CreateOverlayBitmap(baseBmp, overBmp, 16);
		}

		/// <summary>
		/// The base bitmap is copied so the caller's bitmap is never drawn on.
		/// </summary>
		public static Bitmap CreateOverlayBitmap(Bitmap baseBmp, Bitmap overBmp, int size) {
			baseBmp = new Bitmap(baseBmp);

			using (Graphics overlay = Graphics.FromImage(baseBmp)) {
				overBmp.MakeTransparent();

				// For size 16 the overlay sits at offset 6 with extent 10, covering the lower
				// right corner.
				int offset = (int)(size * 0.375);
				int extent = (int)(size * 0.625);

				Rectangle rect = new Rectangle(offset, offset, extent, extent);

				overlay.DrawImage(overBmp, rect, 0, 0, size, size, GraphicsUnit.Pixel);
			}

			return baseBmp;
		}
	}
}
