/*
 * Holds header-level values as plain strings: order identifiers, order dates, customer, ship-to
 * and reference details, user, warehouse, discount percentage and comment. Every value sits in a
 * private field exposed by a pass-through get/set property. Nothing is validated, converted or
 * cross-checked, so any consistency rules must be enforced by the code that fills or reads an
 * instance.
 */
namespace ImportCSV
{
    public class Header
    {
        /// <summary>
        /// The ID and the number are independent fields, and nothing here links or compares them.
        /// </summary>
        private string orderID;
        private string orderNumber;
        private string orderDesc;
        /// <summary>
        /// The order date, delivery date and ship date are all plain strings with no enforced
        /// format. Code that writes and reads them must agree on a layout.
        /// </summary>
        private string orderDate;
        private string customerCode;
        private string shipToLocCode;
        private string customerName;
        private string customerReference;
        private string customerPoNumber;
        private string deliveryDate;
        private string user;
        private string warehouseCode;
        /// <summary>
        /// The discount percentage is text with no range check. Empty or non-numeric input is
        /// stored exactly as given.
        /// </summary>
        private string orderDiscPerc;
        private string orderComment;
        private string orderShipDate;


        /// <summary>
        /// The setters overwrite without checks, and a field that was never set reads as null.
        /// </summary>
        public string OrderID { get => orderID; set => orderID = value; }
        public string OrderNumber { get => orderNumber; set => orderNumber = value; }
        public string OrderDesc { get => orderDesc; set => orderDesc = value; }
        public string OrderDate { get => orderDate; set => orderDate = value; }
        public string CustomerCode { get => customerCode; set => customerCode = value; }
        public string ShipToLocCode { get => shipToLocCode; set => shipToLocCode = value; }
        public string CustomerName { get => customerName; set => customerName = value; }
        public string CustomerReference { get => customerReference; set => customerReference = value; }
        public string CustomerPoNumber { get => customerPoNumber; set => customerPoNumber = value; }
        public string DeliveryDate { get => deliveryDate; set => deliveryDate = value; }
        public string User { get => user; set => user = value; }
        public string WarehouseCode { get => warehouseCode; set => warehouseCode = value; }
        public string OrderDiscPerc { get => orderDiscPerc; set => orderDiscPerc = value; }
        public string OrderComment { get => orderComment; set => orderComment = value; }
        public string OrderShipDate { get => orderShipDate; set => orderShipDate = value; }
    }
}
