using System;
using System.Collections.Generic;
using System.Text;

namespace appupdatercommon.utilities
{
    /// <summary>
    /// Holds the switch specifications and parses the arguments against them. A switch starts
    /// with '-' or '/' and names a short or long name (in any case); a value follows it as the
    /// next argument.
    /// </summary>
    public class CommandLineManager
    {
        private readonly List<CommandLineOption> specifications = new List<CommandLineOption>();
        private readonly List<CommandLineOption> givenOptions = new List<CommandLineOption>();
        private string[] arguments = new string[0];

        public void AddOptionToSpecifications(CommandLineOption option)
        {
            specifications.Add(option);
        }

        public bool IsOptionInSpecification(string name)
        {
            return FindSpecification(name) != null;
        }

        /// <summary>
        /// Parses the arguments; throws CommandLineException for an unknown switch, a stray value,
        /// a missing or forbidden value, a missing sub-option or incompatible switches.
        /// </summary>
        public void InitializeArguments(string[] args)
        {
            arguments = args;
            givenOptions.Clear();
            for (int i = 0; i < args.Length; i++)
            {
                if (!IsSwitch(args[i]))
                {
                    throw new CommandLineException("Unexpected argument: " + args[i]);
                }
                string name = args[i].Substring(1);
                CommandLineOption specification = FindSpecification(name);
                if (specification == null)
                {
                    throw new CommandLineException("Unknown option: " + args[i]);
                }
                string value = null;
                bool hasNext = i + 1 < args.Length;
                switch (specification.ArgumentRequirement)
                {
                    case CommandLineOption.ArgumentRequirements.Required:
                        if (!hasNext)
                        {
                            throw new CommandLineException("Option " + args[i] + " requires a value");
                        }
                        value = args[++i];
                        break;
                    case CommandLineOption.ArgumentRequirements.Optional:
                        if (hasNext && !IsSwitch(args[i + 1]))
                        {
                            value = args[++i];
                        }
                        break;
                }
                givenOptions.Add(specification.Given(value));
            }
            foreach (CommandLineOption given in givenOptions)
            {
                foreach (string required in given.RequiredSubOptions)
                {
                    if (!HasGivenOption(required))
                    {
                        throw new CommandLineException("Option -" + given.LongName + " requires -" + required);
                    }
                }
                foreach (string incompatible in given.IncompatibleOptions)
                {
                    if (HasGivenOption(incompatible))
                    {
                        throw new CommandLineException("Option -" + given.LongName + " cannot be used with -" + incompatible);
                    }
                }
            }
        }

        public bool HasGivenOption(string name)
        {
            return GetGivenOptionFromString(name) != null;
        }

        /// <summary>
        /// The given switch of that short or long name, with its value; null when it was not
        /// given.
        /// </summary>
        public CommandLineOption GetGivenOptionFromString(string name)
        {
            return givenOptions.Find(o => o.IsNamed(name));
        }

        /// <summary>
        /// The arguments as given, each quoted when it holds a space.
        /// </summary>
        public string GetArgumentsAsString()
        {
            StringBuilder result = new StringBuilder();
            foreach (string argument in arguments)
            {
                if (result.Length > 0)
                {
                    result.Append(' ');
                }
                result.Append(argument.Contains(" ") ? "\"" + argument + "\"" : argument);
            }
            return result.ToString();
        }

        public string GetHelpString()
        {
            StringBuilder help = new StringBuilder();
            foreach (CommandLineOption option in specifications)
            {
                if (!option.ShowInHelp)
                {
                    continue;
                }
                string value = option.ArgumentRequirement == CommandLineOption.ArgumentRequirements.Required ? " <value>"
                    : option.ArgumentRequirement == CommandLineOption.ArgumentRequirements.Optional ? " [value]" : "";
                help.AppendFormat("-{0}, -{1}{2}\t{3}\r\n", option.ShortName, option.LongName, value, option.Description);
            }
            return help.ToString();
        }

        private CommandLineOption FindSpecification(string name)
        {
            return specifications.Find(o => o.IsNamed(name));
        }

        private static bool IsSwitch(string argument)
        {
            return argument.Length > 1 && (argument[0] == '-' || argument[0] == '/');
        }
    }
}
