/*
 * Checks the program's option parsing, list building and logging from outside. Parse feeds
 * arguments to CommandLineParser with a StringWriter as the help writer, so the help text can be
 * inspected. BuildFileList creates a fresh temporary tree of sample files and calls Program's
 * private static BuildFileList through reflection. Capture temporarily swaps Console.Out to read
 * what a call prints. The XML and XLS tests read the written list files back with XDocument and
 * NPOI. Program.NumberOfFileNOK and Console.Out are process-wide state that every test can touch,
 * which is why parallel execution is disabled for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CommandLine;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileListBuilder.Tests
{
    public class ProgramTests
    {
        // Analyse les arguments comme Main ; rend false et l'aide écrite en cas d'erreur
        static bool Parse(string[] args, Options options, out string help)
        {
            var writer = new StringWriter();
            // The parser writes help only when it rejects the arguments, so help is empty after a
            // successful parse.
            bool parsed = new CommandLineParser(new CommandLineParserSettings(writer)).ParseArguments(args, options);
            help = writer.ToString();
            return parsed;
        }

        // Un dossier avec deux fichiers bien nommés, un mal nommé et un que le sélecteur ignore, puis BuildFileList
        static string BuildFileList(params string[] args)
        {
            // Each call gets its own new folder, so list files written by an earlier run never sit
            // among the scanned files.
            string dir = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(dir, "sub", "deeper"));
            foreach (string name in new[] { "PG-QGR-001-v1_nom du fichier.pdf", "sub/deeper/PR-RH-002-v3_Achats.pdf", "sub/mauvais.pdf", "notes.txt" })
                File.WriteAllText(Path.Combine(dir, name), "");
            var options = new Options();
            // The start directory is appended after the caller's arguments, so every run scans
            // this temporary folder.
            Assert.True(Parse(args.Concat(new[] { "-d", dir }).ToArray(), options, out _));
            // NumberOfFileNOK is static and accumulates across runs, so the check is relative: if
            // it reads 5 here, only mauvais.pdf should be counted and it must read 6 afterwards.
            int before = Program.NumberOfFileNOK;
            Run(options);
            Assert.Equal(before + 1, Program.NumberOfFileNOK);
            return dir;
        }

        /// <summary>
        /// BuildFileList is private and static, hence the NonPublic | Static lookup and the null
        /// target; anything it throws arrives wrapped in a TargetInvocationException.
        /// </summary>
        static void Run(Options options) =>
            typeof(Program).GetMethod("BuildFileList", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { options });

        // Ce que l'action écrit sur la console
        static string Capture(Action action)
        {
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restoring in finally keeps a throwing action from leaving later tests writing
                // into this StringWriter.
                Console.SetOut(stdout);
            }
            return output.ToString();
        }

        /// <summary>
        /// Each case fails a different check in ParseArguments: --help matches the help method
        /// rather than a field, --Unknown matches no member, "x" cannot convert to the int of -v,
        /// "ab" cannot convert to the char of -t, and -d has no value after it.
        /// </summary>
        [Theory]
        [InlineData("--help")]
        [InlineData("--Unknown", "x")]
        [InlineData("-v", "x")]
        [InlineData("-t", "ab")]
        [InlineData("-d")]
        public void HelpOrMistakenArgumentPrintsHelpAndFails(params string[] args)
        {
            Assert.False(Parse(args, new Options(), out string help));
            // The heading comes first in the help text, built as program name, a space, then
            // version.
            Assert.StartsWith("FileListBuilder.exe V1.1", help);
            Assert.Contains("-f, --FileSelector", help);
            Assert.Contains("--help", help);
        }

        [Fact]
        public void UsageLineSetsEveryOption()
        {
            var options = new Options();
            // "-t -" works because the parser takes the next token as the value without checking
            // whether it looks like an option; a field set twice keeps its last value.
            Assert.True(Parse("-f *.* -o FileListe.xml -d ./GED -t - -c _ -x XML --FileFormat xml -v 2".Split(' '), options, out _));
            Assert.Equal(("*.*", "FileListe.xml", "./GED", '-', '_', "xml", (int?)2),
                (options.FileSelector, options.OutputFilename, options.StartDirectory, options.TagSeparator, options.CodeSeparator, options.OutputFileFormat, options.VerboseLevel));
        }

        [Fact]
        public void XmlListHoldsEveryDocumentWithItsParts()
        {
            string dir = BuildFileList("-x", "XML");
            XNamespace ns = "http://schemas.datacontract.org/2004/07/FileListBuilder";
            var documents = XDocument.Load(Path.Combine(dir, "FileList.XML")).Root.Elements(ns + "Document").ToList();
            // Three documents means all three PDFs are listed, including the badly named one,
            // while notes.txt is not.
            Assert.Equal(3, documents.Count);
            // The document is picked by its Directory element, which holds the full path of its
            // folder.
            var document = documents.Single(d => (string)d.Element(ns + "Directory") == Path.Combine(dir, "sub", "deeper"));
            Assert.Equal(new[] { "PR", "RH", "002", "v3", "Achats" },
                new[] { "Type", "Service", "Numero", "Version", "Title" }.Select(tag => (string)document.Element(ns + tag)));
        }

        [Fact]
        public void XlsListHoldsBoldHeaderAndLinkedRows()
        {
            string dir = BuildFileList();
            using var workbook = new HSSFWorkbook(File.OpenRead(Path.Combine(dir, "FileList.XLS")));
            ISheet sheet = workbook.GetSheetAt(0);
            // The header row holds these eight cells in this order; cell 7 is Title, the last one.
            Assert.Equal("CompleteFileName Directory FileName Type Service Numero Version Title",
                string.Join(" ", sheet.GetRow(0).Cells.Select(c => c.StringCellValue)));
            Assert.True(sheet.GetRow(0).GetCell(7).CellStyle.GetFont(workbook).IsBold);
            // Rows 1 to 3 hold the three PDFs in any order; the ?. handles a row with no cell at
            // index 3, and Single fails unless exactly one row has PG there.
            IRow row = Enumerable.Range(1, 3).Select(sheet.GetRow).Single(r => r.GetCell(3)?.StringCellValue == "PG");
            Assert.Equal(new[] { "PG-QGR-001-v1_nom du fichier.pdf", dir, "PG-QGR-001-v1_nom du fichier.pdf", "PG", "QGR", "001", "v1", "nom du fichier" },
                row.Cells.Select(c => c.StringCellValue));
            // Column A shows the file name as a file link whose address is the full path.
            Assert.Equal(HyperlinkType.File, row.GetCell(0).Hyperlink.Type);
            Assert.Equal(Path.Combine(dir, "PG-QGR-001-v1_nom du fichier.pdf"), row.GetCell(0).Hyperlink.Address);
        }

        [Fact]
        public void XlsSaveFailureIsShownAndNotReportedAsWritten()
        {
            string dir = BuildFileList();
            var options = new Options();
            Assert.True(Parse(new[] { "-d", dir }, options, out _));
            // FileList.XLS already exists from the run above; holding it open with FileShare.None
            // makes the program's save fail.
            using (File.Open(Path.Combine(dir, "FileList.XLS"), FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Assert.Contains("EXCEPTION during Excel SaveAs", Capture(() => Run(options)));
                options.VerboseLevel = 0;
                // Even at VerboseLevel 0, a failed save must not log the completion message.
                Assert.DoesNotContain("End writing result file", Capture(() => Run(options)));
            }
        }

        [Fact]
        public void LogPrintsLevelsUpToVerboseLevel()
        {
            string output = Capture(() =>
            {
                var options = new Options();
                // With default options, level 0 stays silent while level -1 still prints; after
                // VerboseLevel is set to 1, levels 0 and 1 print and level 2 does not.
                Program.Log(0, "silent", options);
                Program.Log(-1, "always", options);
                options.VerboseLevel = 1;
                foreach (int level in new[] { 0, 1, 2 })
                    Program.Log(level, "level " + level, options);
            });
            Assert.Equal(new[] { "always", "level 0", "level 1" }, output.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
