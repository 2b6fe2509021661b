/*
 * Creates a Sage 300 order header from an imported order by calling the view API through
 * reflection, using view types and instances held elsewhere in the class (typeView,
 * typeViewRecordCreate, typeViewFields, typeViewField, headerView, getLastReturnCode). The steps
 * run in a fixed order: RecordCreate, then header fields set by name, then Insert, then EnterItems
 * for the lines, then reading back ORDNUMBER, and finally Update. The class-level response object
 * is rebuilt on each call and filled in as the steps run. When SHIPTO, Insert or Update fails, it
 * is marked as failed with the view's last return code before the exception is rethrown.
 */
using System;
using System.Reflection;
using System.Dynamic;
using System.Security.Cryptography;


namespace ImportCSV
{
    partial class OESage300
    {

        /// <summary>
        /// Expects ImportedOrder.OrderHeader to be non-null and the reflected view members to be
        /// initialized before the call. Any failure leaves the exception to the caller, and
        /// response holds whatever was written before that point.
        /// </summary>
        public void NewSage300Order(OrderEntry ImportedOrder, string username)
        {
            
            //Assigning all json vars
            string task = "ASSIGNING ATTRIBUTE VALUES AND CREATING NEW ORDER";
            Console.WriteLine("Task: " + task);
            // Each header value is copied once into a local. Most are written to the view only
            // when they are neither null nor empty; CustomerCode is written unconditionally.
            string skynamoOrderId = ImportedOrder.OrderHeader.OrderID;
            string orderNumber = ImportedOrder.OrderHeader.OrderNumber;
            string OrderDesc = ImportedOrder.OrderHeader.OrderDesc;
            string OrderDate = ImportedOrder.OrderHeader.OrderDate;
            string CustomerCode = ImportedOrder.OrderHeader.CustomerCode;
            string ShipToLocCode = ImportedOrder.OrderHeader.ShipToLocCode;
            string CustomerReference = ImportedOrder.OrderHeader.CustomerReference;
            string CustomerPoNumber = ImportedOrder.OrderHeader.CustomerPoNumber;
            string deliveryDate = ImportedOrder.OrderHeader.DeliveryDate;
            string sales1 = ImportedOrder.OrderHeader.User;
            string locCode = ImportedOrder.OrderHeader.WarehouseCode;
            string discPerc = ImportedOrder.OrderHeader.OrderDiscPerc;
            string comment = ImportedOrder.OrderHeader.OrderComment;
            string exprDate = ImportedOrder.OrderHeader.OrderShipDate;

            //Getting time zone for erpServerTimeStamp
            TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("South Africa Standard Time");
            // The current UTC time is converted into a fixed named zone for the response
            // timestamp. FindSystemTimeZoneById throws if that zone ID is not registered on the
            // host.
            DateTime newTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tzi);

            //Creating default response Object
            response = new Response();
            // response is a field, not a local, so a caller can read the error details filled in
            // by the catch blocks below after the exception propagates.
            response.erpUser = username;
            response.skynamoDocumentNumber = skynamoOrderId;
            response.erpServerTimeStamp = newTime;
            response.customer = CustomerCode;

            //Start creating the order
            var method = typeView.GetMethod("RecordCreate", new[] { typeViewRecordCreate })
                ?? throw new Exception("RecordCreate method not found for View type.");

            //Searching for NoInsert
            var noInsert = new object[1];
            // Scans the public fields of the RecordCreate parameter type for an enum member named
            // NoInsert. GetRawConstantValue yields its underlying value, which becomes the single
            // argument passed to RecordCreate.
            foreach (var field in typeViewRecordCreate.GetFields())
            {
                if (field.FieldType.IsEnum && field.Name == "NoInsert")
                {
                    noInsert[0] = field.GetRawConstantValue();
                }
            }

#pragma warning disable CS8602
            // RecordCreate must run before any field is set so the header record exists to receive
            // values. The NoInsert option is passed here, and the record is inserted explicitly
            // later through Insert.
            method.Invoke(headerView, noInsert);
#pragma warning restore CS8602
            task = "GETTING AVAILABLE FIELDS";
            Console.WriteLine("Task: " + task);

            // Access the Fields property
            var fields = typeView.GetProperty("Fields")
                ?? throw new Exception("Fields property not found for View type.");
        
#pragma warning disable CS8602
            // The Fields collection is fetched once and reused for every FieldByName lookup,
            // including the ORDNUMBER read after the items are entered.
            dynamic fieldsValue = fields.GetValue(headerView);

            // Search for the FieldByName method
            var fieldByNameMethod = typeViewFields.GetMethod("FieldByName", new[] { typeof(string) })
                ?? throw new Exception("FieldByName method not found for ViewField type.");

            // Search for the SetValue method for the ViewField class
            var setValueMethod = typeViewField.GetMethod("SetValue", new[] { typeof(string), typeof(bool) })
                ?? throw new Exception("SetValue method not found for ViewField type.");

