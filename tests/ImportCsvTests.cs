/*
 * Runs the order importer end to end as a separate Mono process and checks what it does with the
 * files it is given. Each test gets a new temporary folder holding Orders, Imported and Failed. It
 * writes CSV order files into Orders with Order, starts the program in that folder with Run, then
 * reads the result and error files the program left behind. Root is found once for all tests by
 * walking up from the test assembly, and Dispose deletes the whole working folder, results
 * included.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace RALTAZA.Tests
{
    /// <summary>
    /// Runs ImportCSV.exe from its build folder under Mono, as its users start it, on order files
    /// made in a fresh working folder.
    /// </summary>
    public class ImportCsvTests : IDisposable
    {
        /// <summary>
        /// Header row that Order writes first in every file; data rows must give their 24 fields in
        /// this order.
        /// </summary>
        const string Columns = "ID,Order number,Order description,Date,Customer master code,Customer branch code,Reference,PO number,Delivery date,Rep code,Warehouse code,Discount,Comment,Ship date,Product code,Quantity,Unit name,Unit price,Line discount percentage,Quote,Price list,Price,Tax,Prices include tax";

        static readonly string Root = FindRoot();
        /// <summary>
        /// A new GUID for each test keeps separate runs, and tests running in parallel, from
        /// sharing folders.
        /// </summary>
        readonly string _work = Path.Combine(Path.GetTempPath(), "importcsv-" + Guid.NewGuid().ToString("N"));

        public ImportCsvTests()
        {
            // Created up front because the program starts with this folder as its working
            // directory, and the tests look for moved files in these three subfolders.
            foreach (string folder in new[] { "Orders", "Imported", "Failed" })
                Directory.CreateDirectory(Path.Combine(_work, folder));
        }

        public void Dispose() { Directory.Delete(_work, true); }

        static string FindRoot()
        {
            // Climbs one folder at a time until it reaches one that holds an ImportCSV folder. If
            // none does, GetDirectoryName returns null at the drive root and Path.Combine then
            // throws ArgumentNullException.
            string dir = Path.GetDirectoryName(new Uri(typeof(ImportCsvTests).Assembly.CodeBase).LocalPath);
            while (!Directory.Exists(Path.Combine(dir, "ImportCSV")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        void Order(string file, params string[] rows)
        {
            File.WriteAllLines(Path.Combine(_work, "Orders", file), new[] { Columns }.Concat(rows));
        }

        string Run(string arguments, out int exitCode)
        {
            // The executable path is quoted so that spaces in Root stay within one argument; the
            // caller's arguments follow unchanged.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "ImportCSV", "bin", "Debug", "net48", "ImportCSV.exe") + "\" " + arguments)
            {
                WorkingDirectory = _work,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            // MONO_IOMAP=all makes Mono match paths regardless of case and separator style. TZDIR
            // points time zone lookups at the zoneinfo folder kept with the stubs.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["TZDIR"] = Path.Combine(Root, "stubs", "zoneinfo");
            using (Process process = Process.Start(start))
            {
                // Closing standard input gives the program end of input at once, so a console read
                // cannot sit waiting for keys.
                process.StandardInput.Close();
                // Output and error are joined into one string, since callers only search it with
                // Contains.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        /// <summary>
        /// Reads a file the program left in one of the three subfolders.
        /// </summary>
        string Text(string folder, string file) { return File.ReadAllText(Path.Combine(_work, folder, file)); }

        [Fact]
        public void HelpPrintsTheHelpText()
        {
            string output = Run("/h", out int exitCode);
            Assert.Equal(0, exitCode);
            Assert.Contains("/Order runs the command to import orders", output);
        }

        [Fact]
        public void OrderImportsGoodFilesAndMovesFailedOnes()
        {
            // Two lines of the same order. The second line is 80.00 less a 10 percent line
            // discount, which gives 72.00, and the results file must report that as the line
            // total.
            Order("good.csv",
                "SK-1,ORD100,Chairs,2026-12-10,1200,HQ,Ref,PO1,2026-12-20,REP1,1,0,Noon,2026-12-18,A1,2,Ea,150.00,,,,300.00,0,false",
                "SK-1,ORD100,Chairs,2026-12-10,1200,HQ,Ref,PO1,2026-12-20,REP1,1,0,Noon,2026-12-18,A2,1,Ea,80.00,10,,,72.00,0,false");
            // Each bad file differs from a valid row in one field: a month of 31, a quantity of
            // 2.5, a discount written as 10%, or a price written as ten.
            Order("baddate.csv", "SK-2,ORD200,Desks,31-31-2026,1300,,,,,,,,,,B1,1,Ea,80,,,,80,0,false");
            Order("badquantity.csv", "SK-9,ORD900,Stools,2026-12-10,1200,,,,,,,,,,A1,2.5,Ea,10,,,,,0,false");
            Order("baddiscount.csv", "SK-10,ORD910,Stools,2026-12-10,1200,,,,,,,,,,A1,1,Ea,10,10%,,,,0,false");
            Order("badprice.csv", "SK-11,ORD920,Stools,2026-12-10,1200,,,,,,,,,,A1,1,Ea,10,,,,ten,0,false");
            // A header with only two columns, so header validation fails before any row is read.
            File.WriteAllLines(Path.Combine(_work, "Orders", "missingcolumn.csv"), new[] { "ID,Order number", "SK-3,ORD300" });
            // Not a CSV file, so the run must leave it in Orders while it moves every CSV file
            // out.
            File.WriteAllText(Path.Combine(_work, "Orders", "notes.txt"), "not an order");

            string output = Run("/Order", out int exitCode);

            Assert.Equal(0, exitCode);
            Assert.Contains("Skynamo order SK-1 imported as ORD100", output);
            Assert.True(File.Exists(Path.Combine(_work, "Imported", "good.csv")));
            // Result and error files are named by appending Results.txt or Error.txt to the full
            // file name, extension included.
            string results = Text("Imported", "good.csvResults.txt");
            Assert.Contains("\"allocatedDocumentNumber\": \"ORD100\"", results);
            Assert.Contains("Skynamo order line total is 72.00", results);
            Assert.True(File.Exists(Path.Combine(_work, "Failed", "baddate.csv")));
            Assert.Contains("Invalid value for ORDDATE", Text("Failed", "baddate.csvError.txt"));
            Assert.True(File.Exists(Path.Combine(_work, "Failed", "missingcolumn.csv")));
            Assert.Contains("HeaderValidationException", Text("Failed", "missingcolumn.csvError.txt"));
            string quantityError = Text("Failed", "badquantity.csvError.txt");
            Assert.Contains("Invalid input for Quantity: 2.5", quantityError);
            // The error file also carries the response that was sent back, with the submitted
            // document's status set to false.
            Assert.Contains("\"erpStatusForSubmittedDocument\": false", quantityError);
            Assert.Contains("Invalid input for Line discount percentage: 10%", Text("Failed", "baddiscount.csvError.txt"));
            Assert.Contains("Invalid input for Price: ten", Text("Failed", "badprice.csvError.txt"));
            Assert.Equal(new[] { "notes.txt" }, Directory.GetFiles(Path.Combine(_work, "Orders")).Select(Path.GetFileName));
        }

        [Fact]
        public void SecondOrderWithTheSameNumberIsRefusedAsDuplicate()
        {
            // Both files carry order number ORD500 under different IDs, so only one of them can be
            // imported.
            Order("first.csv", "SK-5,ORD500,First,2026-12-10,1200,,,,,,,,,,A1,1,Ea,10,,,,,0,false");
            Order("second.csv", "SK-6,ORD500,Second,2026-12-10,1200,,,,,,,,,,A1,1,Ea,10,,,,,0,false");

            Run("/Order", out int exitCode);

            Assert.Equal(0, exitCode);
            Assert.Single(Directory.GetFiles(Path.Combine(_work, "Imported"), "*.csv"));
            // Which of the two files fails is not fixed, so the test takes whichever single error
            // file exists.
            string error = Text("Failed", Path.GetFileName(Directory.GetFiles(Path.Combine(_work, "Failed"), "*.csvError.txt").Single()));
            Assert.Contains("\"responseErrorCode\": 1023", error);
            Assert.Contains("Duplicate Order with ID:", error);
        }

        [Fact]
        public void SingleOrderPerRunStopsAfterTheFirstFile()
        {
            Order("one.csv", "SK-7,ORD700,One,2026-12-10,1200,,,,,,,,,,A1,1,Ea,10,,,,,0,false");
            Order("two.csv", "SK-8,ORD800,Two,2026-12-10,1200,,,,,,,,,,A1,1,Ea,10,,,,,0,false");
            File.WriteAllText(Path.Combine(_work, "Orders", "readme.txt"), "not an order");

            // With /singleorderperrun the program stops after one order file: one CSV file stays
            // in Orders and one lands in Imported.
            Run("/Order /singleorderperrun", out int exitCode);

            Assert.Equal(0, exitCode);
            Assert.Single(Directory.GetFiles(Path.Combine(_work, "Orders"), "*.csv"));
            Assert.Single(Directory.GetFiles(Path.Combine(_work, "Imported"), "*.csv"));
        }
    }
}
