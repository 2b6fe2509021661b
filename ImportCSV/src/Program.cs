/*
 * Imports orders from CSV files: it reads folder paths and credentials from the app config, opens
 * one session through OESage300, and feeds each .csv file in the source folder through OrderEntry
 * to create an order. Header and detail rows are both loaded from the same file before the order
 * is submitted. The file is then moved to a success or failure folder, with a JSON dump of
 * oesage300.response written beside it. Command-line switches add help text, a one-order limit and
 * a pause between files.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;

using System.Threading;
using System.Configuration;
using Newtonsoft.Json;

namespace ImportCSV
{
    class Program
    {
        static void Main(string[] args)
        {
            // Printing help does not end the run, so other switches on the same command line are
            // still acted on.
            if (args.Contains("/h"))
            {
                Console.WriteLine("/Order runs the command to import orders:\n" +
                    "To import order files into Sage 300:\n" +
                    "Define the following in the config file:\n" +
                    "Sage 300 Username\n" +
                    "Sage 300 Password\n" +
                    "Sage 300 Database name\n" +
                    "Delimiter\n" +
                    "File location to search for new orders\n" +
                    "File location to move succesful imports to\n" +
                    "File location to move failed imports to\n" +
                    "Version of Sage300 Installed. 2021 = 68, 2020 = 67, etc.\n"
                    );

            }

            // Only these four exact spellings start the import; the match is case-sensitive, so
            // "/ORDER" does nothing.
            if (args.Contains("/Order") || args.Contains("/order") || args.Contains("/Orders") || args.Contains("/orders"))
            {
                OESage300 oesage300 = new OESage300();

                // Each key must match the config file exactly; a missing key yields null.
                string fileLocation = ConfigurationManager.AppSettings["fileLocation"];
                string userName = ConfigurationManager.AppSettings["username"];
                string password = ConfigurationManager.AppSettings["password"];
                string database = ConfigurationManager.AppSettings["database"];
                string importedFileLocation = ConfigurationManager.AppSettings["succesfullyImportedFileLocation"];
                string failedFileLocation = ConfigurationManager.AppSettings["failedImportedFileLocation"];

                // Lists only the top level of the folder, and includes files of any extension.
                string[] filePaths = Directory.GetFiles(fileLocation);

                // Non-csv files count here too, so a folder holding only such files still starts
                // and disposes a session.
                bool filesFound = filePaths.Length > 0;


                if (filesFound)
                {
                    //Session section
                    Console.WriteLine("Attempting to start the session.");
                    oesage300.StartSession(userName, password, database);
                    Console.WriteLine("Success!");

                    foreach (var filepath in filePaths)
                    {
                        // The comparison is ordinal and case-sensitive, so "order.CSV" is skipped
                        // and left in place.
                        if (Path.GetExtension(filepath) == ".csv")
                        {
                            try
                            {
                                // Clearing the response keeps the previous order's result out of
                                // this file's log.
                                oesage300.response = null;
                                // A fresh OrderEntry per file means header and detail rows never
                                // carry over between files.
                                OrderEntry orderEntry = new OrderEntry();

                                Console.WriteLine("Loading header detail!");

                                orderEntry.ImportHeaderFromCsv(filepath);

                                Console.WriteLine("Loading line detail!");

                                orderEntry.ImportDetailFromCsv(filepath);

                                oesage300.NewSage300Order(orderEntry, userName);

                                // The move happens before the log is written, so a failed log
                                // write sends an already imported file through the catch block,
                                // which then leaves it where it is.
                                File.Move(filepath, Path.Combine(importedFileLocation, Path.GetFileName(filepath)));

                                string output = JsonConvert.SerializeObject(oesage300.response, Formatting.Indented);

                                // The log name appends "Results.txt" to the full file name, so
                                // "a.csv" produces "a.csvResults.txt".
                                System.IO.File.WriteAllText(importedFileLocation + "\\" + Path.GetFileName(filepath) + "Results.txt", output);

                            }
                            catch (Exception e)
                            {
                                try
                                {
                                    // The file may already sit in the imported folder if the
                                    // failure came after the move, so it is only moved when still
                                    // present.
                                    if (File.Exists(filepath))
                                        File.Move(filepath, Path.Combine(failedFileLocation, Path.GetFileName(filepath)));

                                    // The response is null if this order failed before the call
                                    // that sets it.
                                    string output = JsonConvert.SerializeObject(oesage300.response, Formatting.Indented);

                                    // The exception text follows the JSON after three blank lines,
                                    // in a file named like "a.csvError.txt".
                                    System.IO.File.WriteAllText(failedFileLocation + "\\" + Path.GetFileName(filepath) + "Error.txt", output + "\n\n\n" + e.ToString());


                                }
                                catch (Exception e2)
                                {
                                    Console.WriteLine("Order Entry failed. Failed to write log file");
                                    // Rethrowing ends the run, so the remaining files in the
                                    // folder are not processed.
                                    throw e2;
                                }
                            }
                        }
                        // Checked after every csv file, so with this switch the run stops after the
                        // first order; files skipped for their extension don't count.
                        if (args.Contains("/singleorderperrun") && Path.GetExtension(filepath) == ".csv")
                        {
                            // Leaves the loop; the session is disposed below.
                            break;
                        }
                        // This check sits outside the csv branch, so the 90000 ms (90 second)
                        // pause also follows every skipped non-csv file.
                        if (args.Contains("/adddelay"))
                        {
                            Thread.Sleep(90000);
                        }
                    }

                    // Dispose is looked up by reflection on the session type held by OESage300, so
                    // the session is only released after the loop finishes; a failed log write skips it.
                    MethodInfo method = oesage300.typeSession.GetMethod("Dispose", new Type[0]);
                    // An empty Type array restricts the lookup to a public Dispose that takes no
                    // parameters.
                    if (method == null)
                        throw new Exception("Dispose method not found for Session type.");
                    method.Invoke(oesage300.sessionOE, null);

                }
            }
        }
    }


}
