/*
 * Maps rows of the Messages table to message objects and resolves each message's language tag into
 * LangEnum and CultureNamesEnum, falling back to Greek.
 */
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.API.Authentication;
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using alneria.Connectivity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;

namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "Messages")]
	public class Message : ORMObject
	{
		public Message() : base()
		{
			Code = -1;
		}
		public Message(Dict row) : base(row) { }
		public Message(DataRow row) : base(row) { }

		[ModelAttributes(Field = "mess_code")]
		public override int Code { get; set; }
		[JsonIgnore()]
		public override string UserId { get; set; }
		[ModelAttributes(Field = "mess_name")]
		public string Name { get; set; }
		[ModelAttributes(Field = "mess_descr")]
		public string Text { get; set; }
		[ModelAttributes(Field = "mess_imagename")]
		public string mess_imagename { get; set; }
		[ModelAttributes(Field = "mess_unassigned")]
		public bool mess_unassigned { get; set; }
		[ModelAttributes(Field = "mess_lang")]
		public string mess_lang { get; set; }
		/// <summary>
		/// Pairs the message text with its resolved language as a Str value.
		/// </summary>
		public Str LText => new(Text, Lang);
		/// <summary>
		/// A null mess_lang is looked up as the empty key, which maps to el.
		/// </summary>
		public LangEnum Lang => LangMapping[mess_lang ?? ""];


		/// <summary>
		/// Accepts both "gr" and "el" for Greek; any other tag, null included, also gives el.
		/// </summary>
		public CultureNamesEnum CultureName =>mess_lang switch 
		{ 
			"gr"=> CultureNamesEnum.el,
			"el" => CultureNamesEnum.el, 
			"en"=> CultureNamesEnum.en,
			_ => CultureNamesEnum.el, 		
		};
		private static Dictionary<string, LangEnum> LangMapping = new()
		{
			{ "el", LangEnum.el }, { "en", LangEnum.en }, { "", LangEnum.el } // Default to Greek ("el")
		};
		public static LangEnum GetLangOrDefault(string lang)
		{
			// Lower-cases first, so "EN" gives en; null becomes the empty key, and unknown tags
			// return el.
			lang = lang?.ToLower() ?? "";
			if (LangMapping.ContainsKey(lang))
			{
				return LangMapping[lang];
			}			
			return LangEnum.el; // Default to Greek ("el")
		}
		public static LangEnum? DefaultLanguage = LangEnum.el;


	}
}
