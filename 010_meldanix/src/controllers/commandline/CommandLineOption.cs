using System.Collections.Generic;

namespace appupdatercommon.utilities
{
    /// <summary>
    /// One command-line switch: its short and long name, its description for the help text,
    /// whether it takes a value, and, once parsed, the value it was given.
    /// </summary>
    public class CommandLineOption
    {
        public enum ArgumentRequirements
        {
            Prohibited,
            Optional,
            Required
        }

        public CommandLineOption(string shortName, string longName, string description)
        {
            ShortName = shortName;
            LongName = longName;
            Description = description;
            ArgumentRequirement = ArgumentRequirements.Prohibited;
            ShowInHelp = true;
            RequiredSubOptions = new List<string>();
            IncompatibleOptions = new List<string>();
        }

        public string ShortName { get; private set; }
        public string LongName { get; private set; }
        public string Description { get; private set; }
        public ArgumentRequirements ArgumentRequirement { get; set; }
        public bool ShowInHelp { get; set; }

        /// <summary>
        /// Long names of the options that must be given with this one.
        /// </summary>
        public List<string> RequiredSubOptions { get; set; }

        /// <summary>
        /// Long names of the options that may not be given with this one.
        /// </summary>
        public List<string> IncompatibleOptions { get; set; }

        /// <summary>
        /// The value given with the switch; null when none was given.
        /// </summary>
        public string Argument { get; internal set; }

        public bool IsNamed(string name)
        {
            return string.Equals(name, ShortName, System.StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, LongName, System.StringComparison.OrdinalIgnoreCase);
        }

        internal CommandLineOption Given(string argument)
        {
            CommandLineOption given = (CommandLineOption)MemberwiseClone();
            given.Argument = argument;
            return given;
        }
    }
}
