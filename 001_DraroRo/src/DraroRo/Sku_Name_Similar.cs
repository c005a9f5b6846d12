/*
 * Holds five independent string properties, OName, OAttribute, NName, NValue and NRemarks, with no
 * validation or links between them; each stays null until set.
 */
namespace DraroRo
{
    /// <summary>
    /// 存储SKU的属性
    /// Store SKU attributes
    /// </summary>
    public class Sku_Name_Similar
    {
        public string OName
        {
            get;
            set;
        }

        public string OAttribute
        {
            get;
            set;
        }

        public string NName
        {
            get;
            set;
        }

        public string NValue
        {
            get;
            set;
        }

        public string NRemarks
        {
            get;
            set;
        }


    }
}
