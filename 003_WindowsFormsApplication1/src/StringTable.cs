// Stand-in for the program's hidden string table (StringTable.Strings). Its texts are not in the
// sources and none is decoded here: each call returns a neutral token built from the number, so
// control names stay unique and no comparison with a real name, code or path matches by accident.
namespace StringTable
{
    internal static class Strings
    {
        internal static string Get(int id)
        {
            return "#" + id;
        }

        internal static string LoPYl0RoTG(int id)
        {
            return "#" + id;
        }
    }
}