            /// FILL THE FOLLOWING FIELDS
            /// JSON: ORDER NUMBER -> SAGE: ORDNUMBER
            task = "ORDNUMBER";
            Console.WriteLine("Task: " + task);
            // Both null and "" skip the field, so the view keeps its own value. A string made only
            // of spaces is still written.
            if (orderNumber != "" && orderNumber != null)
            {
                var ordnumberField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "ORDNUMBER" });
                setValueMethod.Invoke(ordnumberField, new object[] { orderNumber, true });
            }

            /// JSON: ORDER DESC -> SAGE: DESC
            task = "DESC";
            Console.WriteLine("Task: " + task);
            if (OrderDesc != "" && OrderDesc != null)
            {
                var descField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "DESC" });
                setValueMethod.Invoke(descField, new object[] { OrderDesc, true });
            }

            /// JSON: ORDER DATE -> SAGE: ORDDATE
            task = "ORDDATE";
            Console.WriteLine("Task: " + task);
            if (OrderDate != "" && OrderDate != null)
            {
                var orddateField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "ORDDATE" });
                setValueMethod.Invoke(orddateField, new object[] { OrderDate, false });
            }
            

            /// JSON: CUSTOMER CODE -> SAGE: CUSTOMER
            task = "CUSTOMER";
            Console.WriteLine("Task: " + task);
            // CUSTOMER has no blank check. A null or empty code is passed straight to SetValue.
            var customerField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "CUSTOMER" });
            setValueMethod.Invoke(customerField, new object[] { CustomerCode, false });

            
            /// JSON: SHIPTO LOCATION -> SAGE: SHIPTO
            task = "SHIPTO";
            Console.WriteLine("Task: " + task);
            if(ShipToLocCode != "" && ShipToLocCode != null)
            {
                // SHIPTO is the only field set wrapped in its own try. That lets a bad ship-to
                // code be reported with its own message rather than as a generic failure.
                var shiptoField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "SHIPTO" });
                // Invoke the method on an instance of the ViewField class
                try
                {
                    setValueMethod.Invoke(shiptoField, new object[] { ShipToLocCode, false });
                }
                catch (Exception ex)
                {
                    // The view's last return code is read immediately after the failed call. It is
                    // used both to build the error text and as responseErrorCode.
                    var lastError = getLastReturnCode.Invoke(headerView, null);
                    string errorString = GetErrorString(lastError, ShipToLocCode,
                                            "Issue with ship to code " + ShipToLocCode.ToString(),
                                            "INNER EXCEPTION: " + ex.InnerException.ToString()
                                            + "\nMESSAGE: " + ex.Message.ToString()
                                            + "\nSOURCE: " + ex.Source.ToString()
                                            + "\nBASE EXCEPTION: " + ex.GetBaseException().ToString());
                    response.messageReceivedFromERP = "Skynamo order #" + skynamoOrderId +
                        " failed to import into Sage 300.";
                    response.responseErrorCode = lastError;
                    response.responseErrorMessage = errorString;
                    response.erpStatusForSubmittedDocument = false;
                    throw ex;
                }
            }


            /// JSON: CUSTOMER REFERENCE -> SAGE: REFERENCE
            if (CustomerReference != "" && CustomerReference != null)
            {
                // From here on, the task name is logged only inside each guard, so absent fields
                // produce no console line. The earlier fields log even when skipped.
                task = "REFERENCE";
                Console.WriteLine("Task: " + task);
                var referenceField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "REFERENCE" });
                setValueMethod.Invoke(referenceField, new object[] { CustomerReference, false });
            }

            /// JSON: CUSTOMER PO NUMBER -> SAGE: PONUMBER
            if (CustomerPoNumber != "" && CustomerPoNumber != null)
            {
                task = "PONUMBER";
                Console.WriteLine("Task: " + task);
                var ponumberField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "PONUMBER" });
                setValueMethod.Invoke(ponumberField, new object[] { CustomerPoNumber, false });
            }

            /// JSON: DELIVERY DATE -> SAGE: REQUESDATE (REQUEST DATE)/DELIVERY DATE
            if (deliveryDate != "" && deliveryDate != null)
            {
                task = "REQUESDATE / DELIVERY DATE";
                Console.WriteLine("Task: " + task);
                // The order's delivery date is written to REQUESDATE.
                var requestDate = fieldByNameMethod.Invoke(fieldsValue, new object[] { "REQUESDATE" });
                setValueMethod.Invoke(requestDate, new object[] { deliveryDate, false });
            }
            

            /// JSON: USER -> SAGE: SALESPER1
            if (sales1 != "" && sales1 != null)
            {
                task = "SALESPER1";
                Console.WriteLine("Task: " + task);
                var sales1Field = fieldByNameMethod.Invoke(fieldsValue, new object[] { "SALESPER1" });
                setValueMethod.Invoke(sales1Field, new object[] { sales1, false });
            }

            /// JSON: WAREHOUSE CODE -> SAGE: LOCATION
            if (locCode != "" && locCode != null)
            { 
                task = "LOCATION";
                Console.WriteLine("Task: " + task);
                var location = fieldByNameMethod.Invoke(fieldsValue, new object[] { "LOCATION" });
                setValueMethod.Invoke(location, new object[] { locCode, false });
            }


            /// JSON: ORDER DISC PERC -> SAGE: INVDISCPER
            if (discPerc != "" && discPerc != null && discPerc != "0")
            {
                // The discount is also skipped when it is exactly "0". A value such as "0.00" or
                // "0.0" fails that string comparison and is still written.
                task = "INVDISCPER";
                Console.WriteLine("Task: " + task);
                var discperField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "INVDISCPER" });
                setValueMethod.Invoke(discperField, new object[] { discPerc, false });
            }

            /// JSON: ORDER COMMENTS -> SAGE: COMMENT
            if (comment != "" && comment != null)
            {
                task = "COMMENT";
                Console.WriteLine("Task: " + task);
                var commentField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "COMMENT" });
                setValueMethod.Invoke(commentField, new object[] { comment, false });
            }

            /// JSON: ORDER SHIP DATE -> SAGE: EXPDATE
            if (exprDate != "" && exprDate != null)
            {
                task = "EXPDATE";
                Console.WriteLine("Task: " + task);
                var expdateField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "EXPDATE" });
                setValueMethod.Invoke(expdateField, new object[] { exprDate, false });
            }

            // Search for the Insert method
            var insertMethod = typeView.GetMethod("Insert", new Type[0])
                ?? throw new Exception("Insert method not found for View type.");

