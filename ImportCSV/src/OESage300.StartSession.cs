/*
 * Opens an order-entry session through reflection on externally loaded types, then opens and links
 * a set of company views. StartSession creates the session object and calls Init and Open on it,
 * gets a database link from OpenDBLink, and opens twelve views through that link by their "OE…"
 * ids. Those views are then wired together with Compose calls. The session and the first two views
 * go into instance members (sessionOE, headerView, detailsView), so typeSession, typeDbLinkType,
 * typeDbLinkFlags, typeDbLink, typeView and versionConversion must all be set before the call.
 */
using CsvHelper;
using Newtonsoft.Json;
using System;
using System.Net.Sockets;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ImportCSV
{
    internal partial class OESage300
    {
        public void StartSession(string username, string password, string companyID)
        {
            // Activator.CreateInstance needs a public parameterless constructor on typeSession,
            // and sessionOE is replaced on every call.
            sessionOE = Activator.CreateInstance(typeSession);

            // GetMethod matches this exact signature and returns null rather than throwing when no
            // public method fits, hence the check that follows.
            MethodInfo methodInit = typeSession.GetMethod("Init", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) });
            if (methodInit == null)
            {
                throw new Exception("Init method not found for Session type.");
            }
            // The strings are built from versionConversion; for a value of 62, the second and
            // fourth arguments become "OE62A" and "62A".
            object[] initParams = { "", "OE" + versionConversion.ToString() + "A", "OE0520", versionConversion.ToString() + "A" };

            methodInit.Invoke(sessionOE, initParams);

            MethodInfo methodOpen = typeSession.GetMethod("Open", new Type[] { typeof(string), typeof(string), typeof(string), typeof(DateTime), typeof(int) });
            if (methodOpen == null)
            {
                throw new Exception("Open method not found for Session type.");
            }
            // DateTime.Now is passed as the session date, so the date depends on the clock of the
            // machine running the import.
            object[] openParams = { username, password, companyID, DateTime.Now, 0 };
            methodOpen.Invoke(sessionOE, openParams);

            MethodInfo methodOpenDBLink = typeSession.GetMethod("OpenDBLink", new Type[] { typeDbLinkType, typeDbLinkFlags });
            if (methodOpenDBLink == null)
            {
                throw new Exception("OpenDBLink method not found for Session type.");
            }

            // Create an array of the object parameters
            object[] methodParams = new object[2];

            // Find the field corresponding to the desired enum value
            foreach (FieldInfo field in typeDbLinkType.GetFields())
            {
                // The loop scans every public field; if none is an enum field named "Company",
                // methodParams[0] stays null and is passed to Invoke as-is.
                if (field.FieldType.IsEnum && field.Name == "Company")
                {
                    // Get the value of the field and set it in the method params array
                    methodParams[0] = field.GetRawConstantValue();
                }
            }

            // Repeat the same steps for typeDbLinkFlags
            foreach (FieldInfo field in typeDbLinkFlags.GetFields())
            {
                // This lookup works like the one above; GetRawConstantValue yields the constant's
                // underlying value rather than a boxed enum.
                if (field.FieldType.IsEnum && field.Name == "ReadWrite")
                {
                    // Get the value of the field and set it in the method params array
                    methodParams[1] = field.GetRawConstantValue();
                }
            }

            // Invoke the method with the correct parameters
            dynamic dbLinkCompany = methodOpenDBLink.Invoke(sessionOE, methodParams);

            // Open view
            MethodInfo methodOpenView = typeDbLink.GetMethod("OpenView", new Type[] { typeof(string) });
            // OpenView is looked up on typeDbLink but invoked on whatever OpenDBLink returned, so
            // that object must be an instance of typeDbLink.
            if (methodOpenView == null)
            {
                throw new Exception("OpenView method not found for DbLink type.");
            }

            // A single argument array is reused for every OpenView call, with only its first
            // element overwritten.
            object[] viewParams = { "OE0520" };
            // Only headerView and detailsView are kept beyond this method; the other ten views are
            // locals, reachable afterwards only through the compositions built below.
            headerView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0500";
            detailsView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0999";
            dynamic docHistView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0180";
            dynamic bomView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0740";
            dynamic recurrenceView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0526";
            dynamic paymentsView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0522";
            dynamic shipmentsView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0501";
            dynamic serialsView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0503";
            dynamic observationsView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0502";
            dynamic documentsView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0508";
            dynamic lotsView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            viewParams[0] = "OE0507";
            dynamic taxCodesView = methodOpenView.Invoke(dbLinkCompany, viewParams);

            // MakeArrayType lets GetMethod find Compose by its array parameter type.
            Type viewArrayType = typeView.MakeArrayType();
            MethodInfo composeView = typeView.GetMethod("Compose", new Type[] { viewArrayType });
            if (composeView == null)
            {
                throw new Exception("Compose method not found for View type.");
            }

            // Array.CreateInstance(typeView, …) builds an array of the exact element type Compose
            // expects, which a plain object[] would not match.
            Array headerComposedViews = Array.CreateInstance(typeView, 6);
            headerComposedViews.SetValue(detailsView, 0);
            headerComposedViews.SetValue(docHistView, 1);
            headerComposedViews.SetValue(bomView, 2);
            headerComposedViews.SetValue(recurrenceView, 3);
            headerComposedViews.SetValue(paymentsView, 4);
            headerComposedViews.SetValue(shipmentsView, 5);
            // The view array is wrapped as Invoke's single argument; composeParams is reused below
            // by swapping element 0.
            object[] composeParams = new object[] { headerComposedViews };
            composeView.Invoke(headerView, composeParams);

            // The details view's first slot is the header, followed by the detail-level subviews.
            Array detailsComposedViews = Array.CreateInstance(typeView, 6);
            detailsComposedViews.SetValue(headerView, 0);
            detailsComposedViews.SetValue(serialsView, 1);
            detailsComposedViews.SetValue(observationsView, 2);
            detailsComposedViews.SetValue(documentsView, 3);
            detailsComposedViews.SetValue(lotsView, 4);
            detailsComposedViews.SetValue(taxCodesView, 5);
            composeParams[0] = detailsComposedViews;
            composeView.Invoke(detailsView, composeParams);

            // The header is composed a second time with the same six-view array, so its final
            // Compose comes after the details view's.
            composeParams[0] = headerComposedViews;
            composeView.Invoke(headerView, composeParams);

            // The view opened as "OE0180" is linked back to both the header and the details view.
            Array bomComposedViews = Array.CreateInstance(typeView, 2);
            bomComposedViews.SetValue(headerView, 0);
            bomComposedViews.SetValue(detailsView, 1);
            composeParams[0] = bomComposedViews;
            composeView.Invoke(bomView, composeParams);

            // One single-element array holding headerView serves as the Compose argument for three
            // views in turn.
            Array headerColumn = Array.CreateInstance(typeView, 1);
            headerColumn.SetValue(headerView, 0);
            composeParams[0] = headerColumn;
            composeView.Invoke(recurrenceView, composeParams);
            composeView.Invoke(paymentsView, composeParams);
            composeView.Invoke(shipmentsView, composeParams);

            // The five views composed next each get only detailsView as their parent.
            Array detailsColumn = Array.CreateInstance(typeView, 1);
            detailsColumn.SetValue(detailsView, 0);
            composeParams[0] = detailsColumn;
            composeView.Invoke(serialsView, composeParams);
            composeView.Invoke(observationsView, composeParams);
            composeView.Invoke(documentsView, composeParams);
            composeView.Invoke(lotsView, composeParams);
            composeView.Invoke(taxCodesView, composeParams);
        }
    }
}
