/*
 * Holds three independent on/off flags and one string setting; nothing here checks s3 or ties it
 * to b3.
 */
namespace DraroRo
{
    public class brand
    {
        /// <summary>
        /// http
        /// </summary>
        public bool b1 { get; set; }
        /// <summary>
        /// checkbox
        /// </summary>
        public bool b2 { get; set; }
        /// <summary>
        /// 正则
        /// </summary>
        public bool b3 { get; set; }
        /// <summary>
        /// 正则的规则
        /// </summary>
        public string s3 { get; set; }
    }
}
