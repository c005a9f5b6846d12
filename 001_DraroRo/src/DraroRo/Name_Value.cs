/*
 * Pairs two strings, t1 and t2, with brequired and a bQuit flag. brequired is a string, not a
 * bool, so any text can be stored there.
 */
namespace DraroRo
{
    public class Name_Value
    {
        public string t1
        {
            get;
            set;
        }

        public string t2
        {
            get;
            set;
        }

        public string brequired
        {
            get;
            set;
        }

        /// <summary>
        /// 是否放弃
        /// Whether to give up
        /// </summary>
        public bool bQuit
        {
            get;
            set;
        }
    }
}
