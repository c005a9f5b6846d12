/*
 * One upload package of UC_UploadLB: the .data file's path, the item id or sub-folder name, the
 * shop category, the main images and titles, the first and fifth image picks, the similar SKU
 * names, and the description and outer-id settings that UploadProduct applies. Plain data.
 */
using System.Collections.Generic;

namespace DraroRo.UC
{
    public class PInfo
    {
        public string path { get; set; }
        public string url { get; set; }
        public string fl { get; set; }
        public List<string> listFiles { get; set; }
        public List<string> listTitles { get; set; }
        public List<string> strFirstImg { get; set; }
        public List<string> strFiveImg { get; set; }
        public Dictionary<string, List<string>> dicSkuNames_Similiar { get; set; }
        public int iDesc { get; set; }
        public string strDesc { get; set; }
        public bool bDesc_OnlyM { get; set; }
        public bool bSJBM_SJ { get; set; }
        public bool bNoDescHtml { get; set; }
        public string strDescNohtml { get; set; }
        public int iSJHH { get; set; }
        public string strHH { get; set; }
    }
}
