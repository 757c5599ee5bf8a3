/*
 * OwnerData is an ORM model for an owner record: expiry, email, mods, read-only flag, auth
 * recipients and remote user id. Its fields are exposed to the ORM layer through cached ORMFields
 * sets. Secondary owners are stored in one string. ToSecondaryOwnersFlat writes each owner as a
 * colon-separated record, and ParseSecondaryOwners splits such records on ';' or ',' and reads the
 * fields back by position. GetByName maps external feature names onto properties. The two cached
 * field sets are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System.Linq.Expressions;

namespace tornevo.Core.Licensing;


[Model]
public class OwnerData : ORMObject
{
	public string owner { get; set; }
	public DateTime? expires { get; set; }
	public string email { get; set; }
	public string mods { get; set; }
	public bool isreadonly { get; set; }
	public string[] authrecipients { get; set; }
	public bool isprimaryowner { get; set; }
	/// <summary>
	/// Gives one "owner -&gt; recipient" line per recipient, joined by ToTextLines. For example,
	/// owner "a" with recipients x and y gives "a -&gt; x" and "a -&gt; y". It is null when there
	/// are no recipients.
	/// </summary>
	public string authrecipients_flat { get => authrecipients == null || !authrecipients.Any() ? null : authrecipients.Select(x => owner + " -> " + x).ToTextLines();	}
	public string awsiam { get; set; }
	public string secondary_owners { get; set; }
	public string pkey { get; set; }
	public string payment { get; set; }
	public string remote { get; set; }
	public int remote_userid { get; set; }

	[ModelAttributes(WidgetAttributes = WidgetAttr.DeleteLink)]
	public string RemoveOwner => owner;
	/// <summary>
	/// Null when no expiry is set; otherwise it compares against Configuration.Now rather than the
	/// system clock.
	/// </summary>
	public bool? HasExpired => expires.HasValue ? (expires.Value < Configuration.Now) : null;

	private static ORMFields _ormfields;
	private static ORMFields _ormfieldsWithRemove;
	

	/// <summary>
	/// Builds both static field sets on the first call, from whichever instance makes it. With
	/// reloadValues they are refilled from this instance. Without it they keep the values of the
	/// last instance that reloaded them.
	/// </summary>
	public ORMFields GetORMFieldArray(bool with_removelink, bool reloadValues)
	{
		if (_ormfields == null)
		{
			_ormfields = CreateORMFieldsStatic(DBMetaData);
			_ormfieldsWithRemove = CreateORMFieldsStatic(DBMetaData);
			// Only the remove-link set gets the RemoveOwner field, which is rendered with a
			// delete-link widget.
			_ormfieldsWithRemove.Add(DBMetaData.GetField<OwnerData>(x => x.RemoveOwner, this));
		}

		if (reloadValues)
		{
			_ormfields.InitObject(this);
			_ormfieldsWithRemove.InitObject(this);
		}
			
		if (with_removelink)
			return _ormfieldsWithRemove;

		return _ormfields;
	}

	/// <summary>
	/// New fields holding this owner's values, without the remove link (a secondary owner's row);
	/// with ignoreExpires without the expires field. The shared sets of GetORMFieldArray hold the
	/// values of the owner loaded last, so rows of several owners cannot be built from them.
	/// </summary>
	public ORMFields GetSecondaryOwnerFields(bool ignoreExpires)
	{
		var fields = new ORMFields(CreateORMFieldsStatic(DBMetaData)
			.Where(f => !(ignoreExpires && f.PropertyName == nameof(expires))));
		fields.InitObject(this);
		return fields;
	}

	private static ORMFields CreateORMFieldsStatic(DBMetadata dbm)
	{
		return new ORMFields(dbm.GetField<OwnerData>(x => x.owner, null)
				.Get<OwnerData>(x => x.expires)
				.Get<OwnerData>(x => x.email)
				.Get<OwnerData>(x => x.mods)
				.Get<OwnerData>(x => x.authrecipients_flat)
				.Get<OwnerData>(x => x.isreadonly)
				.Get<OwnerData>(x => x.remote_userid));
	}

	/// <summary>
	/// The captions follow the field order of CreateORMFieldsStatic. The last entry is null when no
	/// remove link is wanted, so callers must skip nulls, as ToString2 does.
	/// </summary>
	public static string[] CaptionsArray(bool with_removelink) => new string[] { 
																				"owner", 
																				"expires", 
																				"email", 
																				"mods", 
																				"authrecipients_flat", 
																				"isreadonly",
																				"remote_userid",
																				with_removelink ? "[X]" : null 
																			   };

	public string ToString2()
	{
		var captions = CaptionsArray(false).Where(x => !string.IsNullOrEmpty(x));
		// Passing true refills the shared static field sets with this owner's values before
		// reading them.
		var dict = this.GetORMFieldArray(false, true).ToDict();
		
		List<string> fields = new();

		foreach(var key in captions) 
		{
			var value = (object)"";

			// When a key is missing, TryGetValue sets value to null, replacing the "" above, so
			// the entry prints as "key:" with nothing after it.
			if (dict.TryGetValue(key, out value))
			{
				if (value != null) value = value.ToDefaultString();
			}
			
			fields.Add(key + ":" + value);
		
		}

		return string.Join(", ", fields);

	}

	/// <summary>
	/// Writes fields in the positions ParseSecondaryOwners reads: owner, expires, email, mods, "1"
	/// for read-only, recipients joined by '#', and remote id. A remote id of 0 becomes empty.
	/// </summary>
	public string ToSecondaryOwnersFlat()
	{
		var list1 = new List<object>() {  
										owner, 
										expires, 
										email, 
										mods, 
										isreadonly ? "1" : "",  
										authrecipients == null || !authrecipients.Any() ? "" : string.Join('#', authrecipients),
										remote_userid != 0 ? remote_userid : "",
													  };

		// TrimEnd drops trailing empty fields, so an owner with only a name gives "bob" instead of
		// "bob::::::".
		var rest = list1.Select(x => x.ToDefaultString()).ToText(":").TrimEnd(':');

		return rest;
	} 

	/// <summary>
	/// Some feature names differ from the property names, such as "verifiedemail" for email and
	/// "remote_user_id" for remote_userid. "features2" always gives "", and unknown names give
	/// null.
	/// </summary>
	public string GetByName(string featurename)
	{
		if (featurename == "owner") return owner;
		if (featurename == "expires") return expires.ToDefaultString();
		if (featurename == "secondary_owners") return secondary_owners;
		if (featurename == "verifiedemail") return email;
		if (featurename == "mods") return mods;
		if (featurename == "features2") return "";
		if (featurename == "awsiam") return awsiam;	
		// For example, recipients x and y give "[x,y]"; none gives "".
		if (featurename == "auth_recipients") return authrecipients != null && authrecipients.Length > 0 ? "[" + string.Join(",", authrecipients) + "]" : "";
		if (featurename == "payment") return payment;
		if (featurename == "remote") return remote;
		if (featurename == "remote_user_id") return remote_userid == 0 ? null : remote_userid.ToString();
		


		return null;
	}

	public static OwnerData[] ParseSecondaryOwners(string secondary_owners)
	{
		List<OwnerData> result = new List<OwnerData>();

		if (secondary_owners != null) 
		{
			var soarr = secondary_owners.Split(';',',');
			foreach(var so in soarr) 
			{
				var values = so.Split(':').Select(x => x.Trim()).ToArray();
				var item = new OwnerData() { owner = values[0] };

				if (values.Length > 1 && !string.IsNullOrWhiteSpace(values[1]) && DateTime.TryParse(values[1], out var dt))
				{
					item.expires = dt;
				}
				
				if (values.Length > 2 && !string.IsNullOrWhiteSpace(values[2])) 	item.email = values[2];
				if (values.Length > 3 && !string.IsNullOrWhiteSpace(values[3])) 	item.mods = values[3];
				// Only the exact text "1" sets read-only; any other value leaves it false.
				if (values.Length > 4 && !string.IsNullOrWhiteSpace(values[4])) 	if (values[4] == "1") item.isreadonly = true;
				if (values.Length > 5 && !string.IsNullOrWhiteSpace(values[5])) 
				{
					if (!string.IsNullOrWhiteSpace(values[5]))
					{
						item.authrecipients = values[5].Split('#', StringSplitOptions.RemoveEmptyEntries);
					}					
				}

				if (values.Length > 6 && !string.IsNullOrWhiteSpace(values[6]) && int.TryParse(values[6], out var val)) item.remote_userid = val;

				


				result.Add(item);
			}	
		} 

		return result.ToArray();
	}


	/// <summary>
	/// Null or empty input gives null. Single quotes are stripped from the ends of each entry
	/// before it is enclosed again, so entries that are already quoted do not get a second pair.
	/// </summary>
	public static string SerializeRemoteArray(string[] remote)
	{
		if (remote == null || remote.Length == 0)
			return null;

		return remote.Select(x => x.Trim('\'').Enclose(In.SingleQ)).ToText(",").Enclose(In.SquareB);
	}



}
