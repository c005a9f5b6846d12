/*
 * Describes product filter rules: three flags, a sales-count threshold, attribute and
 * attribute-name blacklists, and title include and exclude word lists. The lists start null, and
 * nothing here turns an unset list into an empty one.
 */
using System.Collections.Generic;

namespace DraroRo
{
    public class MatchConditionEntity
    {
        public bool bColor { get;set;}
        public bool bCC { get;set;}
        public bool bRL { get;set;}

        /// <summary>
        /// Defaults to 0 when never set.
        /// </summary>
        public int iSaleCount { get; set; }
        /// <summary>
        /// 黑名单属性  判断包含它的产品不得入选
        /// </summary>
      
        public List<AttributeEntity> ListAttribute_NotIn { get; set; }


        /// <summary>
        /// 黑名单属性名称  判断包含它的产品不得入选
        /// </summary>

        public List<string> ListAttributeName_NotIn { get; set; }


        /// <summary>
        /// A single string, unlike the List&lt;string&gt; properties below, so several words have
        /// to be packed into one value.
        /// </summary>
        public string ListTitleContain { get; set; }

        /// <summary>
        /// TItle 包含
        /// </summary>
        public List<string> ListProductContain { get; set; }
        /// <summary>
        /// Title 不包含
        /// </summary>
        public List<string> ListProductContain_not { get; set; }

    }
    /// <summary>
    /// A struct, so reading an element from ListAttribute_NotIn gives a copy, and changing it
    /// changes nothing in the list unless the whole value is written back. Default equality
    /// compares name and value, so entries with the same pair are equal.
    /// </summary>
    public struct AttributeEntity
    {
        public string name { get; set; }
        public string value { get; set; }

    }


}