#pragma warning disable CS8602 // Dereference of a possibly null reference.
            // Insert commits the header built above. It is looked up as the parameterless overload
            // by passing an empty Type array.
            try
            {
                insertMethod.Invoke(headerView, null);
            }

            //If the header insert fails, log the response and throw the exception   
            catch (Exception ex)
            {
                // The failure handling matches the SHIPTO case, but it keys the error string on
                // the order ID and uses the "Failed on header insert." message.
                var lastError = getLastReturnCode.Invoke(headerView, null);
                string errorString = GetErrorString(lastError, skynamoOrderId,
                                        "Failed on header insert.",
                                        "INNER EXCEPTION: " + ex.InnerException.ToString()
                                        + "\nMESSAGE: " + ex.Message.ToString()
                                        + "\nSOURCE: " + ex.Source.ToString()
                                        + "\nBASE EXCEPTION: " + ex.GetBaseException().ToString());
                response.messageReceivedFromERP = "Skynamo order #" + skynamoOrderId +
                    " failed to import into Sage 300.";
                response.responseErrorCode = lastError;
                response.responseErrorMessage = errorString;
                response.erpStatusForSubmittedDocument = false;
                throw ex;
            }

#pragma warning disable CS8602 // Dereference of a possibly null reference.
            // Items are entered only after the header insert succeeds. An insert failure rethrows
            // above, so this line is never reached in that case.
            EnterItems(ImportedOrder);
            Console.WriteLine("Attempting to retrieve Sage order number");

            //Gettting the Sage document number
            var ordnumberDocField = fieldByNameMethod.Invoke(fieldsValue, new object[] { "ORDNUMBER" });
            var docNumProperty = typeViewField.GetProperty("Value");
            // docNumValue is dynamic, so ToString here and below is resolved at run time on
            // whatever type Value returns.
            dynamic docNumValue = docNumProperty.GetValue(ordnumberDocField);
            Console.WriteLine("Skynamo order " + skynamoOrderId.ToString() + " imported as " + docNumValue.ToString());

            // Fetch successful, create response message
            response.messageReceivedFromERP = "Skynamo order #" + skynamoOrderId +
                " successfully imported into Sage 300.";
            // The success message and allocated number are recorded before Update. If Update then
            // throws, the catch overwrites the message and error fields, but
            // allocatedDocumentNumber keeps this value.
            response.allocatedDocumentNumber = docNumValue.ToString();

            // Search for the Update method
            var UpdateMethod = typeView.GetMethod("Update", new Type[0])
                ?? throw new Exception("Update method not found for View type.");

#pragma warning disable CS8602 // Dereference of a possibly null reference.
            try
            {
                // Update is the last call on the header. When it returns normally, the method ends
                // with response holding the success message and the allocated number.
                UpdateMethod.Invoke(headerView, null);
            }
            //If the header update fails, log the response and throw the exception   
            catch (Exception ex)
            {
                // This is the same reporting pattern as the insert failure, with the "Failed on
                // header update." message.
                var lastError = getLastReturnCode.Invoke(headerView, null);
                string errorString = GetErrorString(lastError, skynamoOrderId,
                                        "Failed on header update.",
                                        "INNER EXCEPTION: " + ex.InnerException.ToString()
                                        + "\nMESSAGE: " + ex.Message.ToString()
                                        + "\nSOURCE: " + ex.Source.ToString()
                                        + "\nBASE EXCEPTION: " + ex.GetBaseException().ToString());
                response.messageReceivedFromERP = "Skynamo order #" + skynamoOrderId +
                    " failed to import into Sage 300.";
                response.responseErrorCode = lastError;
                response.responseErrorMessage = errorString;
                response.erpStatusForSubmittedDocument = false;
                throw ex;
            }

        }
    }
}
