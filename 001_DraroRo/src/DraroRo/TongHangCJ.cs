/*
 * Carries one public string list, listXY, which stays null until assigned.
 */
using System.Collections.Generic;

namespace DraroRo
{
    public class TongHangCJ
    {
        /// <summary>
        /// 数据集合
        /// </summary>
        public List<string> listXY;
    }
}
