/*
 * Models a command line as an ordered list of typed elements (commands, options and positional
 * arguments), each of which renders itself to one token. CommandLineInput builds that list either
 * fluently or by reflecting over Spectre.Console command settings, and CommandLineBase joins the
 * tokens with spaces. CommandLineOutput pairs an input with its output text and result. When an
 * ElementBase is a plain base instance, such as one from JSON, it renders through a Command,
 * Argument or Option created from its Type.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace tornevo.Core.DataTypes.Infrastructure.Cli
{
    public class CommandLineBase
    {
        private string[] elements { get; set; }
        public CommandLineBase(params string[] args)
        {
            elements = args;
        }
        public CommandLineBase() { }
        public virtual string[] GetElements() => elements;
        /// <summary>
        /// Goes through the virtual GetElements, so a CommandLineInput joins the ToCommandLine
        /// tokens of its Elements, separated by single spaces.
        /// </summary>
        public virtual string GetLineInput() => GetElements().ToText(" ");
    }
    public class CommandLineOutput
    {
        public CommandLineOutput() { }

        /// <summary>
        /// The type test stores a CommandLineInput in Input and any other input in InputBase, so
        /// only one of the two is set.
        /// </summary>
        public CommandLineOutput(CommandLineBase input)
        {
            if (input is CommandLineInput inputHosterminal)
            {
                Input = inputHosterminal;
            }
            else
            {
                InputBase = input;
            }
        }
        [ModelAttributesAPI(null)]
        public CommandLineInput Input { get; set; }
        public CommandLineBase InputBase { get; set; }
        [ModelAttributesAPI(null)]
        public string Output { get; set; }
        [ModelAttributesAPI(null)]
        public tornevo.Core.API.Result Result { get; set; }
    }
    public class CommandLineInput : CommandLineBase
    {
        /// <summary>
        /// Starts with an empty array so the Then methods and GetElements can call ToList or Select
        /// without a null check.
        /// </summary>
        public CommandLineInput() { Elements = new ElementBase[] { }; }
        public CommandLineInput(IEnumerable<ElementBase> elements)
        {
            Elements = elements.ToArray();
        }
        public string Command { get; set; }
        [ModelAttributesAPI(null)]
        public ElementBase[] Elements { get; set; }
        public static CommandLineInput FromJson(string json)
        {
            // Newtonsoft builds each entry of Elements from its declared type ElementBase, so
            // rendering those entries depends on the RealElement fallback.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CommandLineInput>(json);
        }
        public override string[] GetElements() =>
            Elements.Select(x => x.ToCommandLine()).ToArray();

        /// <summary>
        /// Each Then method rebuilds the array with one element appended and returns this, so
        /// chained calls give tokens in call order.
        /// </summary>
        public CommandLineInput ThenArgument(string name, string value)
        {
            var elements = Elements.ToList();
            elements.Add(new Argument(name, value) { });
            Elements = elements.ToArray();

            return this;
        }
        public CommandLineInput ThenCommand(string commandName)
        {
            var elements = Elements.ToList();
            elements.Add(new Command(commandName) { });
            Elements = elements.ToArray();
            return this;
        }
        public CommandLineInput ThenOption(string optionName, object value = null)
        {
            var elements = Elements.ToList();
            elements.Add(new Option(optionName, value) { });
            Elements = elements.ToArray();
            return this;
        }
        /// <summary>
        /// Inserts right after the given index. For example, with [cmd, arg] and index 0 the result
        /// is [cmd, opt, arg]. An index of -1 inserts at the front, and an index past the end makes
        /// List.Insert throw.
        /// </summary>
        public CommandLineInput AddOptionAfterCommand(int afterCommandIndex, string optionName, object value = null)
        {
            var elements = Elements.ToList();
            elements.Insert(afterCommandIndex + 1, new Option(optionName, value) { });
            Elements = elements.ToArray();
            return this;
        }
        public CommandLineInput AddOptionAfterCommand(string commandName, string optionName, object value = null)
        {
            // Uses the first Command element. If there is none, IndexOf of null gives -1, so the
            // option is placed first.
            var command = Elements.FirstOrDefault(x => x.Type == ElementType.Command);
            int commandIndex = Elements.ToList().IndexOf(command);
            return AddOptionAfterCommand(commandIndex, optionName, value);
        }
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }
        /// <summary>
        /// Emits the commands from settings.Commands first, then the options in reflected property
        /// order, then the positional arguments. Null settings give an empty list.
        /// </summary>
        public static List<ElementBase> FromSpectreSettings(CommandSettingsBase settings)
        {
            var elements = new List<ElementBase>();

            if (settings == null)
                return elements;

            var settingsType = settings.GetType();
            var properties = settingsType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var commandsNames = GetCommandsNamesFromSettings(settings);
            if (commandsNames?.Any() ?? false)
            {
                var commands = commandsNames.Select(x => new Command(x));
                elements.AddRange(commands);
            }
            // Positional arguments are held back and added last, sorted by Position, so they
            // follow every option whatever order the properties are declared in.
            var positionalArguments = new List<(int Position, string Name, object Value)>();

            foreach (var prop in properties)
            {
                var value = prop.GetValue(settings);

                // Skip null values and default values
                if (value == null || IsDefaultValue(prop, value))
                    continue;

                // Check if this is an argument or an option using Spectre's type system
                var argumentAttr = prop.GetCustomAttribute<Spectre.Console.Cli.CommandArgumentAttribute>();
                if (argumentAttr != null)
                {
                    positionalArguments.Add((argumentAttr.Position, prop.Name, value));
                    continue;
                }

                var optionAttr = prop.GetCustomAttribute<Spectre.Console.Cli.CommandOptionAttribute>();
                if (optionAttr != null)
                {
                    string optionName = GetOptionName(optionAttr, prop.Name);

                    // Bool options are flags with no value. A bool? set to false is not a default,
                    // because Activator gives null for Nullable<bool>, so this check is what drops
                    // it.
                    if (prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(bool?))
                    {
                        if (Convert.ToBoolean(value))
                        {
                            elements.Add(new Option(optionName));
                        }
                    }
                    else
                    {
                        elements.Add(new Option(optionName, value));
                    }
                }
            }

            foreach (var arg in positionalArguments.OrderBy(a => a.Position))
            {
                // Only the value reaches the command line; the property name is kept as the
                // Argument's Name.
                elements.Add(new Argument(arg.Name, arg.Value?.ToString()));
            }
            return elements;
        }
        private static string[] GetCommandsNamesFromSettings(Spectre.Console.Cli.CommandSettings settings)
        {
            // Returns null for an empty array as well as a missing one, so the caller's single
            // null check covers both cases.
            if (settings is CommandSettingsBase commandSettings && commandSettings.Commands != null && commandSettings.Commands.Length > 0)
            {
                return commandSettings.Commands;
            }

            return null;
        }

        /// <summary>
        /// Prefers the first long name, then the first short name, then the kebab-cased property
        /// name. The Option constructor adds the dashes.
        /// </summary>
        private static string GetOptionName(Spectre.Console.Cli.CommandOptionAttribute optionAttribute, string propertyName)
        {
            if (optionAttribute.LongNames != null && optionAttribute.LongNames.Any())
            {
                return optionAttribute.LongNames.First();
            }

            if (optionAttribute.ShortNames != null && optionAttribute.ShortNames.Any())
            {
                return optionAttribute.ShortNames.First();
            }

            return ConvertToKebabCase(propertyName);
        }

        /// <summary>
        /// Every character is lowercased, and each uppercase letter after the first gets a hyphen
        /// before it. For example, "OutputDir" becomes "output-dir" and "XMLFile" becomes
        /// "x-m-l-file".
        /// </summary>
        private static string ConvertToKebabCase(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            return string.Concat(
                input.Select((x, i) =>
                    i > 0 && char.IsUpper(x)
                        ? "-" + x.ToString().ToLower()
                        : x.ToString().ToLower()));
        }

        /// <summary>
        /// A DefaultValue attribute takes precedence. For example, an int marked [DefaultValue(5)]
        /// is skipped at 5 but emitted at 0. Without the attribute, a value type is compared with
        /// its zero value, while a non-null reference value is never treated as default.
        /// </summary>
        private static bool IsDefaultValue(PropertyInfo property, object value)
        {
            var defaultValueAttr = property.GetCustomAttribute<System.ComponentModel.DefaultValueAttribute>();
            if (defaultValueAttr != null)
            {
                return Equals(value, defaultValueAttr.Value);
            }

            // Consider value types equal to their default as default
            if (property.PropertyType.IsValueType)
            {
                return Equals(value, Activator.CreateInstance(property.PropertyType));
            }

            return false;
        }
    }
    public class Argument : ElementBase
    {
        public Argument() { }
        public Argument(string name, string value) : base(name, value, ElementType.Argument)
        {
            Name = name; Value = value;
        }
        /// <summary>
        /// An argument renders as its value alone.
        /// </summary>
        public override string ToCommandLine() => Value.ToDefaultString();
    }
    public class Command : ElementBase
    {
        public Command() { }
        public Command(string name) : base(name, null, ElementType.Command)
        {
            Name = name;
        }
        /// <summary>
        /// A command renders as its bare name.
        /// </summary>
        public override string ToCommandLine() => Name;
    }
    public class ElementBase
    {
        public ElementBase(string name, object value, ElementType type)
        {
            Name = name;
            Value = value;
            Type = type;
        }
        public ElementBase() { }

        [ModelAttributesAPI(null)]
        public ElementType Type { get; set; }
        [ModelAttributesAPI(null)]
        public string Name { get; set; }
        [ModelAttributesAPI(null)]
        public object Value { get; set; }
        /// <summary>
        /// Built once on the first ToCommandLine call from Type, Name and Value, so later changes
        /// to those properties are not seen. It stays null for any other Type.
        /// </summary>
        ElementBase realElement = null;
        private ElementBase RealElement
        {
            get
            {
                if (realElement == null)
                {
                    if (Type == ElementType.Command)
                    {
                        realElement = new Command { Name = this.Name };
                    }
                    else if (Type == ElementType.Argument)
                    {
                        realElement = new Argument { Name = this.Name, Value = this.Value };
                    }
                    else if (Type == ElementType.Option)
                    {
                        realElement = new Option { Name = this.Name, Value = this.Value };
                    }
                }
                return realElement;
            }
        }
        /// <summary>
        /// Subclasses override this method, so only plain ElementBase instances delegate to
        /// RealElement.
        /// </summary>
        public virtual string ToCommandLine() => RealElement.ToCommandLine();
    }
    public class Option : ElementBase
    {
        public Option() { }
        public Option(string optionName, object value = null) : base(optionName, value, ElementType.Option)
        {
            // Strips any leading dashes and then adds one dash for a single-character name and two
            // otherwise. For example, "v" becomes "-v", while "--force" and "force" both become
            // "--force". This overwrites the raw name passed to the base constructor.
            optionName = optionName.TrimStart('-');
            optionName = optionName.Length == 1 ? "-" + optionName : "--" + optionName;
            this.Name = optionName; this.Value = value;
        }
        public override string ToCommandLine()
        {
            string val = null;
            // Enum values are rendered through their description helper and other values through
            // ToDefaultString; the name and value are then joined with ":" by ToText.
            if (Value?.IsEnumValue() == true) val = Value.ToDefaultEnumDescObject();
            else val = Value?.ToDefaultString();
            return new string[] { Name, val }.ToText(":", true);
        }
    }
}
