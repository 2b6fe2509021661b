/*
 * Loads a sales order from two delimited files: a header file, of which only the first data row is
 * kept, and a detail file whose rows become order lines. CsvHelper matches columns by their header
 * text through HeaderClassMap and DetailClassMap, and both readers take the delimiter from the
 * "delimiter" app setting. Results land in the public OrderHeader and OrderDetails fields of an
 * OrderEntry, and the two import methods share no other state. It also adds two static settings
 * fields to the partial OESage300 class.
 */
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Dynamic;
using System.Security.Claims;
using System.Security.Cryptography;
using CsvHelper;
using System.IO;
using CsvHelper.Configuration;
using System.Collections.Generic;

namespace ImportCSV
{
    partial class OESage300
    {
        /// <summary>
        /// Read once, when OESage300 is first used, and null when the key is absent from the
        /// configuration file.
        /// </summary>
        private static string version = ConfigurationManager.AppSettings["version"];
        private static string alwaysOverwrite = ConfigurationManager.AppSettings["alwaysOverwrite"];
    }
    public class OrderEntry
    {
        //Create header instance
        public Header OrderHeader = new Header();

        //Create detail list
        public List<Detail> OrderDetails = new List<Detail>();

        /// <summary>
        /// Copies the first record of the header file into OrderHeader field by field, so rows
        /// after the first are ignored. An empty file makes Headers[0] throw, and OrderHeader is
        /// left unchanged.
        /// </summary>
        public void ImportHeaderFromCsv(string filePath)
        {
            Console.WriteLine("Loading header details from CSV");
            var Headers = new List<Header>();
            using (var textReader = new StreamReader(filePath))
            {
                using (var csv = new CsvReader(textReader))
                {
                    // Header validation is left at its default here, unlike the detail import, so
                    // the file must carry the header names listed in HeaderClassMap.
                    csv.Configuration.RegisterClassMap<HeaderClassMap>();
                    csv.Configuration.Delimiter = ConfigurationManager.AppSettings["delimiter"];
                    var records = csv.GetRecords<Header>();
                    // GetRecords is lazy, so the rows are copied into the list while the reader is
                    // still open; reading them after the using blocks end would fail.
                    Headers.AddRange(records);
                }
            }

            Console.WriteLine("Loading: order id");
            OrderHeader.OrderID = Headers[0].OrderID;

            Console.WriteLine("Loading: order number");
            OrderHeader.OrderNumber = Headers[0].OrderNumber;

            Console.WriteLine("Loading: order description");
            OrderHeader.OrderDesc = Headers[0].OrderDesc;

            Console.WriteLine("Loading: order date");
            OrderHeader.OrderDate = Headers[0].OrderDate;

            Console.WriteLine("Loading: customer code");
            OrderHeader.CustomerCode = Headers[0].CustomerCode;

            Console.WriteLine("Loading: ship to code");
            OrderHeader.ShipToLocCode = Headers[0].ShipToLocCode;

            Console.WriteLine("Loading: customer reference");
            OrderHeader.CustomerReference = Headers[0].CustomerReference;

            Console.WriteLine("Loading: customer po number");
            OrderHeader.CustomerPoNumber = Headers[0].CustomerPoNumber;

            Console.WriteLine("Loading: delivery date");
            OrderHeader.DeliveryDate = Headers[0].DeliveryDate;

            Console.WriteLine("Loading: user");
            OrderHeader.User = Headers[0].User;

            Console.WriteLine("Loading: warehouse code");
            OrderHeader.WarehouseCode = Headers[0].WarehouseCode;

            Console.WriteLine("Loading: order overall discount");
            OrderHeader.OrderDiscPerc = Headers[0].OrderDiscPerc;

            Console.WriteLine("Loading: order comment");
            OrderHeader.OrderComment = Headers[0].OrderComment;

            Console.WriteLine("Loading: Ship date");
            OrderHeader.OrderShipDate = Headers[0].OrderShipDate;

        }

        /// <summary>
        /// Appends rather than replaces, so calling it twice with two files adds both sets of lines
        /// to OrderDetails.
        /// </summary>
        public void ImportDetailFromCsv(string filePath)
        {
            var orderDetailEntries = new List<Detail>();
            using (var textReader = new StreamReader(filePath))
            {
                using (var csv = new CsvReader(textReader))
                {
                    // Setting this to null turns off the check that every mapped header exists, so
                    // a detail file without, say, the "Quote" column still loads.
                    csv.Configuration.HeaderValidated = null;
                    csv.Configuration.RegisterClassMap<DetailClassMap>();
                    csv.Configuration.Delimiter = ConfigurationManager.AppSettings["delimiter"];
                    var records = csv.GetRecords<Detail>();
                    orderDetailEntries.AddRange(records);
                }
            }
            // Rows are first gathered into a local list, so OrderDetails only grows once every row
            // has been read.
            OrderDetails.AddRange(orderDetailEntries);
        }
    }

    /// <summary>
    /// Binds each Header property to a column by its header text, so column order in the file does
    /// not matter.
    /// </summary>
    class HeaderClassMap : ClassMap<Header>
    {
        public HeaderClassMap()
        {
            Map(m => m.OrderID, true).Name("ID");
            Map(m => m.OrderNumber, true).Name("Order number");
            Map(m => m.OrderDesc, true).Name("Order description");
            Map(m => m.OrderDate, true).Name("Date");
            Map(m => m.CustomerCode, true).Name("Customer master code");
            Map(m => m.ShipToLocCode, true).Name("Customer branch code");
            Map(m => m.CustomerReference, true).Name("Reference");
            Map(m => m.CustomerPoNumber, true).Name("PO number");
            Map(m => m.DeliveryDate, true).Name("Delivery date");
            Map(m => m.User, true).Name("Rep code");
            Map(m => m.WarehouseCode, true).Name("Warehouse code");
            Map(m => m.OrderDiscPerc, true).Name("Discount");
            Map(m => m.OrderComment, true).Name("Comment");
            Map(m => m.OrderShipDate, true).Name("Ship date");
        }
    }
    /// <summary>
    /// Binds each Detail property to a column by its header text, so column order in the file does
    /// not matter.
    /// </summary>
    class DetailClassMap : ClassMap<Detail>
    {
        public DetailClassMap()
        {
            Map(m => m.LineDiscount, true).Name("Line discount percentage");
            Map(m => m.ProductCode, true).Name("Product code");
            Map(m => m.Quantity, true).Name("Quantity");
            Map(m => m.UnitName, true).Name("Unit name");
            Map(m => m.UnitPrice, true).Name("Unit price");
            Map(m => m.Quote, true).Name("Quote");
            Map(m => m.PriceList, true).Name("Price list");
            Map(m => m.Price, true).Name("Price");
            Map(m => m.Tax, true).Name("Tax");
            Map(m => m.PricesIncTax, true).Name("Prices include tax");
        }
    }
}
