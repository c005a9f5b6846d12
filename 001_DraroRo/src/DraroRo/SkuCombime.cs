/*
 * Holds per-SKU combination options: the strings SkuName_LJF and SkuImage_LJF, three bool switches
 * and the description strComDesc, all plain settable properties.
 */
using System;

namespace DraroRo
{
    /// <summary>
    /// 存储属性的
    /// Stored properties
    /// </summary>
    public class SkuCombime
    {
        /// <summary>
        /// 属性名 组合属性用到
        /// Attribute name combination attribute used
        /// </summary>
        public string SkuName_LJF
        {
            get;
            set;
        }

        /// <summary>
        /// 属性值
        /// Property value
        /// </summary>
        public string SkuImage_LJF
        {
            get;
            set;
        }

        /// <summary>
        /// 增加属性名
        /// Add property name
        /// </summary>
        public bool bSkuImage_AddName
        {
            get;
            set;
        }


        /// <summary>
        /// All three flags default to false, so a new instance turns on none of these additions.
        /// </summary>
        public bool bSkuPrice_Add
        {
            get;
            set;
        }

        public bool bSkuNameAdd_fix
        {
            get;
            set;
        }

        public string strComDesc
        {
            get;
            set;
        }


    }
}
