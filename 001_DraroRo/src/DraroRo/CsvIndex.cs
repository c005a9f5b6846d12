/*
 * Holds spreadsheet column positions together with pricing, start-time and image settings for
 * processing listings. Column fields are plain ints that start at 0, which is also a valid first
 * column, so an unset position can't be told apart from column zero. Price settings are decimals
 * and the time settings are a DateTime and an int; none of them is range-checked here.
 */
using System;
using System.Collections.Generic;

namespace DraroRo {
    public class CsvIndex {
        /// <summary>
        /// Column positions are stored as given, with no bounds check against a row's length, so
        /// any code indexing a row with them has to check the length itself.
        /// </summary>
        public int iTitle { get; set; }
        public int iCatid { get; set; }
        public int icateProps { get; set; }


        public int ipictures { get; set; }
        public int iskuProps { get; set; }
        public int ipropAlias { get; set; }
        public int iNum { get; set; }
        public int iPrice { get; set; }

        public int iOut_id { get; set; }
        public int iDesc { get; set; }
        public int iMdesc { get; set; }


        /// <summary>
        /// Decimals keep exact fractional money values; nothing here relates ipriceCS and ipriceJS
        /// to each other.
        /// </summary>
        public decimal ipriceCS { get; set; }
        public decimal ipriceJS { get; set; }

        //与Config匹配的最小值
        public decimal ipriceCS_Min { get; set; }
        /// <summary>
        /// Nothing here checks that either minimum is at most its counterpart above.
        /// </summary>
        public decimal ipriceJS_Min { get; set; }


        /// <summary>
        /// ListTitles and ListProductSingleKey start null and are never created by this class.
        /// </summary>
        public List<string> ListTitles { get; set; }
        public string textHH { get; set; }

        /// <summary>
        /// 获得Input的Values列所在的标识
        /// </summary>
        public int iInputValues { get; set; }

        /// <summary>
        /// 获得Input的IDs列所在的标识
        /// </summary>
        public int iInputIDs { get; set; }

        /// <summary>
        /// 省
        /// </summary>
        public int iLocalState { get; set; }
        /// <summary>
        /// 城市
        /// </summary>
        public int iLocalCity { get; set; }


        /// <summary>
        /// ProductKey
        /// </summary>
        public List<string> ListProductSingleKey { get; set; }

        /// <summary>
        /// 开始时间形式
        /// </summary>
        public string strStartType { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime strStartTime { get; set; }
        /// <summary>
        /// 时间间隔
        /// </summary>
        public int strTimeSpan { get; set; }

        #region 增加处理 
        /// <summary>
        /// 链接的处理
        /// </summary>
        public bool bLink { get; set; }
        /// <summary>
        /// 主图强制替换
        /// </summary>
        public bool bImg_settbi { get; set; }
        /// <summary>
        /// 主图强制替换 ---上下切 
        /// </summary>
        public decimal delImg_settbi { get; set; }
        /// <summary>
        /// 详情图强制替换
        /// </summary>
        public bool bImg_setdesc { get; set; }
        /// <summary>
        /// 详情图强制替换 ---h1
        /// </summary>
        public decimal delImg_setdesc_h1 { get; set; }
        /// <summary>
        /// 详情图强制替换 ---h2
        /// </summary>
        public decimal delImg_setdesc_h2 { get; set; }




        #endregion
    }
}
