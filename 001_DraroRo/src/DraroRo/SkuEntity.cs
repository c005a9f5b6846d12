/*
 * Defines the variant records. ColorSkuEntity holds a colour option with its image, SkuEntity
 * holds another spec value, SkuPrice is one price and quantity row combining a colour attribute
 * with spec attributes, and SkuNamePrice is a price row keyed only by a display name. Price and
 * quantity are strings throughout, so setting them involves no numeric conversion or check. All
 * lists start null.
 */
using System.Collections.Generic;

namespace DraroRo
{
    /// <summary>
    /// 属性颜色
    /// </summary>
    public class ColorSkuEntity
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 颜色图片
        /// </summary>
        public string imagepath { get; set; }
        /// <summary>
        /// 属性
        /// </summary>
        public string attribute { get; set; }
        /// <summary>
        /// 颜色本地位置===百图神策
        /// </summary>
        public string localimgPagh { get; set; }


        /// <summary>
        /// 淘宝颜色编码
        /// </summary>
        public string tbicode { get; set; }





    }

    /// <summary>
    /// Holds its spec values in several parallel forms: sku_attribute, listSkuAttr, listSkuAttrName
    /// and listSkuEntiry. Nothing here keeps these consistent with one another.
    /// </summary>
    public class SkuPrice
    {   /// <summary>
        /// 颜色一
        /// </summary>
        public string color_attribute { get; set; }

        /// <summary>
        /// sku带个属性
        /// </summary>
        public string sku_attribute { get; set; }
        /// <summary>
        /// Nothing enforces equal length between these two lists, so code that pairs them by index
        /// must check both counts.
        /// </summary>
        public List<string> listSkuAttr { get; set; }
        public List<string> listSkuAttrName { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public string price { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public string num { get; set; }
        /// <summary>
        /// 遵照固定价格 ---- 不再进行本地修正
        /// </summary>
        public string fixPrice { get; set; }

        /// <summary>
        /// Starts null and is independent of the string forms above.
        /// </summary>
        public List<SkuEntity> listSkuEntiry { get; set; }

    }

    /// <summary>
    /// Identifies a row only by name, so two variants with the same name can't be told apart by
    /// this record.
    /// </summary>
    public class SkuNamePrice
    {
        /// <summary>
        /// sku名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public string price { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public string num { get; set; }

    }


    /// <summary>
    /// Keeps skuName alongside skuName_Old and skuName2, and never copies one into another.
    /// </summary>
    public class SkuEntity
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// SKU名称
        /// </summary>
        public string skuName { get; set; }

        /// <summary>
        /// A separate string, so assigning skuName leaves it unchanged.
        /// </summary>
        public string skuName_Old { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        public string attribute { get; set; }

        /// <summary>
        /// 颜色图片
        /// </summary>
        public string imagepath { get; set; }


        /// <summary>
        /// 颜色本地位置===百图神策
        /// </summary>
        public string localimgPagh { get; set; }

        /// <summary>
        /// jpg文件的md5
        /// </summary>
        public string fileName_md5 { get; set; }

        /// <summary>
        /// 淘宝编码
        /// </summary>
        public string tbicode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remarks { get; set; }

        /// <summary>
        /// 非标sku另外的名称
        /// </summary>
        public string skuName2 { get; set; }

        /// <summary>
        /// 价格 为了客户选择--实际上并没有默认选择上去
        /// </summary>
        public string price { get; set; }

        public int? delete_4 { get; set; }

    }

}
