/*
 * The publish page's {"components":…} object: the food components with their label, name and
 * required flag, the qualification module list, the SKU field sequence, and the shared __fields__
 * block that tb2 hands over. Plain data.
 */
namespace DraroRo.Json1
{
    public class Rootobject
    {
        public Components components { get; set; }
        public __Fields__ __fields__ { get; set; }
    }

    /// <summary>
    /// Shared by Json1 and tb2, since getObj copies the block from one to the other.
    /// </summary>
    public class __Fields__
    {
        public string customItemProp { get; set; }
        public string customSaleProp { get; set; }
    }

    public class Components
    {
        public Food foodAdditive { get; set; }
        public Food foodDesignCode { get; set; }
        public Food foodExtend { get; set; }
        public Food foodFactoryContact { get; set; }
        public Food foodFactoryName { get; set; }
        public Food foodFactorySite { get; set; }
        public Food foodMix { get; set; }
        public Food foodPeriod { get; set; }
        public Food foodPlanStorage { get; set; }
        public Food foodPrdLicense { get; set; }
        public Food foodProduceDate { get; set; }
        public Food foodStockDate { get; set; }
        public Food foodSupplier { get; set; }
        public Qualification qualification { get; set; }
        public Sku sku { get; set; }
    }

    public class Food
    {
        public string id { get; set; }
        public FoodProps props { get; set; }
    }

    public class FoodProps
    {
        public string label { get; set; }
        public string name { get; set; }
        public bool required { get; set; }
    }

    public class Qualification
    {
        public QualificationProps props { get; set; }
    }

    public class QualificationProps
    {
        public Datasource dataSource { get; set; }
    }

    public class Datasource
    {
        public Requiredmodule requiredModule { get; set; }
    }

    public class Requiredmodule
    {
        public object[] items { get; set; }
    }

    public class Sku
    {
        public SkuProps props { get; set; }
    }

    public class SkuProps
    {
        public string[] sequence { get; set; }
    }
}
