/*
 * Holds one listing template's settings: string fields such as deleteSku, addSku, needSku,
 * priceSku and successTempList, the comItemID and comCount pairs, and boolean switches. The List
 * and Dictionary properties, and txtPath, carry ignore attributes for Newtonsoft.Json,
 * XmlSerializer and JavaScriptSerializer, so only the string and bool forms survive a round trip.
 * Nothing here parses the strings into those collections, so code that fills them must keep both
 * forms in agreement.
 */
using System.Collections.Generic;

namespace DraroRo
{
    /// <summary>
    /// 模板数据
    /// Template data
    /// </summary>
    public class SourceData
    {
        /// <summary>
        /// 模式类型
        /// Pattern type
        /// </summary>
        public string tType
        {
            get;
            set;
        }

        /// <summary>
        /// 替换模式用到2个
        /// How to use two replace modes
        /// </summary>
        public string comType
        {
            get;
            set;
        }

        public string comItemID
        {
            get;
            set;
        }

        public string comItemID2
        {
            get;
            set;
        }

        /// <summary>
        /// Like the other bool flags, this is false unless set, which is also what a serialized
        /// template lacking it loads as.
        /// </summary>
        public bool bMainImg_Sku_type1
        {
            get;set;
        }

        public bool bKeepMain
        {
            get;
            set;
        }

        //useSku参数
        public bool bUseSku
        {
            get;
            set;
        }

        public bool bUseAttr
        {
            get;
            set;
        }


        public string comCount
        {
            get;
            set;
        }

        public string comCount2
        {
            get;
            set;
        }

        /// <summary>
        /// 删除
        /// Delete
        /// </summary>
        public string deleteSku
        {
            get;
            set;
        }

        /// <summary>
        /// 增加
        /// Add
        /// </summary>
        public string addSku
        {
            get;
            set;
        }

        /// <summary>
        /// 必须添加的SKU信息
        /// Must be added SKU information
        /// </summary>
        public string needSku
        {
            get;
            set;
        }

        /// <summary>
        /// 价格SKU信息
        /// Price SKU information
        /// </summary>
        public string priceSku
        {
            get;
            set;
        }

        /// <summary>
        /// 添加成功后的模板
        /// Add template
        /// </summary>
        public string successTempList
        {
            get;
            set;
        }

        /// <summary>
        /// 模板的说明
        /// Template description
        /// </summary>
        public string specialCol
        {
            get;
            set;
        }

        /// <summary>
        /// Excluded from every serializer used, so after loading from JSON or XML this list is null
        /// until code rebuilds it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        [System.Web.Script.Serialization.ScriptIgnore]
        public List<string> deleteListSku { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        [System.Web.Script.Serialization.ScriptIgnore]
        public List<string> priceListSku { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        [System.Web.Script.Serialization.ScriptIgnore]
        public List<string> needListSku { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        [System.Web.Script.Serialization.ScriptIgnore]
        public string txtPath { get; set; }

        /// <summary>
        /// Unlike txtPath above, strData has no ignore attributes and is written out with the rest.
        /// </summary>
        public string strData { get; set; }

        /// <summary>
        /// Also skipped by serialization and null on a fresh instance, so callers must create it
        /// before adding keys.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        [System.Web.Script.Serialization.ScriptIgnore]
        public Dictionary<string, List<string>> dicSuccessList { get; set; }
    }
}
