/*
 * Copies each detail line of an imported order into an ERP order-details view, driving that view
 * only through reflection on types and objects held elsewhere in the partial class (typeView,
 * typeViewRecordCreate, typeViewFields, typeViewField, detailsView, getLastReturnCode). For each
 * line it creates a blank record, sets the line number, item, process command and quantity, then
 * the optional unit, price, quote and price-list fields, and inserts it. After the insert it may
 * write a line discount and reconcile the line total, saving each change with Update. Failures on
 * the item set, Insert or Update fill the shared response object with the last return code and an
 * error text before rethrowing, while input that fails to parse marks the response failed and
 * throws. The order matters because fields are set before Insert, and later changes to an inserted
 * record only take effect through Update.
 */
using System;
using System.Reflection;

namespace ImportCSV
{
    partial class OESage300
    {
        /// <summary>
        /// Walks ImportedOrder.OrderDetails in sequence and stops at the first line that throws.
        /// Lines before it have already gone through Insert, and nothing in this method undoes
        /// them. The reflection types, detailsView and response must be set up before this is
        /// called.
        /// </summary>
        public void EnterItems(OrderEntry ImportedOrder)
        {
            // These strings are reassigned for every detail line, so no value carries over from
            // one line to the next.
            string task, ProductCode, Quantity, UnitName, UnitPrice, LineDiscount, Quote, PriceList, Price, Tax, PricesIncTax;

            // The counter starts at 0 and is raised right after each LINENUM is written, so three
            // detail lines get line numbers 0, 1 and 2.
            int iLineNum = 0;

            foreach (Detail orderItem in ImportedOrder.OrderDetails)
            {
                // RecordCreate is looked up by the exact signature taking one typeViewRecordCreate
                // argument. The lookup gives the same result on every pass of the loop.
                MethodInfo method = typeView.GetMethod("RecordCreate", new Type[] { typeViewRecordCreate });
                if (method == null)
                {
                    throw new Exception("RecordCreate method not found for View type.");
                }
                task = "GETTING LINE ITEM FIELDS";
                Console.WriteLine("Task: " + task);

                // Holds the single argument for RecordCreate. If no enum field named NoInsert is
                // found, the slot stays null and is passed as it is.
                object[] parameters = new object[1];
                // Get sage300 Automation proxy object field parameters
                foreach (FieldInfo info in typeViewRecordCreate.GetFields())
                {
                    if (info.FieldType.IsEnum && info.Name == "NoInsert")
                    {
                        // Takes the raw constant value of the NoInsert enum member as the argument
                        // for RecordCreate.
                        parameters[0] = info.GetRawConstantValue();
                    }
                }
                
                // Run method
                method.Invoke(detailsView, parameters);

                // The Fields collection is read once per line, after RecordCreate, and every
                // FieldByName call below goes through it.
                PropertyInfo property = typeView.GetProperty("Fields");
                if (property == null)
                {
                    throw new Exception("Fields property not found for View type.");
                }
                dynamic fields = property.GetValue(detailsView);

                // Get FieldByName method from the details view fields
                MethodInfo fieldByNameMethod = typeViewFields.GetMethod("FieldByName", new Type[] { typeof(string) });
                if (fieldByNameMethod == null)
                {
                    throw new Exception("FieldByName method not found for ViewField type.");
                }

                //
                // LINENUM is a required field when inserting a line item.
                // If you are using more than two lines items, make sure you increment the line number for each line item.
                //
                MethodInfo fieldSetValueMethod = typeViewField.GetMethod("SetValue", new Type[] { typeof(int), typeof(bool) });
                // This single SetValue MethodInfo is used for every field write in the loop. The
                // second argument is always false.
                if (fieldSetValueMethod == null)
                {
                    throw new Exception("SetValue method not found for ViewField type.");
                }
                task = "LINENUM";
                Console.WriteLine("Task: " + task);
                // LINENUM is written first, before any other field of the new record.
                object[] fieldByNameEntryLINENUMParameters = { "LINENUM" };
                object fieldByNameEntryLINENUM = fieldByNameMethod.Invoke(fields, fieldByNameEntryLINENUMParameters);
                object[] fieldByNameValueLINENUM = { iLineNum, false }; //LINENUM with incremented line number varialbe
                fieldSetValueMethod.Invoke(fieldByNameEntryLINENUM, fieldByNameValueLINENUM);
                iLineNum++;

                task = "ASSIGNING ATTRIBUTE VALUES";
                Console.WriteLine("Task: " + task);

                // Plain copies of the detail's string values. They are tested or parsed below, and
                // none is trimmed.
                ProductCode = orderItem.ProductCode;
                Quantity = orderItem.Quantity;
                UnitName = orderItem.UnitName;
                UnitPrice = orderItem.UnitPrice;
                LineDiscount = orderItem.LineDiscount;
                Quote = orderItem.Quote;
                PriceList = orderItem.PriceList;
                Price = orderItem.Price;
                Tax = orderItem.Tax;
                PricesIncTax = orderItem.PricesIncTax;

                //
                // Product code is a required field.
                //
                task = "ITEM";
                Console.WriteLine("Task: " + task);
                object[] fieldByNameEntryITEMIDParameters = { "ITEM" };
                object fieldByNameEntryITEMID = fieldByNameMethod.Invoke(fields, fieldByNameEntryITEMIDParameters);
                object[] fieldByNameValueITEMID = { ProductCode, false };
                try
                {
                    // The item is set before the process command, quantity and prices, so those
                    // later fields apply to this product.
                    fieldSetValueMethod.Invoke(fieldByNameEntryITEMID, fieldByNameValueITEMID);
                }
                catch (Exception ItemFieldSetError)
                {
                    // The view's last return code is read right after the failure and is stored
                    // unchanged in response.responseErrorCode. The product code is passed in so
                    // the error text names the item that failed.
                    dynamic lastError = getLastReturnCode.Invoke(detailsView, null);
                    string errorString = GetErrorString(lastError, ProductCode, "Failed on product set function.", "INNER EXCEPTION: " + ItemFieldSetError.InnerException.ToString()
                    + "\nMESSAGE: " + ItemFieldSetError.Message.ToString()
                    + "\nSOURCE: " + ItemFieldSetError.Source.ToString()
                    + "\nBASE EXCEPTION: " + ItemFieldSetError.GetBaseException().ToString());

                    response.messageReceivedFromERP = "Skynamo order #" + response.skynamoDocumentNumber + " failed to import into Sage 300.";
                    response.responseErrorCode = lastError;
                    response.responseErrorMessage = errorString;
                    response.erpStatusForSubmittedDocument = false;
                    throw ItemFieldSetError;
                }

                //
                // Process commands on item header lines
                //
                task = "PROCESSCMD";
                Console.WriteLine("Task: " + task);
                object[] fieldByNameEntryPROCESSCMDParameters = { "PROCESSCMD" };
                object fieldByNameEntryPROCESSCMD = fieldByNameMethod.Invoke(fields, fieldByNameEntryPROCESSCMDParameters);
                // PROCESSCMD is set to the string "1" on every line, directly after the item.
                object[] fieldByNameValuePROCESSCMD = { "1", false };
                fieldSetValueMethod.Invoke(fieldByNameEntryPROCESSCMD, fieldByNameValuePROCESSCMD);

                //
                // Set quantity ordered
                //
                task = "QTYORDERED";
                Console.WriteLine("Task: " + task);
                int iQuantity;
                // Quantity must be a whole number. A value like "2.5" or an empty value fails the
                // order.
                if (int.TryParse(Quantity, out iQuantity))
                {
                    object[] fieldByNameEntryQTYORDEREDParameters = { "QTYORDERED" };
                    object fieldByNameEntryQTYORDERED = fieldByNameMethod.Invoke(fields, fieldByNameEntryQTYORDEREDParameters);
                    object[] fieldByNameValueQTYORDERED = { iQuantity, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryQTYORDERED, fieldByNameValueQTYORDERED);

                }
                else
                {
                    // This path sets only the failure flag, not an error code or message on the
                    // response, and then throws with the bad value in the text.
                    Console.WriteLine("Invalid input for Quantity");
                    response.erpStatusForSubmittedDocument = false;
                    throw new Exception("Invalid input for Quantity: " + Quantity);
                }

                //
                // Set order unit
                //
                task = "ORDUNIT";
                Console.WriteLine("Task: " + task);
                // ORDUNIT and BASEUNIT both receive the same UnitName, and both are skipped when
                // it is null or empty.
                if (UnitName != "" && UnitName != null)
                {
                    object[] fieldByNameEntryORDUNITParameters = { "ORDUNIT" };
                    object fieldByNameEntryORDUNIT = fieldByNameMethod.Invoke(fields, fieldByNameEntryORDUNITParameters);
                    object[] fieldByNameValueORDUNIT = { UnitName, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryORDUNIT, fieldByNameValueORDUNIT);
                }

                //
                // Set base unit
                //
                task = "BASEUNIT";
                Console.WriteLine("Task: " + task);
                if (UnitName != "" && UnitName != null)
                {
                    object[] fieldByNameEntryBASEUNITParameters = { "BASEUNIT" };
                    object fieldByNameEntryBASEUNIT = fieldByNameMethod.Invoke(fields, fieldByNameEntryBASEUNITParameters);
                    object[] fieldByNameValueBASEUNIT = { UnitName, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryBASEUNIT, fieldByNameValueBASEUNIT);
                }

                //
                // Set unit price
                //
                task = "UNITPRICE";
                Console.WriteLine("Task: " + task);
                // UnitPrice is passed as the raw string without parsing. An empty or null value
                // leaves the view's own price in place.
                if (UnitPrice != "" && UnitPrice != null)
                {
                    object[] fieldByNameEntryUNITPRICEParameters = { "UNITPRICE" };
                    object fieldByNameEntryUNITPRICE = fieldByNameMethod.Invoke(fields, fieldByNameEntryUNITPRICEParameters);
                    object[] fieldByNameValueUNITPRICE = { UnitPrice, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryUNITPRICE, fieldByNameValueUNITPRICE);
                }

                //
                // Set optional assigned quote (quote to order logic)
                //
                task = "QUONUMBER";
                Console.WriteLine("Task: " + task);
                // The quote number is written only when present. Otherwise the field keeps
                // whatever RecordCreate gave it.
                if (Quote != "" && Quote != null)
                {
                    object[] fieldByNameEntryQUONUMBERParameters = { "QUONUMBER" };
                    object fieldByNameEntryQUONUMBER = fieldByNameMethod.Invoke(fields, fieldByNameEntryQUONUMBERParameters);
                    object[] fieldByNameValueQUONUMBER = { Quote, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryQUONUMBER, fieldByNameValueQUONUMBER);
                }

                //
                // Set optional price list
                //
                task = "PRICELIST";
                Console.WriteLine("Task: " + task);
                // The price list is optional in the same way: it is skipped when null or empty.
                if (PriceList != "" && PriceList != null)
                {
                    object[] fieldByNameEntryPRICELISTParameters = { "PRICELIST" };
                    object fieldByNameEntryPRICELIST = fieldByNameMethod.Invoke(fields, fieldByNameEntryPRICELISTParameters);
                    object[] fieldByNameValuePRICELIST = { PriceList, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryPRICELIST, fieldByNameValuePRICELIST);
                }

                //
                // Insert the line item fields into the table
                //
                task = "INSERTING ORDER DETAILS";
                Console.WriteLine("Task: " + task);
                // Insert takes no arguments and adds the record built from the fields set above.
                // Any field change after this point needs Update to take effect.
                MethodInfo insertMethod = typeView.GetMethod("Insert", new Type[0]);
                if (insertMethod == null)
                {
                    throw new Exception("Insert method not found for View type.");
                }
                try
                {
                    insertMethod.Invoke(detailsView, null);
                }
                catch (Exception InsertEntryError)
                {
                    dynamic lastError = getLastReturnCode.Invoke(detailsView, null);
                    // Unlike the item error, this passes the return code's own text in place of
                    // the product code.
                    string errorString = GetErrorString(lastError, lastError.ToString(), "Failed on line detail insert", "INNER EXCEPTION: " + InsertEntryError.InnerException.ToString()
                    + "\nMESSAGE: " + InsertEntryError.Message.ToString()
                    + "\nSOURCE: " + InsertEntryError.Source.ToString()
                    + "\nBASE EXCEPTION: " + InsertEntryError.GetBaseException().ToString());
                    response.messageReceivedFromERP = "Skynamo order #" + response.skynamoDocumentNumber + " failed to import into Sage 300.";
                    response.responseErrorCode = lastError;
                    response.responseErrorMessage = errorString;
                    response.erpStatusForSubmittedDocument = false;
                    throw InsertEntryError;
                }

                //
                // Line Discount
                //
                task = "ADDING ORDER LINE DISCOUNTS";
                Console.WriteLine("Task: " + task);
                // The discount is applied only after the insert, so the view has already worked
                // out the line's price before DISCPER changes it.
                if (LineDiscount != "" && LineDiscount != null)
                {
                    float fLineDiscount;
                    // Text that does not parse, such as "10%", fails the order.
                    if (!float.TryParse(LineDiscount, out fLineDiscount))
                    {
                        response.erpStatusForSubmittedDocument = false;
                        throw new Exception("Invalid input for Line discount percentage: " + LineDiscount);
                    }
                    object[] fieldByNameEntryDISCPERParameters = { "DISCPER" };
                    object fieldByNameEntryDISCPER = fieldByNameMethod.Invoke(fields, fieldByNameEntryDISCPERParameters);
                    object[] fieldByNameValueDISCPER = { fLineDiscount, false };
                    // DISCPER receives the float value here, while the reconciliation below writes
                    // a decimal percentage to the same field.
                    fieldSetValueMethod.Invoke(fieldByNameEntryDISCPER, fieldByNameValueDISCPER);

                    //
                    // Apply updates
                    //
                    MethodInfo updateMethod = typeView.GetMethod("Update", new Type[0]);
                    if (updateMethod == null)
                    {
                        throw new Exception("Update method not found for View type.");
                    }
                    try
                    {
                        // This Update saves the discount, so the DISORDMISC total read below
                        // already reflects it.
                        updateMethod.Invoke(detailsView, null);
                    }
                    catch (Exception UpdateEntryError)
                    {
                        dynamic lastError = getLastReturnCode.Invoke(detailsView, null);
                        string errorString = GetErrorString(lastError, lastError.ToString(), "Failed on details update for discount.", "INNER EXCEPTION: " + UpdateEntryError.InnerException.ToString()
                        + "\nMESSAGE: " + UpdateEntryError.Message.ToString()
                        + "\nSOURCE: " + UpdateEntryError.Source.ToString()
                        + "\nBASE EXCEPTION: " + UpdateEntryError.GetBaseException().ToString());
                        response.messageReceivedFromERP = "Skynamo order #" + response.skynamoDocumentNumber + " failed to import into Sage 300.";
                        response.responseErrorCode = lastError;
                        response.responseErrorMessage = errorString;
                        response.erpStatusForSubmittedDocument = false;
                        throw UpdateEntryError;
                    }
                }

                //
                // Set order line total and check if change is needed
                //
                task = "ADDING ORDER TOTAL PRICE";
                Console.WriteLine("Task: " + task);

                // Price is the expected line total. When it is null or empty, no reconciliation
                // happens and the line keeps whatever totals the view computed.
                if (Price != "" && Price != null)
                {
                    object[] fieldByNameEntryDISORDMISCParameter = { "DISORDMISC" };
                    object fieldByNameEntryDISORDMISC = fieldByNameMethod.Invoke(fields, fieldByNameEntryDISORDMISCParameter);
                    PropertyInfo valueProperty = typeViewField.GetProperty("Value");
                    if (valueProperty == null)
                    {
                        throw new Exception("Value property not found for ViewField type.");
                    }
                    // Reads the DISORDMISC value as the view has it now, after Insert and any
                    // discount Update, and parses it through its text form.
                    dynamic currencyValue = valueProperty.GetValue(fieldByNameEntryDISORDMISC);
                    
                    decimal sage300LineTotal;
                    sage300LineTotal = 0;
                    // The result of TryParse is ignored. When the text does not parse, the out
                    // value is 0, which the comparison below then uses.
                    decimal.TryParse(currencyValue.ToString(), out sage300LineTotal);
                    
                    decimal skynamoLineTotal;
                    // A Price that does not parse fails the order.
                    if (!decimal.TryParse(Price, out skynamoLineTotal))
                    {
                        response.erpStatusForSubmittedDocument = false;
                        throw new Exception("Invalid input for Price: " + Price);
                    }

                    // Totals are compared after rounding each to a whole number, so differences
                    // under half a unit on either side are ignored. For example 99.60 and 100.40
                    // both round to 100 and count as equal. An ERP total that fails to parse stays
                    // 0 and is compared as 0.
                    if (Math.Round(skynamoLineTotal) != Math.Round(sage300LineTotal))
                    {
                        // The warning is set whenever the rounded totals differ, even when the
                        // code that follows brings them back in line. A later line that also
                        // differs overwrites it.
                        response.responseWarningMessage = "Sage line total do not match Skynamo order line total. Check line discount percentage provided. Skynamo order line total is " + Price + ". Sage 300 populated order line total is " + sage300LineTotal.ToString();
                        decimal LineDiscountPercentage = 0;
                        if (sage300LineTotal > 0)
                        {
                            // The needed discount is the share by which the ERP total exceeds the
                            // expected total, rounded to 4 places. For example, an ERP total of
                            // 200 and an expected 150 give (50 / 200) × 100 = 25.0000. With an
                            // expected 250 the result is −25, which fails the > 0 test. A total of
                            // 0 or less leaves the percentage at 0.
                            LineDiscountPercentage = Decimal.Round(((sage300LineTotal - skynamoLineTotal) / sage300LineTotal) * 100, 4);
                        }
                        // alwaysOverwrite is compared with the exact string "False", which is case
                        // sensitive, so "false" or any other value takes the override branch. A
                        // positive percentage under "False" writes DISCPER. Any other case,
                        // including an expected total above the ERP total, turns on PRICEOVER and
                        // sets the price instead.
                        if (LineDiscountPercentage > 0 && alwaysOverwrite == "False")
                        {
                            task = "DISCPER";
                            Console.WriteLine("Task: " + task);
                            object[] fieldByNameEntryDISCPERParameters1 = { "DISCPER" };
                            object fieldByNameEntryDISCPER1 = fieldByNameMethod.Invoke(fields, fieldByNameEntryDISCPERParameters1);
                            object[] fieldByNameValueDISCPER1 = { LineDiscountPercentage, false };
                            fieldSetValueMethod.Invoke(fieldByNameEntryDISCPER1, fieldByNameValueDISCPER1);
                        }
                        else
                        {
                            task = "PRICEOVER";
                            Console.WriteLine("Task: " + task);
                            object[] fieldByNameEntryPRICEOVERParameters = { "PRICEOVER" };
                            object fieldByNameEntryPRICEOVER = fieldByNameMethod.Invoke(fields, fieldByNameEntryPRICEOVERParameters);
                            // PRICEOVER is set to 1 before PRIUNTPRC, so the unit price written
                            // next is treated as an override by the view.
                            object[] fieldByNameValuePRICEOVER = { 1, false };
                            fieldSetValueMethod.Invoke(fieldByNameEntryPRICEOVER, fieldByNameValuePRICEOVER);

                            task = "PRIUNTPRC";
                            Console.WriteLine("Task: " + task);
                            object[] fieldByNameEntryPRIUNTPRCParameters = { "PRIUNTPRC" };
                            object fieldByNameEntryPRIUNTPRC = fieldByNameMethod.Invoke(fields, fieldByNameEntryPRIUNTPRCParameters);
                            // Writes the same raw UnitPrice string that was given to UNITPRICE
                            // earlier.
                            object[] fieldByNameValuePRIUNTPRC = { UnitPrice, false };
                            fieldSetValueMethod.Invoke(fieldByNameEntryPRIUNTPRC, fieldByNameValuePRIUNTPRC);
                            
                        }

                        
                        // One Update saves whichever branch ran, either the new DISCPER or the
                        // PRICEOVER and PRIUNTPRC pair.
                        MethodInfo updateMethod = typeView.GetMethod("Update", new Type[0]);
                        if (updateMethod == null)
                        {
                            throw new Exception("Update method not found for View type.");
                        }
                        try
                        {
                            updateMethod.Invoke(detailsView, null);
                        }
                        catch (Exception UpdateEntryError)
                        {
                            dynamic lastError = getLastReturnCode.Invoke(detailsView, null);
                            // The error text says "details update" to tell this failure apart from
                            // the discount Update above.
                            string errorString = GetErrorString(lastError, lastError.ToString(), "Failed on details update.", "INNER EXCEPTION: " + UpdateEntryError.InnerException.ToString()
                            + "\nMESSAGE: " + UpdateEntryError.Message.ToString()
                            + "\nSOURCE: " + UpdateEntryError.Source.ToString()
                            + "\nBASE EXCEPTION: " + UpdateEntryError.GetBaseException().ToString());
                            response.messageReceivedFromERP = "Skynamo order #" + response.skynamoDocumentNumber + " failed to import into Sage 300.";
                            response.responseErrorCode = lastError;
                            response.responseErrorMessage = errorString;
                            response.erpStatusForSubmittedDocument = false;
                            throw UpdateEntryError;
                        }
                    }
                }
            }
        }
    }
}
