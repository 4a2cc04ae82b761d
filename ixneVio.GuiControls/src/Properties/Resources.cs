/*
 * Gives typed access to the images and the one string of the assembly's Resources resource set.
 * Each property looks up its own name through one shared ResourceManager.
 */
namespace ixneVio.GuiControls.Properties
{
	using System.Drawing;
	using System.Resources;

	/// <summary>
	/// The strongly typed resources of ixneVio.GuiControls (Resources.resx).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				// Created on first use and then kept; the base name must match the embedded
				// resource's full name, or the lookups fail.
				if (resourceMan == null)
					resourceMan = new ResourceManager("ixneVio.GuiControls.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static Bitmap bookmark
		{
			// GetObject returns null for an unknown name, and the cast then yields null instead of
			// throwing.
			get { return (Bitmap)ResourceManager.GetObject("bookmark"); }
		}

		internal static Bitmap disk_blue
		{
			get { return (Bitmap)ResourceManager.GetObject("disk_blue"); }
		}

		internal static Bitmap find
		{
			get { return (Bitmap)ResourceManager.GetObject("find"); }
		}

		internal static Bitmap folder_document
		{
			get { return (Bitmap)ResourceManager.GetObject("folder_document"); }
		}

		internal static string GLNExists
		{
			get { return ResourceManager.GetString("GLNExists"); }
		}
	}
}
