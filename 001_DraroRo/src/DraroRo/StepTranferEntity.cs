/*
 * Carries one product's data between processing steps as plain auto-properties, with no logic,
 * validation or defaults of its own. Collection properties start null, so a step that fills a list
 * must create it first, and readers must allow for null. Colour variants, size variants and their
 * price rows sit in separate lists (colorlist, skulist, skupriceList, skuNamePriceList). Nothing
 * in this class links them, so any matching between them by name or attribute belongs to the code
 * that uses them. Prices, counts and sales figures are kept as strings and are never parsed here.
 */
using System.Collections.Generic;

namespace DraroRo
{
    /// <summary>
    /// Every property has a public setter, so one instance can be filled piece by piece across
    /// steps. A new instance has null strings and lists, false flags and an intFHTime of zero.
    /// </summary>
    public class StepTranferEntity
    {
        /// <summary>
        /// 信息
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string desc { get; set; }
        /// <summary>
        /// 主图
        /// </summary>
        public List<string> itemimages { get; set; }

        /// <summary>
        /// 规格 颜色  图片
        /// </summary>
        public List<ColorSkuEntity> colorlist { get; set; }
        /// <summary>
        /// 规格 码
        /// </summary>
        public List<SkuEntity> skulist { get; set; }

        /// <summary>
        /// A list of lists of SkuEntity, kept apart from skulist; nothing here keeps the two in
        /// step, so filling one leaves the other untouched.
        /// </summary>
        public List<List<SkuEntity>> skulist_all { get; set; }
        /// <summary>
        /// 属性列表
        /// </summary>
        public List<AttributeEntity> attributteList { get; set; }
        /// <summary>
        /// 规格skuList
        /// </summary>
        public List<SkuPrice> skupriceList { get; set; }
        /// <summary>
        /// 规格skuList
        /// </summary>
        public List<SkuNamePrice> skuNamePriceList { get; set; }
        /// <summary>
        /// 源ID
        /// </summary>
        public string outid { get; set; }
        /// <summary>
        /// 产品ID
        /// </summary>
        public string itemid { get; set; }
        /// <summary>
        /// 文字描述
        /// </summary>
        public string wDesPath { get; set; }
        /// <summary>
        /// 图片描述
        /// </summary>
        public string tDescPath { get; set; }
        /// <summary>
        /// 图片描述--带文字图片路径
        /// </summary>
        public string tWDescPath { get; set; }
        /// <summary>
        /// 产品描述
        /// </summary>
        public string pDescPath { get; set; }
        /// <summary>
        /// 产品描述--带水印
        /// </summary>
        public string pWDescPath { get; set; }
        /// <summary>
        /// 产品主图--带水印
        /// </summary>
        public string pTbiPath { get; set; }
        /// <summary>
        /// 产品ID_Cg
        /// </summary>
        public string outid_cg { get; set; }
        /// <summary>
        /// 产品原价
        /// </summary>
        public string price_yuanjia { get; set; }
        /// <summary>
        /// 发货地 省
        /// </summary>
        public string localState { get; set; }
        /// <summary>
        /// 发货地 市
        /// </summary>
        public string localCity { get; set; }
      
        /// <summary>
        /// 类目ID
        /// </summary>
        public string catid { get; set; }
        /// <summary>
        /// RCID
        /// </summary>
        public string rcid { get; set; }
        /// <summary>
        /// 采购价
        /// </summary>
        public string priceText { get; set; }
        /// <summary>
        /// 质量数据
        /// </summary>
        public string qualityText { get; set; }
        /// <summary>
        /// 销量数据
        /// </summary>
        public string salecountText { get; set; }
        /// <summary>
        /// 评论数
        /// </summary>
        public string commontcountText { get; set; }
        /// <summary>
        /// 是否非尖货
        /// </summary>
        public bool bOtherBrand { get; set; }
        /// <summary>
        /// 直播参考图
        /// </summary>
        public string refId { get; set; }
        /// <summary>
        /// 详细描述_文字集合
        /// </summary>
        public List<string> listWDes { get; set; }
        /// <summary>
        /// sku名称集合
        /// </summary>
        public List<string> listSkuNames { get; set; }
        /// <summary>
        /// Title集合 表格
        /// </summary>
        public List<string> listTitles_LB { get; set; }
        /// <summary>
        /// Title集合 表格
        /// </summary>
        public List<string> listTitles_LB_Raw { get; set; }
        /// <summary>
        /// 视频ID
        /// </summary>
        public string videoID { get; set; }

        /// <summary>
        /// 视频Remote 地址
        /// </summary>
        public string videoRemoteUrl { get; set; }

        /// <summary>
        /// 视频本地地
        /// </summary>
        public string videioLocalAddress { get; set; }

        /// <summary>
        /// 发货时间
        /// </summary>
        public int intFHTime { get; set; }
        /// <summary>
        /// 颜色集合
        /// </summary>
        public string strYJ{get;set;}

        /// <summary>
        /// 产品列表的第一张图
        /// </summary>
        public string strFirstImg{get;set;}

        /// <summary>
        /// strFifImg, strCCCCode, strNewSku and strPricePolicy are free-form strings with no format
        /// enforced on assignment.
        /// </summary>
        public string strFifImg {get;set;}

        public string strCCCCode {get;set;}   

        public string strNewSku {get;set;}

        /// <summary>
        /// Kept as text like the other price fields, so no numeric check happens when it is set.
        /// </summary>
        public string strPricePolicy { get; set; }

        /// <summary>
        /// eng, gy, soldcount, confirmcount and iLH are all strings, so any counts among them stay
        /// unparsed until a reader converts them.
        /// </summary>
        public string eng { get; set; }
        public string gy { get; set; }
        /// <summary>
        /// bTmall, bUserDesc and bSkuMain default to false, so a step that never sets them leaves
        /// them off.
        /// </summary>
        public bool bTmall { get; set; }
        public bool bUserDesc {get;set;}
        public string desNoImg {get;set;}
        public string soldcount { get; set; }
        public string confirmcount { get; set; }
        public string iLH { get; set; }
        public bool bSkuMain { get; set; }

        /// <summary>
        /// The class never creates this dictionary. It stays null until a step assigns one, and its
        /// key comparison depends on how that step builds it.
        /// </summary>
        public Dictionary<string, List<string>> dicSkuNames_Similiar { get; set; }
    }
}
