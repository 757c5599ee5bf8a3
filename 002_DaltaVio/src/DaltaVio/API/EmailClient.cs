/*
 * Builds a MIME message and sends it through one of two routes: an SMTP server named in the
 * options, or Amazon SES using temporary credentials returned by an AWS Lambda function. It also
 * uploads files to S3 and returns a presigned link to each. Send validates the to, cc and from
 * addresses in turn, and the first failure ends the call with a ResultItem. It then assembles the
 * text, HTML and attachments. Both delivery routes ask the user to confirm the recipient list and
 * record a cancel as a "usercancel" item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;
using System.Net;
using Amazon;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using MimeKit;
using Amazon.S3.Transfer;
using Amazon.S3;
using Amazon.Lambda;
using DaltaVio.Mod.Registration;
using tornevo.Core.Aws;
using Amazon.Lambda.Model;
using Amazon.Runtime;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

namespace DaltaVio.API
{
	class EmailClient : APIClass
	{
		/// <summary>
		/// Used as the sender address when Send receives a null mailbox_address.
		/// </summary>
		static string DefaultAddress = "invoices@vendor.example";

		/// <summary>
		/// Replaced on every UploadObject call, so it holds the S3 helper from the latest upload.
		/// </summary>
		internal static AwsS3 awss3 = null;

		internal struct MailBox
		{
			public string Name { get; set; }
			public string Address { get; set; }
		}

		/// <summary>
		/// The "to" addresses fill To, the "from" addresses fill ReplyTo, and the visible From is
		/// built from the mailbox name and address. Each attachment string is passed to
		/// BodyBuilder.Attachments.Add, which MimeKit treats as a file path.
		/// </summary>
		internal static Result Send(string mailbox_name, string mailbox_address, string from, string to, string subject, string bodytext, string bodyhtml, string cc = null, string[] attachments = null)
		{
			var result = new Result();

			var message = new MimeMessage();
			message.From.Add(new MimeKit.MailboxAddress(mailbox_name, mailbox_address ?? DefaultAddress));

			// Splitting happens before the empty check because the check counts split entries, so
			// a "to" of " ; " yields nothing and fails.
			var toaddresses = SplitEmailAddresses(to);

			if (!result.Check(tornevo.Core.API.CommonAPI.CheckArray(toaddresses, "[to]", Resource1.EmailClient_SenderCannotBeEmpty)))
				return result;

			if (!result.Check(ValidateEmailAddresses(to)))
				return result;

			if (toaddresses.Length > 0)
			{
				message.To.AddRange(toaddresses.Select(p => new MailboxAddress(p, p)));
			}

			if (!string.IsNullOrWhiteSpace(cc))
			{
				if (!result.Check(ValidateEmailAddresses(cc)))
					return result;

				var cc_addresses = SplitEmailAddresses(cc);
				if (cc_addresses.Length > 0)
				{
					message.Cc.AddRange(cc_addresses.Select(p => new MailboxAddress(p, p)));
				}
			}

			var froms = SplitEmailAddresses(from);

			if (!result.Check(tornevo.Core.API.CommonAPI.CheckArray(froms, "[from]", Resource1.EmailClient_FromCannotBeEmpty)))
				return result;

			if (!result.Check(ValidateEmailAddresses(from)))
				return result;

			if (froms.Length > 0)
			{
				message.ReplyTo.AddRange(froms.Select(p => new MailboxAddress(p, p)));
			}

			message.Subject = subject;

			var builder = new BodyBuilder();

			builder.TextBody = bodytext;
			builder.HtmlBody = bodyhtml;

			if (attachments != null && attachments.Length > 0)
			{
				foreach (var attachment in attachments)
				{
					builder.Attachments.Add(attachment);
				}
			}

			message.Body = builder.ToMessageBody();

			// The settings' third way of sending (opt_mail_sendtype 2): the SMTP server they name.
			var options = Configuration2.options;
			// Any other sendtype, or null options, falls through to the SES route below.
			if (options?.opt_mail_sendtype == 2)
			{
				if (Out.ShowDialog(string.Format(Resource1.EmailClient_ConfirmSendEmail, string.Join("\n", message.To.Select(p => p.Name).ToArray()) + (message.Cc.Count > 0 ? "\n" + string.Join("\n", message.Cc.Select(p => p.Name + " (cc)").ToArray()) : "")), Resource1.Common_Warning, OutChoices.OKCancel, DialogType.Warning) == OutResult.Cancel)
				{
					result.Items.Add(new ResultItem() { Tag = "usercancel" });
					return (result);
				}
				try
				{
					Configuration.Out.LoadingApp(null);
					using (var smtp = new MailKit.Net.Smtp.SmtpClient())
					{
						// SecureSocketOptions.Auto lets MailKit choose SSL or STARTTLS based on
						// the port. Authentication is skipped when no username is configured.
						smtp.Connect(options.opt_mail_smtphost, options.opt_mail_smtpport, MailKit.Security.SecureSocketOptions.Auto);
						if (!string.IsNullOrEmpty(options.opt_mail_smtpusername))
							smtp.Authenticate(options.opt_mail_smtpusername, options.opt_mail_smtppassword);
						smtp.Send(message);
						smtp.Disconnect(true);
					}
				}
				catch (Exception ex)
				{
					Utils.Exc(ex);
					// An SMTP failure does not throw to the caller. It is returned as an item that
					// includes the exception text.
					result.Items.Add(new ResultItem() { Message = Resource1.EmailClient_CannotSendEmail + "\n" + ex.Message });
				}
				return (result);
			}

			SendRawEmailRequest request = null;

			request = new SendRawEmailRequest();


			var awslambda = tornevo.Core.Aws._AwsHelper.CreateLambdaForOwner();

			if (awslambda == null)
			{
				result.Items.Add(new ResultItem() { Tag = "awslambda=null", Message = Resource1.EmailClient_CannotSendEmail });
				return (result);
			}

			string userLicenceInfo = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(tornevo.Core.Registration.UserRegInfo.AWSIAM);
			string userLicenceFsm = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(tornevo.Core.Registration.UserRegInfo.PrimaryAFM);
			string fromText = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(string.Join(", ", new[] { from }));
			string toText = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(string.Join(", ", new[] { to }));

			// The payload names the user plus the sender and recipient strings, each JSON-encoded
			// by the serializer so they can be embedded as quoted values. The reply is expected to
			// carry temporary credentials.
			var rr3 = awslambda.client.Invoke(new InvokeRequest()
			{
				FunctionName = "assumeRoleToSendEmail",
				Payload = "{\"user\": " + userLicenceFsm + ", \"from\": " + fromText + ", \"to\": " + toText + "}"
			});

			var jsstr2 = (Encoding.ASCII.GetString(rr3.Payload.ToArray()));
			var dict = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Dictionary<string, string>>(jsstr2);

			// The reply must deserialize to exactly three keys: accessid, accesskey and token.
			// Anything else, including an extra key, ends the call with support code E012.
			if (dict == null || dict.Count != 3 || !dict.ContainsKey("accessid") || !dict.ContainsKey("accesskey") || !dict.ContainsKey("token"))
			{
				result.Items.Add(new ResultItem() { Message = string.Format(Resource1.Common_ContactSupportIssue, "E012") });
				return (result);
			}

			var ses = new AwsEmail(dict["accessid"], dict["accesskey"], dict["token"]);


			if (ses == null)
			{
				result.Items.Add(new ResultItem() { Tag = "awsses=null" });
				return (result);
			}

			if (ses != null)
			{
				var sesclient = ses.client;

				if (request != null)
				{
					if (Out.ShowDialog(string.Format(Resource1.EmailClient_ConfirmSendEmail, string.Join("\n", message.To.Select(p => p.Name).ToArray()) + (message.Cc.Count > 0 ? "\n" + string.Join("\n", message.Cc.Select(p => p.Name + " (cc)").ToArray()) : "")), Resource1.Common_Warning, OutChoices.OKCancel, DialogType.Warning) == OutResult.Cancel)
					{
						result.Items.Add(new ResultItem() { Tag = "usercancel" });
						return (result);
					}

					try
					{
						Configuration.Out.LoadingApp(null);

						using (var memstream = new MemoryStream())
						{
							message.WriteTo(memstream);

							request.RawMessage = new RawMessage(memstream);
						}

						var response = sesclient.SendRawEmail(request);

						// A non-OK HTTP status is only logged, and the result stays free of items.
						if (response.HttpStatusCode != HttpStatusCode.OK)
							Utils.WriteLine("Sending Email Return code: " + ((System.Net.HttpStatusCode)response.HttpStatusCode).ToString(), true);
					}
					catch (Exception ex)
					{
						Utils.Exc(ex);
						// Exceptions raised while sending are logged and reported without the
						// exception text, unlike on the SMTP route.
						result.Items.Add(new ResultItem() { Message = Resource1.EmailClient_CannotSendEmail });
						return (result);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns "[name|url]" in result.Object, where name is the local file name and url is a
		/// presigned link to the object key built from the file and the target folder. With async
		/// true the transfer is started but not awaited, so the link can be generated before the
		/// upload finishes.
		/// </summary>
		internal static Result<string> UploadObject(string target_folder, string local_fullfilename, bool async = false)
		{
			var result = new Result<string>();

			var upload = "";
			string ret = null;

			try
			{
				awss3 = null; //create new awskeys from the lambda function
				awss3 = tornevo.Core.Aws._AwsHelper.CreateS3ForOwner();

				if (awss3 == null)
				{
					result.Items.Add(new ResultItem() { Tag = "awss3=null" });
					return (result);
				}

				var filename = System.IO.Path.GetFileName(local_fullfilename);

				if (async)
				{
					_ = awss3.TransferUploadAsyncWithProgress(local_fullfilename, target_folder, null);
				}
				else
				{
					var res = awss3.PutObject(local_fullfilename, target_folder).GetAwaiter().GetResult();
				}

				upload = awss3.GeneratePreSignedURL(AwsS3.GetObjectKey(local_fullfilename, target_folder), new DateTime(2038, 1, 1));

				if (string.IsNullOrWhiteSpace(upload))
				{
					result.Items.Add(new ResultItem() { Message = Resource1.EmailClient_CannotUploadAttachment });
					return (result);
				}

				ret = string.Format("[{0}|{1}]", filename, upload);
			}
			catch (Exception ex)
			{
				Utils.Exc(ex);
				result.Items.Add(new ResultItem() { Message = Resource1.EmailClient_CannotUploadAttachment });
				return (result);
			}

			result.Object = ret;

			return (result);
		}

		internal static string[] SplitEmailAddresses(string addresses)
		{
			var emails = addresses.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()).ToArray();

			return (emails);
		}

		static Regex MailRegex = new Regex(@"^[-a-zA-Z0-9!#$%&'*+/=?^_`{|}~]+(?:\.[-a-z0-9!#$%&'*+/=?^_`{|}~]+)*@(?:[a-zA-Z0-9]([-a-zA-Z0-9]{0,61}[a-zA-Z0-9])?\.)*(?:aero|arpa|asia|biz|cat|com|coop|edu|gov|info|int|jobs|mil|mobi|museum|name|net|org|pro|tel|travel|[a-z][a-z])$", RegexOptions.Compiled);

		/// <summary>
		/// Null input counts as valid. Otherwise the first address that fails the regex is
		/// returned, tagged with that address, and later addresses are not checked.
		/// </summary>
		internal static ResultItem ValidateEmailAddresses(string addresses)
		{
			if (addresses != null)
			{
				foreach (var p in SplitEmailAddresses(addresses))
				{
					if (!MailRegex.IsMatch(p.Trim()))
					{
						ResultItem ret = null;

						ret = new ResultItem() { Tag = p.Trim(), Message = Resource1.EmailClient_EmailAddressIsNotValid };

						return (ret);
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Reads the field value from the provider and validates its string form, so a null value
		/// passes. On failure it sets the item's Field from the field's attributes.
		/// </summary>
		internal static ResultItem ValidateEmailAddresses<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
		{
			ResultItem ret = null;

			var f = provider.GetField(propertyname);

			var addresses = f.Value;

			ret = ValidateEmailAddresses(addresses?.ToString());

			if (ret != null)
				ret.Field = f.FieldAttributes.Field;

			return ret;
		}
	}
}
