/*
 * Holds three public integer count fields with no logic; each starts at zero.
 */
namespace DraroRo
{
    public class TongHangCondition
    {
        public int lmcount;
        public int dzcount;

        public int productcount;
    }
}
