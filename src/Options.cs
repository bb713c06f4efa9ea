/*
 * Holds the command-line settings, which the CommandLine parser fills from the Option attributes.
 * Each field starts at a constant, so an omitted switch keeps its default. GetUsage builds the
 * help screen. Program reads these fields during the run, and both writers build the output path
 * from StartDirectory, OutputFilename and OutputFileFormat.
 */
using CommandLine;
using CommandLine.Text;
namespace FileListBuilder
{

    public sealed class Options
    {
        // constante symbolique
        const char TAG_SEPARATOR = '-';
        const char CODE_SEPARATOR = '_';
        const string FILE_SELECTOR = "*.pdf";
        const string START_DIRECTORY = @"C:\GED";
        /// <summary>
        /// No extension here: the writers append "." and OutputFileFormat, so the defaults give
        /// C:\GED\FileList.XLS.
        /// </summary>
        const string OUTPUT_FILENAME="FileList";
        const string OUTPUT_FILE_FORMAT = "XLS";

        [HelpOption(HelpText = "Dispaly this help screen.")]
        public string GetUsage()
        {
            // The HelpText is returned where a string is declared, so it goes through HelpText's
            // implicit conversion to string.
            var help = new HelpText(Program._headingInfo);
            help.AdditionalNewLineAfterOption = true;
            help.Copyright = new CopyrightInfo("(c) 2010-2011 Jean Martin http://jmartin.example", 2010);
            help.AddPreOptionsLine("This is free software. You may redistribute copies of it under the terms of");
            help.AddPreOptionsLine("the MIT License <http://www.opensource.org/licenses/mit-license.php>.");
            help.AddPreOptionsLine(@"Usage: FileListBuilder -f *.* -o FileListe.xml -d .\GED -t - -c _ -x XLS");
            help.AddOptions(this);
            return help;


        }

        [Option("f", "FileSelector",Required = false, HelpText = "pattern for selecting file ex: *.pdf")]
        public string FileSelector = FILE_SELECTOR;

        [Option("t", "TagSeparator",Required = false, HelpText = "Tag separator, example : PG-QGR-001-v1_nom du fichier.pdf, '-' is the Tag separator")]
        public char TagSeparator = TAG_SEPARATOR;

        [Option("c","CodeSeparator",Required = false,HelpText = "Code separator, example : PG-QGR-001-v1_nom du fichier.pdf, '_' is the Tag separator")]
        public char CodeSeparator = CODE_SEPARATOR;
        
        [Option("d","StartDirectory",Required = false,HelpText = @"Start directory for scanning. example : .\GED")]
        public string StartDirectory = START_DIRECTORY;
        
        [Option("o","OutputFilename",Required = false,HelpText = "Output filename, for example : FileList.xml")]
        public string OutputFilename = OUTPUT_FILENAME;
        
        /// <summary>
        /// The text as typed also becomes the output file extension.
        /// </summary>
        [Option("x","FileFormat",Required = false,HelpText = "Output file format, XLS (default) or XML")]
        public string OutputFileFormat = OUTPUT_FILE_FORMAT;
        
        /// <summary>
        /// When null, Program.Log prints only level -1 messages. A value such as 1 prints levels 0
        /// and 1 but not 2.
        /// </summary>
        [Option("v", null, HelpText = "Verbose level. Range: from 0 to 2.")]
        public int? VerboseLevel = null;
    }
}
