using System;
using System.Linq;
using System.Text.RegularExpressions;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API
{
	/// <summary>
	/// E-mail address checks of the core (the customer and associate e-mails): the same checks the
	/// desktop program's mail client runs before sending.
	/// </summary>
	public partial class EmailClient : APIClass
	{
		public static string[] SplitEmailAddresses(string addresses)
		{
			var emails = addresses.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()).ToArray();

			return (emails);
		}

		/// <summary>
		/// The top-level domain must be one of the listed names or two lowercase letters; after the
		/// first dot the local part allows only lowercase letters.
		/// </summary>
		static Regex MailRegex = new Regex(@"^[-a-zA-Z0-9!#$%&'*+/=?^_`{|}~]+(?:\.[-a-z0-9!#$%&'*+/=?^_`{|}~]+)*@(?:[a-zA-Z0-9]([-a-zA-Z0-9]{0,61}[a-zA-Z0-9])?\.)*(?:aero|arpa|asia|biz|cat|com|coop|edu|gov|info|int|jobs|mil|mobi|museum|name|net|org|pro|tel|travel|[a-z][a-z])$", RegexOptions.Compiled);

		/// <summary>
		/// Only the first invalid address is reported, with that address in Tag.
		/// </summary>
		public static ResultItem ValidateEmailAddresses(string addresses)
		{
			if (addresses != null)
			{
				foreach (var p in SplitEmailAddresses(addresses))
				{
					if (!MailRegex.IsMatch(p.Trim()))
						return new ResultItem() { Tag = p.Trim(), Message = Resource1.EmailClient_EmailAddressIsNotValid };
				}
			}

			return null;
		}

		/// <summary>
		/// The field is added so the UI can mark the control that holds the bad value.
		/// </summary>
		public static ResultItem ValidateEmailAddresses<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
		{
			var f = provider.GetField(propertyname);

			var ret = ValidateEmailAddresses(f.Value?.ToString());

			if (ret != null)
				ret.Field = f.FieldAttributes.Field;

			return ret;
		}
	}
}
