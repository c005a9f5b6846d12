/*
 * Holds five independent string properties, pname, ptext, code, tvalue and tname, with no logic
 * linking them. Keeping related pairs in agreement is left to the code that fills them.
 */
namespace DraroRo
{
    public class code_value
    {
        /// <summary>
        /// 名字
        /// name
        /// </summary>
        public string pname
        {
            get;
            set;
        }

        public string ptext
        {
            get;
            set;
        }

        /// <summary>
        /// 代码
        /// Code
        /// </summary>
        public string code
        {
            get;
            set;
        }

        /// <summary>
        /// 值
        /// value
        /// </summary>
        public string tvalue
        {
            get;
            set;
        }

        /// <summary>
        /// 文本
        /// text
        /// </summary>
        public string tname
        {
            get;
            set;
        }
    }
}
