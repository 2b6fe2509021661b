/*
 * Holds a set of per-item values as raw strings: product code, quantity, unit name, unit price,
 * line discount, quote, price list, price, tax and prices-including-tax. Each value sits in a
 * private field behind a get/set property that has no parsing or validation.
 */
namespace ImportCSV
{
    public class Detail
    {

        private string productCode;
        /// <summary>
        /// Quantity and every price, discount and tax value is stored as text. Any numeric
        /// conversion or range check has to happen wherever the value is read. A new instance
        /// starts with every field null.
        /// </summary>
        private string quantity;
        private string unitName;
        private string unitPrice;
        private string lineDiscount;
        private string quote;
        private string priceList;
        private string price;
        private string tax;
        private string pricesIncTax;

        /// <summary>
        /// Each accessor passes straight through to its field. Null, empty or malformed text is
        /// accepted and returned unchanged.
        /// </summary>
        public string ProductCode { get => productCode; set => productCode = value; }
        public string Quantity { get => quantity; set => quantity = value; }
        public string UnitName { get => unitName; set => unitName = value; }
        public string UnitPrice { get => unitPrice; set => unitPrice = value; }
        public string LineDiscount { get => lineDiscount; set => lineDiscount = value; }
        public string Quote { get => quote; set => quote = value; }
        public string PriceList { get => priceList; set => priceList = value; }
        public string Price { get => price; set => price = value; }
        public string Tax { get => tax; set => tax = value; }
        public string PricesIncTax { get => pricesIncTax; set => pricesIncTax = value; }

    }
}
