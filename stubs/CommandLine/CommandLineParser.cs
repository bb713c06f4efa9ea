// Stand-in for the CommandLine parser library's 1.x API (NuGet serves only 2.x, another API):
// the members that Options.cs and Program.cs call, written from those calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class OptionAttribute : Attribute
    {
        public OptionAttribute(string shortName, string longName)
        {
            ShortName = shortName;
            LongName = longName;
        }

        public string ShortName { get; }
        public string LongName { get; }
        public bool Required { get; set; }
        public string HelpText { get; set; }

        // "-f", "--FileSelector" : les noms que l'option accepte sur la ligne de commande
        internal string[] Names => new[] { ShortName == null ? null : "-" + ShortName, LongName == null ? null : "--" + LongName }
            .Where(name => name != null).ToArray();
    }

    // Marque la méthode qui rend l'écran d'aide, appelée par --help
    public class HelpOptionAttribute : OptionAttribute
    {
        public HelpOptionAttribute() : base(null, "help") { }
    }

    public class CommandLineParserSettings
    {
        public CommandLineParserSettings(TextWriter helpWriter)
        {
            HelpWriter = helpWriter;
        }

        public TextWriter HelpWriter { get; }
    }

    public class CommandLineParser
    {
        readonly CommandLineParserSettings settings;

        public CommandLineParser(CommandLineParserSettings settings)
        {
            this.settings = settings;
        }

        // Remplit les champs [Option] ; --help ou un argument erroné écrit l'aide et rend false
        public bool ParseArguments(string[] args, object options)
        {
            var members = options.GetType().GetMembers().Where(member => member.IsDefined(typeof(OptionAttribute)));
            for (int i = 0; i < args.Length; i++)
            {
                var member = members.FirstOrDefault(m => m.GetCustomAttribute<OptionAttribute>().Names.Contains(args[i]));
                if (!(member is FieldInfo field) || ++i == args.Length || !SetValue(field, options, args[i]))
                {
                    settings.HelpWriter.Write(members.OfType<MethodInfo>().First().Invoke(options, null));
                    return false;
                }
            }
            return true;
        }

        static bool SetValue(FieldInfo field, object options, string value)
        {
            try
            {
                var type = Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType;
                field.SetValue(options, Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
