/*
 * Stand-in for the screen-capture tool of the outside library CSharpWin_JD. 001_DraroRo only
 * creates one (a field of ImageProcessing3_combi) and never uses it, so it has only a constructor
 * and does nothing.
 */
namespace CSharpWin_JD.CaptureImage
{
    public class CaptureImageTool
    {
        public CaptureImageTool()
        {
        }
    }
}
