// Stand-in for the CommandLine parser library's 1.x help screen (CommandLine.Text):
// the members that Options.cs and Program.cs call, written from those calls.
using System.Linq;
using System.Reflection;
using System.Text;

namespace CommandLine.Text
{
    public class HeadingInfo
    {
        readonly string programName;
        readonly string version;

        public HeadingInfo(string programName, string version)
        {
            this.programName = programName;
            this.version = version;
        }

        public override string ToString() => programName + " " + version;
    }

    public class CopyrightInfo
    {
        readonly string author;
        readonly int year;

        public CopyrightInfo(string author, int year)
        {
            this.author = author;
            this.year = year;
        }

        public override string ToString() => "Copyright (C) " + year + " " + author;
    }

    public class HelpText
    {
        readonly HeadingInfo heading;
        readonly StringBuilder preOptionsLines = new StringBuilder();
        object options;

        public HelpText(HeadingInfo heading)
        {
            this.heading = heading;
        }

        public bool AdditionalNewLineAfterOption { get; set; }
        public CopyrightInfo Copyright { get; set; }

        public void AddPreOptionsLine(string line) => preOptionsLines.AppendLine(line);

        public void AddOptions(object options) => this.options = options;

        // En-tête, copyright, lignes d'introduction puis une entrée par option
        public override string ToString()
        {
            var text = new StringBuilder().AppendLine(heading.ToString()).AppendLine(Copyright.ToString()).Append(preOptionsLines).AppendLine();
            foreach (var option in options.GetType().GetMembers().Select(m => m.GetCustomAttribute<OptionAttribute>()).Where(o => o != null))
            {
                text.AppendLine(string.Format("  {0,-22} {1}", string.Join(", ", option.Names), option.HelpText));
                if (AdditionalNewLineAfterOption)
                    text.AppendLine();
            }
            return text.ToString();
        }

        public static implicit operator string(HelpText help) => help.ToString();
    }
}
