/*
 * Defines a mutable result object made of public fields and auto-properties. Its field
 * initializers give every new instance success-style defaults: the status is true, the message
 * strings are empty, and the type, version and document-type text is fixed. Callers overwrite
 * whichever values apply.
 */
using System;

namespace ImportCSV
{
    class Response
    {
        /// <summary>
        /// This is a public field rather than a property, and it starts at 0 because nothing
        /// assigns it.
        /// </summary>
        public int responseErrorCode;
        public string allocatedDocumentNumber { get; set; }
        public string skynamoDocumentNumber { get; set; }
        /// <summary>
        /// Until it is set, this holds default(DateTimeOffset), which is the minimum value at zero
        /// offset.
        /// </summary>
        public DateTimeOffset erpServerTimeStamp { get; set; }   
        public string erpUser { get; set; }    
        public string customer { get; set; }  
        
        public String erpType = "Sage 300 Accpacc";
        public string errorNotificationVersion = "1.0";
        /// <summary>
        /// This starts as true, so an instance reports success unless a caller sets it to false.
        /// </summary>
        public Boolean erpStatusForSubmittedDocument = true;
        public string messageReceivedFromERP = "";
        public string skynamoDocumentType = "order";
        public string responseErrorMessage = "";
        public string responseWarningMessage = "";
        public string failedLines = "";
     
    }
}
