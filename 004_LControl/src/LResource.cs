using System.Drawing;
using System.Resources;

namespace LControl
{
	/// <summary>
	/// The file, folder, disk and computer images of the views, read from LControl.LResource.resources
	/// (LResource.resx, built by resgen, see LControl.csproj).
	/// </summary>
	internal class LResource
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("LControl.LResource", typeof(LResource).Assembly);
				}
				return resourceMan;
			}
		}

		internal static Bitmap file16 { get { return (Bitmap)ResourceManager.GetObject("file16"); } }
		internal static Bitmap folder16 { get { return (Bitmap)ResourceManager.GetObject("folder16"); } }
		internal static Bitmap disk16 { get { return (Bitmap)ResourceManager.GetObject("disk16"); } }
		internal static Bitmap computer16 { get { return (Bitmap)ResourceManager.GetObject("computer16"); } }
		internal static Bitmap file32 { get { return (Bitmap)ResourceManager.GetObject("file32"); } }
		internal static Bitmap folder32 { get { return (Bitmap)ResourceManager.GetObject("folder32"); } }
		internal static Bitmap disk32 { get { return (Bitmap)ResourceManager.GetObject("disk32"); } }
		internal static Bitmap file48 { get { return (Bitmap)ResourceManager.GetObject("file48"); } }
		internal static Bitmap folder48 { get { return (Bitmap)ResourceManager.GetObject("folder48"); } }
		internal static Bitmap disk48 { get { return (Bitmap)ResourceManager.GetObject("disk48"); } }
	}
}
