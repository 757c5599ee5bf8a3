/*
 * Shared helpers for the provider model: converting myDATA values to the provider's form, copying
 * addresses into the model's address interfaces with fallback values, and dropping values whose
 * Specified flag is false.
 */
using tornevo.Core.DataTypes.Entities.Interfaces;

namespace tornevo.Core.ORM.Model.Parochos
{
	public static partial class Utils
	{
		public static string ConvertToString<Tfrom>(this Tfrom from) => Convert<Tfrom, string>(from);

		/// <summary>
		/// A myDATA value in the provider's form: an enum as text gives its XmlEnum name (the code the
		/// XML carries, InvoiceType.Item11 gives "1.1"), or its name when it has none; other values
		/// change type invariantly ("42" to 42L). Null gives the default.
		/// </summary>
		public static Tto Convert<Tfrom, Tto>(this Tfrom from)
		{
			if (from == null)
				return default;
			if (from is System.Enum e && typeof(Tto) == typeof(string))
				return (Tto)(object)(tornevo.Core.API.Utils.EnumUtils.GetEnumAttr<System.Xml.Serialization.XmlEnumAttribute>(e)?.Name ?? e.ToString());
			// Convert.ChangeType cannot target Nullable<T>, so an int? target converts to int and
			// the result is boxed back as int?.
			var target = System.Nullable.GetUnderlyingType(typeof(Tto)) ?? typeof(Tto);
			return (Tto)System.Convert.ChangeType(from, target, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Runs only when the individual has an address object; null street, city and postal code
		/// become empty text and a null number becomes "0". The source must also implement
		/// IBaseAddress or the cast throws.
		/// </summary>
		internal static void SetAddress(IAddress source, Individual address)
		{
			var addressObject = address.AddressObject;
			if (addressObject != null)
			{
				var target = (IBaseAddress)source;
				target.street = addressObject.street ?? "";
				source.streetNumber = addressObject.streetNumber ?? "0";
				target.city = addressObject.city ?? "";
				target.postalCode = addressObject.postalCode ?? "";
			}
		}

		internal static void SetAddress(IAddressConsignment source, Individual address)
		{
			var addressObject = address.AddressObject;
			if (addressObject != null)
			{
				var target = (IBaseAddress)source;
				target.street = addressObject.street ?? "";
				source.number = addressObject.streetNumber ?? "0";
				target.city = addressObject.city ?? "";
				target.postalCode = addressObject.postalCode ?? "";
			}
		}

		/// <summary>
		/// Unlike the Individual overloads, this always writes, even for a null address, putting
		/// fixed placeholder text into each missing field.
		/// </summary>
		internal static void SetAddress(IAddress source, tornevo.Core.ORM.Model.myDATA.AddressType address)
		{
			var target = (IBaseAddress)source;
			target.street = address?.street ?? "street";
			source.streetNumber = address?.number ?? "0";
			target.city = address?.city ?? "city";
			target.postalCode = address?.postalCode ?? "124";
		}

		internal static void SetAddress(IAddressConsignment source, tornevo.Core.ORM.Model.myDATA.AddressType address)
		{
			var target = (IBaseAddress)source;
			target.street = address?.street ?? "street";
			source.number = address?.number ?? "0";
			target.city = address?.city ?? "city";
			target.postalCode = address?.postalCode ?? "124";
		}

		internal static string ConvertToUBL_MeasurementUnitUbl(int measurementUnit) => null;

		/// <summary>
		/// Returns value only when its flag is set, otherwise the type's default, e.g. 5 with false
		/// gives 0.
		/// </summary>
		public static T IfSpecified<T>(this T value, bool isSpecified) => isSpecified ? value : default(T);
	}
}
