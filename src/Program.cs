/*
 * Drives one run: it parses the arguments into Options, prints them, searches StartDirectory
 * recursively for files matching FileSelector, builds a Document per file and hands the list to
 * the writer chosen by OutputFileFormat. The static counters are shared with Document, which adds
 * to NumberOfFileNOK when a name cannot be parsed, and they are printed at the end. Log is the
 * console output used for progress and errors, filtered by verbose level.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.IO;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using CommandLine;
using CommandLine.Text;

namespace FileListBuilder
{
    class Program
    {
        public static readonly HeadingInfo _headingInfo = new HeadingInfo("FileListBuilder.exe","V1.1");
        public static int NumberOfFileOK=0;
        public static int NumberOfFileNOK = 0;

        static void Main(string[] args)
        {

            Console.WriteLine("FileListBuilder.exe V1.2");
            Console.WriteLine(@"(c) 2010-2011 Jean Martin http://jmartin.example");

            var options = new Options();
            var parser = new CommandLineParser(new CommandLineParserSettings(Console.Error));
            // The parser is given Console.Error as its writer. A failed parse ends the process
            // with exit code 1 before anything is searched.
            if (!parser.ParseArguments(args, options))
                Environment.Exit(1);

            PrintConfiguration(options);
            BuildFileList(options);

            Program.Log(-1, string.Format("Number of processed file : {0}", NumberOfFileOK),options);
            Program.Log(-1, string.Format("Number of file in error : {0}", NumberOfFileNOK),options);

            Console.WriteLine("Press any key to stop.");
            // Waits for a key so the console window stays open after the summary.
            Console.ReadKey();
        }

        private static void BuildFileList(Options options)
        {
            //Recherche des fichiers
            Log(0, "Start files searching", options);
            // AllDirectories makes the search include every subfolder. Each path found becomes one
            // Document, in the order returned.
            string[] lstFiles = Directory.GetFiles(options.StartDirectory, options.FileSelector, SearchOption.AllDirectories);
            List<Document> lstDocuments = new List<Document>();
            Log(0, "End files searching", options);

            Log(0, "Start Document process", options);

            foreach (string item in lstFiles)
            {
                Log(1, "Document : " + item, options);
                lstDocuments.Add(new Document(item, options));
                NumberOfFileOK++;
            }

            Log(0, "End Document process", options);

            // The format text is upper-cased before comparing, so "xml" or "Xml" also selects
            // XMLWriter. Any other value falls through to XLSWriter.
            IWriter writer = null;
         
            //Serialisation XML ou XLS
            if (options.OutputFileFormat.ToUpper() == "XML")
                writer = new XMLWriter();
            else
                writer = new XLSWriter();

            writer.Write(options, lstDocuments);
        }
  
        /// <summary>
        /// Level -1 messages (summaries and errors) are printed unconditionally. Other levels need
        /// options.VerboseLevel set and not lower than the level, so with -v 0 only level 0
        /// messages appear.
        /// </summary>
        public static void Log(int VerboseLevel,string message,Options options)
        {
            if (VerboseLevel == -1)
            {
                Console.WriteLine(message);
                return;
            }

            if (options.VerboseLevel == null)
                return;

            if (VerboseLevel <=options.VerboseLevel)
                Console.WriteLine(message);
        }

        private static void PrintConfiguration(Options options)
        {
            Console.WriteLine("Configuration :");
            Console.WriteLine(@"Tag separator (-t) : (" + options.TagSeparator + ")");
            Console.WriteLine(@"Code separator (-c) : (" + options.CodeSeparator + ")");
            Console.WriteLine(@"File Selector (-f) : (" + options.FileSelector + ")");
            Console.WriteLine(@"StartDirectory (-d) : (" + options.StartDirectory + ")");
            Console.WriteLine(@"OutputFilename (-o) : (" + options.OutputFilename + ")");
            Console.WriteLine(@"OutputFileFormat (-x) : (" + options.OutputFileFormat + ")");
 

        }
    }
}
