// Stand-in for RoundStyle of the CCWin skin library (not served anywhere): which corners of a
// skinned form are rounded. Form1 uses only All.
namespace CCWin.SkinClass
{
    public enum RoundStyle
    {
        All
    }
}
