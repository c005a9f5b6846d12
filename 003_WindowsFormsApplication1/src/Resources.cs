// The program's resources as Form1 reads them: the interface text file of each language and the
// two drop-zone pictures, from the manifest built out of Resources.resx. The product's own language
// files and pictures are not in the sources: every language gets the one shipped text file,
// lang.txt (line N becomes Labels[N]), and both pictures are the same blank placeholder.
using System.Drawing;
using System.Resources;

namespace VideoCombiner.Properties
{
    internal static class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("VideoCombiner.Properties.Resources", typeof(Resources).Assembly);

        private static byte[] LanguageText
        {
            get { return (byte[])resourceMan.GetObject("LanguageText"); }
        }

        internal static byte[] ByteResource1 { get { return LanguageText; } }
        internal static byte[] ByteResource2 { get { return LanguageText; } }
        internal static byte[] ByteResource3 { get { return LanguageText; } }
        internal static byte[] ByteResource4 { get { return LanguageText; } }
        internal static byte[] ByteResource5 { get { return LanguageText; } }
        internal static byte[] ByteResource6 { get { return LanguageText; } }
        internal static byte[] ByteResource7 { get { return LanguageText; } }
        internal static byte[] ByteResource9 { get { return LanguageText; } }
        internal static byte[] ByteResource10 { get { return LanguageText; } }
        internal static byte[] ByteResource11 { get { return LanguageText; } }
        internal static byte[] ByteResource12 { get { return LanguageText; } }
        internal static byte[] ByteResource13 { get { return LanguageText; } }
        internal static byte[] ByteResource14 { get { return LanguageText; } }
        internal static byte[] ByteResource15 { get { return LanguageText; } }
        internal static byte[] ByteResource16 { get { return LanguageText; } }
        internal static byte[] ByteResource17 { get { return LanguageText; } }
        internal static byte[] ByteResource19 { get { return LanguageText; } }

        internal static byte[] GetByteResource8()
        {
            return LanguageText;
        }

        internal static byte[] GetByteResource18()
        {
            return LanguageText;
        }

        internal static Image BitmapResource1()
        {
            return (Image)resourceMan.GetObject("DropZone");
        }

        internal static Image BitmapResource2()
        {
            return (Image)resourceMan.GetObject("DropZone");
        }
    }
}
