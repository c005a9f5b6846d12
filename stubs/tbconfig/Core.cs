/*
 * Stand-in for tbconfig.bll.Core, an outside library that is not here and that holds strings the
 * project keeps out of its own files: the page patterns of Helper2.getObj/getItemObj (cp, cp1,
 * cp2) and the folder names of ImageProcessing3_combi (etp123). It decodes nothing and holds none
 * of them: each method returns a neutral token made of its name and argument ("Core.cp1",
 * "Core.etp123_3"), so the pattern readers find nothing on a page and the folder names are these
 * tokens.
 */
namespace tbconfig.bll
{
    public static class Core
    {
        public static string cp()
        {
            return "Core.cp";
        }

        public static string cp1()
        {
            return "Core.cp1";
        }

        public static string cp2()
        {
            return "Core.cp2";
        }

        public static string etp123(string s)
        {
            return "Core.etp123_" + s;
        }
    }
}
