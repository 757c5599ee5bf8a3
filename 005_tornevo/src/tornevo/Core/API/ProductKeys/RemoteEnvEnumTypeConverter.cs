using System.ComponentModel;

namespace tornevo.Core.API.ProductKeys
{
	/// <summary>
	/// Custom type converter for the RemoteEnvEnum enum.
	/// </summary>
	public class RemoteEnvEnumTypeConverter : EnumConverter
	{
		public RemoteEnvEnumTypeConverter() : base(typeof(RemoteEnvEnum))
		{
		}


		/// <summary>
		/// Indicates whether this converter can convert from a given type.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// We only convert from enum to string and vice-versa.
			if (sourceType == typeof(string))
				return true;
			else
				return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Converts from a string value to the RemoteEnv enum.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Enum.Parse accepts a comma-separated list for flag combinations, so "A|B" and "A
				// B" both become "A,B" before parsing.
				var clean = (value as string).Replace('|', ',').Replace(' ', ',');
				// Throws ArgumentException when any name does not match a member; a null input
				// never reaches here because it is not a string.
				return Enum.Parse(typeof(RemoteEnvEnum), clean, true); // Case-insensitive
			}
			else
				return base.ConvertFrom(context, culture, value);
		}


		/// <summary>
		/// Indicates whether this converter can convert to a given type.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{

			// We only convert from enum to string and vice-versa.
			if (destinationType == typeof(string))
				return true;
			else
				return base.CanConvertTo(context, destinationType);
		}


		/// <summary>
		/// Converts from the RemoteEnv enum to a string.
		/// </summary>
		public override object? ConvertTo(ITypeDescriptorContext? context, 
										  System.Globalization.CultureInfo? culture, 
										  object? value, 
										  Type? destinationType)
		{
			// Other destination types and non-enum values go to EnumConverter.
			if (destinationType == typeof(string) && value is RemoteEnvEnum)
			{
				return ((RemoteEnvEnum)value).ToString();
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
