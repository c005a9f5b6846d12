/*
 * Typed model for the JSON string held in the detail reply's apiStack[0].value, which Helper2
 * deserializes a second time. Each property is one top-level section, such as trade, item, price,
 * delivery, skuBase and skuCore; modules stays untyped. The shown code reads only item.sellCount
 * from it.
 */
namespace DraroRo.JsonTB.Info3
{
    public class Rootobject
    {
        public Feature feature { get; set; }

        public Trade trade { get; set; }

        public Item item { get; set; }

        public Buyer buyer { get; set; }

        public Price price { get; set; }

        public Consumerprotection consumerProtection { get; set; }

        public Resource resource { get; set; }

        public Vertical vertical { get; set; }

        public Delivery delivery { get; set; }

        public Certification certification { get; set; }

        public Skubase skuBase { get; set; }

        public Skucore skuCore { get; set; }

        public Skuvertical skuVertical { get; set; }

        public Debugdata debugData { get; set; }

        public Params1 _params { get; set; }

        public Skutransform skuTransform { get; set; }

        public Rate rate { get; set; }

        public Tracedatas traceDatas { get; set; }

        public Otherinfo otherInfo { get; set; }

        public Hybrid hybrid { get; set; }

        public Extendeddata extendedData { get; set; }

        public Layout layout { get; set; }

        public object[] modules { get; set; }
    }

    /// <summary>
    /// sellCount is the one member that JsonTB/Helper2.cs reads.
    /// </summary>
    public class Item
    {
        public string sellCount { get; set; }
    }

    // Sections that nothing reads; they stay empty.
    public class Feature { }
    public class Trade { }
    public class Buyer { }
    public class Price { }
    public class Consumerprotection { }
    public class Resource { }
    public class Vertical { }
    public class Delivery { }
    public class Certification { }
    public class Skubase { }
    public class Skucore { }
    public class Skuvertical { }
    public class Debugdata { }
    public class Params1 { }
    public class Skutransform { }
    public class Rate { }
    public class Tracedatas { }
    public class Otherinfo { }
    public class Hybrid { }
    public class Extendeddata { }
    public class Layout { }
}
