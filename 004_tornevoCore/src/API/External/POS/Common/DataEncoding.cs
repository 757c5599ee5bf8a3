using System.Collections;
using System.Globalization;
using System.Linq;
using tornevo.Core.API.Utils.Encoders;
using Encoder = tornevo.Core.API.Utils.Encoders.Encoder;

namespace tornevo.Core.API.Utils
{
	/// <summary>
	/// How the values of a signed message are written as text: amounts through one of the common
	/// decimal encodings, dates with a format, values joined by a separator, nulls and lists with
	/// fixed texts.
	/// </summary>
	public class DataEncoding
	{
		public DataEncoding(CommonEncodings decimalEncoding, string dateTimeFormat, string separator, bool separatorAtEnd,
			string nullText, bool skipNulls, string arrayBrackets)
		{
			DecimalEncoding = decimalEncoding;
			DateTimeFormat = dateTimeFormat;
			Separator = separator ?? "";
			SeparatorAtEnd = separatorAtEnd;
			NullText = nullText;
			SkipNulls = skipNulls;
			ArrayBrackets = arrayBrackets ?? "";
		}

		public CommonEncodings DecimalEncoding { get; }
		public string DateTimeFormat { get; }
		public string Separator { get; }
		public bool SeparatorAtEnd { get; }
		public string NullText { get; }
		public bool SkipNulls { get; }
		/// <summary>
		/// The opening and closing text of a list, e.g. "[]".
		/// </summary>
		public string ArrayBrackets { get; }

		Encoder _encoder;
		Encoder DecimalEncoder => _encoder ??= new EncoderManager().GetEncoder(DecimalEncoding);

		public string EncodeDecimal(decimal value) => DecimalEncoder.Encode(value);

		public string EncodeDateTime(DateTime value) => value.ToString(DateTimeFormat, CultureInfo.InvariantCulture);

		public string EncodeObject(object value) => value switch
		{
			null => NullText,
			string s => s,
			decimal d => EncodeDecimal(d),
			DateTime dt => EncodeDateTime(dt),
			DateTimeOffset dto => EncodeDateTime(dto.DateTime),
			IEnumerable list => EncodeList(list.Cast<object>()),
			IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
			_ => value.ToString()
		};

		string EncodeList(IEnumerable<object> items)
		{
			string open = ArrayBrackets.Length > 0 ? ArrayBrackets.Substring(0, ArrayBrackets.Length / 2) : "";
			string close = ArrayBrackets.Length > 0 ? ArrayBrackets.Substring(ArrayBrackets.Length / 2) : "";
			return open + EncodeObjects(items.ToArray(), false) + close;
		}

		/// <summary>
		/// The values in the given order, e.g. { "A1", 12.5m, null } gives "A1;1250;null".
		/// </summary>
		public string EncodeObjects(object[] values) => EncodeObjects(values, SeparatorAtEnd);

		string EncodeObjects(object[] values, bool separatorAtEnd)
		{
			var texts = (values ?? new object[0]).Where(x => !(SkipNulls && x == null)).Select(EncodeObject);
			var text = string.Join(Separator, texts);
			return separatorAtEnd ? text + Separator : text;
		}
	}
}
