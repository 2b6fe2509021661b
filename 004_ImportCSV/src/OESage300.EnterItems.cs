using System;
using System.Reflection;

namespace ImportCSV
{
    partial class OESage300
    {
        public void EnterItems(OrderEntry ImportedOrder)
        {
            string Task, ProductCode, Quantity, UnitName, UnitPrice, LineDiscount, Quote, PriceList, Price, Tax, PricesIncTax;

            // Line numbers start at 0 and go up by one for each detail line, so the first line is
            // sent with LINENUM 0.
            int iLineNum = 0;

            foreach (Detail OrderItems in ImportedOrder.OrderDetails)
            {
                Task = "";
                MethodInfo method = typeView.GetMethod("RecordCreate", new Type[] { typeViewRecordCreate });
                if (method == null)
                {
                    throw new Exception("RecordCreate method not found for View type.");
                }
                Task = "GETTING LINE ITEM FIELDS";
                Console.WriteLine("Task: " + Task);

                object[] parameters = new object[1];
                // Get sage300 Automation proxy object field parameters
                foreach (FieldInfo info in typeViewRecordCreate.GetFields())
                {
                    if (info.FieldType.IsEnum && info.Name == "NoInsert")
                    {
                        // The raw value of the NoInsert enum member is passed to RecordCreate. If
                        // the type has no such member, parameters[0] stays null and the call goes
                        // ahead with null.
                        parameters[0] = info.GetRawConstantValue();
                    }
                }
                
                // Run method
                method.Invoke(detailsView, parameters);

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
                if (fieldSetValueMethod == null)
                {
                    throw new Exception("SetValue method not found for ViewField type.");
                }
                Task = "LINENUM";
                Console.WriteLine("Task: " + Task);
                object[] fieldByNameEntryLINENUMParameters = { "LINENUM" };
                object fieldByNameEntryLINENUM = fieldByNameMethod.Invoke(fields, fieldByNameEntryLINENUMParameters);
                object[] fieldByNameValueinsert1 = { iLineNum, false }; //LINENUM with incremented line number varialbe
                fieldSetValueMethod.Invoke(fieldByNameEntryLINENUM, fieldByNameValueinsert1);
                iLineNum++;

                Task = "ASSIGNING ATTRIBUTE VALUES";
                Console.WriteLine("Task: " + Task);

                ProductCode = OrderItems.ProductCode;
                Quantity = OrderItems.Quantity;
                UnitName = OrderItems.UnitName;
                UnitPrice = OrderItems.UnitPrice;
                LineDiscount = OrderItems.LineDiscount;
                Quote = OrderItems.Quote;
                PriceList = OrderItems.PriceList;
                Price = OrderItems.Price;
                Tax = OrderItems.Tax;
                PricesIncTax = OrderItems.PricesIncTax;

                //
                // Product code is a required field.
                //
                Task = "ITEM";
                Console.WriteLine("Task: " + Task);
                object[] fieldByNameEntryITEMIDParameters = { "ITEM" };
                object fieldByNameEntryITEMID = fieldByNameMethod.Invoke(fields, fieldByNameEntryITEMIDParameters);
                object[] fieldByNameValueinsert2 = { ProductCode, false };
                try
                {
                    fieldSetValueMethod.Invoke(fieldByNameEntryITEMID, fieldByNameValueinsert2);
                }
                catch (Exception InsertEntryQUOFieldSetE)
                {
                    dynamic LastReturnCode1 = getLastReturnCode.Invoke(detailsView, null);
                    // These catch blocks record the failure in the shared response and then
                    // rethrow, so the first failing line stops the whole order and the lines after
                    // it are not processed. The message is built from InnerException and Source,
                    // so an exception without either will itself throw a NullReferenceException
                    // before the response is filled.
                    string ErrorMsg1 = GetErrorString(LastReturnCode1, ProductCode, "Failed on product set function.", "INNER EXCEPTION: " + InsertEntryQUOFieldSetE.InnerException.ToString()
                    + "\nMESSAGE: " + InsertEntryQUOFieldSetE.Message.ToString()
                    + "\nSOURCE: " + InsertEntryQUOFieldSetE.Source.ToString()
                    + "\nBASE EXCEPTION: " + InsertEntryQUOFieldSetE.GetBaseException().ToString());

                    // All failure paths write the same summary text. Only the error code and
                    // message tell which step failed.
                    response.messageReceivedFromERP = "Skynamo order #" + response.skynamoDocumentNumber + " failed to import into Sage 300.";
                    response.responseErrorCode = LastReturnCode1;
                    response.responseErrorMessage = ErrorMsg1;
                    response.erpStatusForSubmittedDocument = false;
                    throw InsertEntryQUOFieldSetE;
                }

                //
                // Process commands on item header lines
                //
                Task = "PROCESSCMD";
                Console.WriteLine("Task: " + Task);
                object[] fieldByNameEntryPROCESSCMDParameters = { "PROCESSCMD" };
                object fieldByNameEntryPROCESSCMD = fieldByNameMethod.Invoke(fields, fieldByNameEntryPROCESSCMDParameters);
                // PROCESSCMD is set right after ITEM and before the quantity, units and prices.
                // The remaining fields are set on the line after this command is processed.
                object[] fieldByNameValueinsert3 = { "1", false };
                fieldSetValueMethod.Invoke(fieldByNameEntryPROCESSCMD, fieldByNameValueinsert3);

                //
                // Set quantity ordered
                //
                Task = "QTYORDERED";
                Console.WriteLine("Task: " + Task);
                int iQuantity;
                // Quantity must be a whole number. A value like "2.5" or an empty value fails the
                // order.
                if (int.TryParse(Quantity, out iQuantity))
                {
                    object[] fieldByNameEntryQTYORDEREDParameters = { "QTYORDERED" };
                    object fieldByNameEntryQTYORDERED = fieldByNameMethod.Invoke(fields, fieldByNameEntryQTYORDEREDParameters);
                    object[] fieldByNameValueinsert5 = { iQuantity, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryQTYORDERED, fieldByNameValueinsert5);

                }
                else
                {
                    Console.WriteLine("Invalid input for Quantity");
                    response.erpStatusForSubmittedDocument = false;
                    throw new Exception("Invalid input for Quantity: " + Quantity);
                }

                //
                // Set order unit
                //
                Task = "ORDUNIT";
                Console.WriteLine("Task: " + Task);
                // ORDUNIT and BASEUNIT are both given the same UnitName, and both are skipped when
                // it is empty.
                if (UnitName != "" && UnitName != null)
                {
                    object[] fieldByNameEntryORDUNITParameters = { "ORDUNIT" };
                    object fieldByNameEntryORDUNIT = fieldByNameMethod.Invoke(fields, fieldByNameEntryORDUNITParameters);
                    object[] fieldByNameValueinsert7 = { UnitName, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryORDUNIT, fieldByNameValueinsert7);
                }

                //
                // Set base unit
                //
                Task = "BASEUNIT";
                Console.WriteLine("Task: " + Task);
                if (UnitName != "" && UnitName != null)
                {
                    object[] fieldByNameEntryBASEUNITParameters = { "BASEUNIT" };
                    object fieldByNameEntryBASEUNIT = fieldByNameMethod.Invoke(fields, fieldByNameEntryBASEUNITParameters);
                    object[] fieldByNameValueinsert8 = { UnitName, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryBASEUNIT, fieldByNameValueinsert8);
                }

                //
                // Set unit price
                //
                Task = "UNITPRICE";
                Console.WriteLine("Task: " + Task);
                if (UnitPrice != "" && UnitPrice != null)
                {
                    object[] fieldByNameEntryUNITPRICEParameters = { "UNITPRICE" };
                    object fieldByNameEntryUNITPRICE = fieldByNameMethod.Invoke(fields, fieldByNameEntryUNITPRICEParameters);
                    // UNITPRICE is passed as the raw string, so how the text is read is left to
                    // the view field.
                    object[] fieldByNameValueinsert9 = { UnitPrice, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryUNITPRICE, fieldByNameValueinsert9);
                }

                //
                // Set optional assigned quote (quote to order logic)
                //
                Task = "QUONUMBER";
                Console.WriteLine("Task: " + Task);
                // Quote and price list are set only when provided. They are set after the unit
                // price, so they may change the price the ERP computes for the line.
                if (Quote != "" && Quote != null)
                {
                    object[] fieldByNameEntryQUONUMBERParameters = { "QUONUMBER" };
                    object fieldByNameEntryQUONUMBER = fieldByNameMethod.Invoke(fields, fieldByNameEntryQUONUMBERParameters);
                    object[] fieldByNameValueinsert10 = { Quote, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryQUONUMBER, fieldByNameValueinsert10);
                }

                //
                // Set optional price list
                //
                Task = "PRICELIST";
                Console.WriteLine("Task: " + Task);
                if (PriceList != "" && PriceList != null)
                {
                    object[] fieldByNameEntryPRICELISTParameters = { "PRICELIST" };
                    object fieldByNameEntryPRICELIST = fieldByNameMethod.Invoke(fields, fieldByNameEntryPRICELISTParameters);
                    object[] fieldByNameValueinsert4 = { PriceList, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryPRICELIST, fieldByNameValueinsert4);
                }

                //
                // Insert the line item fields into the table
                //
                Task = "INSERTING ORDER DETAILS";
                Console.WriteLine("Task: " + Task);
                MethodInfo InsertMethod1 = typeView.GetMethod("Insert", new Type[0]);
                if (InsertMethod1 == null)
                {
                    throw new Exception("Insert method not found for View type.");
                }
                try
                {
                    // Inserting commits the line fields set above. The discount and total checks
                    // that follow change the already inserted line through Update.
                    InsertMethod1.Invoke(detailsView, null);
                }
                catch (Exception InsertEntryError)
                {
                    dynamic LastReturnCode2 = getLastReturnCode.Invoke(detailsView, null);
                    string ErrorMsg2 = GetErrorString(LastReturnCode2, LastReturnCode2.ToString(), "Failed on line detail insert", "INNER EXCEPTION: " + InsertEntryError.InnerException.ToString()
                    + "\nMESSAGE: " + InsertEntryError.Message.ToString()
                    + "\nSOURCE: " + InsertEntryError.Source.ToString()
                    + "\nBASE EXCEPTION: " + InsertEntryError.GetBaseException().ToString());
                    response.messageReceivedFromERP = "Skynamo order #" + response.skynamoDocumentNumber + " failed to import into Sage 300.";
                    response.responseErrorCode = LastReturnCode2;
                    response.responseErrorMessage = ErrorMsg2;
                    response.erpStatusForSubmittedDocument = false;
                    throw InsertEntryError;
                }

                //
                // Line Discount
                //
                Task = "ADDING ORDER LINE DISCOUNTS";
                Console.WriteLine("Task: " + Task);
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
                    object[] fieldByNameValueinsert11 = { fLineDiscount, false };
                    fieldSetValueMethod.Invoke(fieldByNameEntryDISCPER, fieldByNameValueinsert11);

                    //
                    // Apply updates
                    //
                    MethodInfo UpdateMethod2 = typeView.GetMethod("Update", new Type[0]);
                    if (UpdateMethod2 == null)
                    {
                        throw new Exception("Update method not found for View type.");
                    }
                    try
                    {
                        UpdateMethod2.Invoke(detailsView, null);
                    }
                    catch (Exception InsertEntryError)
                    {
                        dynamic LastReturnCode3 = getLastReturnCode.Invoke(detailsView, null);
                        string ErrorMsg3 = GetErrorString(LastReturnCode3, LastReturnCode3.ToString(), "Failed on details update for discount.", "INNER EXCEPTION: " + InsertEntryError.InnerException.ToString()
                        + "\nMESSAGE: " + InsertEntryError.Message.ToString()
                        + "\nSOURCE: " + InsertEntryError.Source.ToString()
                        + "\nBASE EXCEPTION: " + InsertEntryError.GetBaseException().ToString());
                        response.messageReceivedFromERP = "Skynamo order #" + response.skynamoDocumentNumber + " failed to import into Sage 300.";
                        response.responseErrorCode = LastReturnCode3;
                        response.responseErrorMessage = ErrorMsg3;
                        response.erpStatusForSubmittedDocument = false;
                        throw InsertEntryError;
                    }
                }

                //
                // Set order line total and check if change is needed
                //
                Task = "ADDING ORDER TOTAL PRICE";
                Console.WriteLine("Task: " + Task);

                // The total check runs only when a Price is supplied. Without one, the ERP's
                // computed total is accepted unchanged.
                if (Price != "" && Price != null)
                {
                    object[] fieldByNameEntryDISORDMISCParameter = { "DISORDMISC" };
                    object fieldByNameEntryDISORDMISC = fieldByNameMethod.Invoke(fields, fieldByNameEntryDISORDMISCParameter);
                    PropertyInfo currency = typeViewField.GetProperty("Value");
                    if (currency == null)
                    {
                        throw new Exception("Value property not found for ViewField type.");
                    }
                    // DISORDMISC is read after the insert and any discount update, so it holds the
                    // line total as the ERP calculated it for this line.
                    dynamic currencyValue = currency.GetValue(fieldByNameEntryDISORDMISC);
                    
                    decimal sage300LineTotal;
                    sage300LineTotal = 0;
                    // The ERP value is parsed from its string form with the current culture. If
                    // parsing fails, the total is left at 0 and the percentage calculation below
                    // is skipped.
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
                        // This warning is set whenever the rounded totals differ, even when the
                        // later update succeeds. It overwrites any warning left by an earlier
                        // line, so only the last mismatching line is reported.
                        response.responseWarningMessage = "Sage line total do not match Skynamo order line total. Check line discount percentage provided. Skynamo order line total is " + Price + ". Sage 300 populated order line total is " + sage300LineTotal.ToString();
                        decimal LineDiscountPercentage = 0;
                        if (sage300LineTotal > 0)
                        {
                            // The discount is derived from the ERP's own total rather than from
                            // the input discount. For example an ERP total of 200 and an input
                            // total of 150 give (200 - 150) / 200 * 100 = 25.0000. When the ERP
                            // total is zero or negative, the percentage stays 0, which avoids
                            // dividing by zero and sends the line to the price override branch.
                            LineDiscountPercentage = Decimal.Round(((sage300LineTotal - skynamoLineTotal) / sage300LineTotal) * 100, 4);
                        }
                        // A percentage is written only when the input total is lower than the ERP
                        // total and alwaysOverwrite is exactly the string "False". A higher input
                        // total, a zero ERP total or any other setting text falls through to the
                        // price override.
                        if (LineDiscountPercentage > 0 && alwaysOverwrite == "False")
                        {
                            Task = "DISCPER";
                            Console.WriteLine("Task: " + Task);
                            object[] fieldByNameEntryDISCPERParameters1 = { "DISCPER" };
                            object fieldByNameEntryDISCPER1 = fieldByNameMethod.Invoke(fields, fieldByNameEntryDISCPERParameters1);
                            object[] fieldByNameValueinsert12 = { LineDiscountPercentage, false };
                            fieldSetValueMethod.Invoke(fieldByNameEntryDISCPER1, fieldByNameValueinsert12);
                        }
                        else
                        {
                            Task = "PRICEOVER";
                            Console.WriteLine("Task: " + Task);
                            object[] fieldByNameEntryPRICEOVERParameters = { "PRICEOVER" };
                            object fieldByNameEntryPRICEOVER = fieldByNameMethod.Invoke(fields, fieldByNameEntryPRICEOVERParameters);
                            // PRICEOVER is set before PRIUNTPRC so that the unit price written
                            // next replaces the price the ERP computed. The unit price sent is the
                            // raw input UnitPrice, not a value derived from Price. When UnitPrice
                            // is null or empty, that value is still passed.
                            object[] fieldByNameValueinsert13 = { 1, false };
                            fieldSetValueMethod.Invoke(fieldByNameEntryPRICEOVER, fieldByNameValueinsert13);

                            Task = "PRIUNTPRC";
                            Console.WriteLine("Task: " + Task);
                            object[] fieldByNameEntryPRIUNTPRCParameters = { "PRIUNTPRC" };
                            object fieldByNameEntryPRIUNTPRC = fieldByNameMethod.Invoke(fields, fieldByNameEntryPRIUNTPRCParameters);
                            object[] fieldByNameValueinsert14 = { UnitPrice, false };
                            fieldSetValueMethod.Invoke(fieldByNameEntryPRIUNTPRC, fieldByNameValueinsert14);
                            
                        }

                        
                        // A second update is needed because the discount or override fields were
                        // set after the line was inserted.
                        MethodInfo UpdateMethod3 = typeView.GetMethod("Update", new Type[0]);
                        if (UpdateMethod3 == null)
                        {
                            throw new Exception("Update method not found for View type.");
                        }
                        try
                        {
                            UpdateMethod3.Invoke(detailsView, null);
                        }
                        catch (Exception InsertEntryError)
                        {
                            dynamic LastReturnCode4 = getLastReturnCode.Invoke(detailsView, null);
                            string ErrorMsg4 = GetErrorString(LastReturnCode4, LastReturnCode4.ToString(), "Failed on details update.", "INNER EXCEPTION: " + InsertEntryError.InnerException.ToString()
                            + "\nMESSAGE: " + InsertEntryError.Message.ToString()
                            + "\nSOURCE: " + InsertEntryError.Source.ToString()
                            + "\nBASE EXCEPTION: " + InsertEntryError.GetBaseException().ToString());
                            response.messageReceivedFromERP = "Skynamo order #" + response.skynamoDocumentNumber + " failed to import into Sage 300.";
                            response.responseErrorCode = LastReturnCode4;
                            response.responseErrorMessage = ErrorMsg4;
                            response.erpStatusForSubmittedDocument = false;
                            throw InsertEntryError;
                        }
                    }
                }
            }
        }
    }
}
