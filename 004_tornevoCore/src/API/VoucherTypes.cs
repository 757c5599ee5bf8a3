/*
 * Creates and edits voucher types in the database, and converts group names into Latin-letter keys
 * for them. Create builds the primary voucher type through CreateVoucherType, then optionally
 * builds cancel, credit and cancel-of-credit companions from copies of it and links them back.
 * CreateVoucherType allocates codes from the ListOfValues range starting at 500 through
 * GetNext500Code. It also writes the ListOfValues, VoucherTypes, VoucherCopies and Messages rows,
 * with group parents coming from UpdateVoucherTypesGroup and translated names from UpdateNames.
 * All writes go through the shared Configuration connection and the caller-supplied connection
 * string, and the provider object is reassigned as each companion is created.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

using alneria.Connectivity;

using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.API;
using VoucherTypeSeries = tornevo.Core.ORM.Model.VoucherTypeSeries;

namespace tornevo.Core.API;

public class VoucherTypes:APIClass
{
	#region Shorthands
	/// <summary>
	/// Shorthands for the connection held by Configuration; each read goes back to Configuration,
	/// so a changed connection is picked up on the next access.
	/// </summary>
	protected static alneria.Connectivity.ConnBase conn => Configuration.conn;
	protected static alneria.Connectivity.ConnSqlServer connserver => Configuration.conn_server;
	protected static alneria.Connectivity.Db db => Configuration.conn.Db;
	#endregion

	#region Create / Edit
	/// <summary>
	/// createonly with a positive code means the primary already exists and is only loaded;
	/// newcode, when given, replaces the next free code for the primary only. Each companion step
	/// returns early if the merged result is no longer Finished, leaving the steps already done in
	/// place.
	/// </summary>
	internal static Result<VoucherType> Create(VoucherTypeProvider provider,string cstring,bool createonly=false,int? newcode=null)
	{
		// Query logging is switched on for everything that follows and is not switched back off in
		// this method.
		Configuration.SetLogQueries(true);
		Configuration.LogQueriesForScript = true;

		Result<VoucherType> res=new Result<VoucherType>();

		// The voucher itself
		VoucherType vtyp_cancel=provider.Object.Copy(true);
		VoucherType vtyp_credit=provider.Object.Copy(true);

		// A new primary (Code <= 0) is always created; an existing one is updated through
		// CreateVoucherType unless createonly asks only to load it.
		if(provider.Object.Code<=0 || !createonly)
			res.MergeItemsOrObject(CreateVoucherType(provider,cstring,false,false,newcode),false);
		else
		{
			provider.Object=conn.ORMObject<VoucherType>(provider.Object.Code);
			res.Object=provider.Object;
		}

		int vtyp_code=provider.Object.Code;

		// The companion transaction is the sign-inverse of the primary: Debit and NegativeDebit
		// swap, as do Credit and NegativeCredit. Any other value leaves None, which is then given
		// to both the cancel and the credit companion.
		TransactionTypeEnum tt_cancel=TransactionTypeEnum.None;
		if(provider.Object.TransactionToCustomer==TransactionTypeEnum.Debit)
			tt_cancel=TransactionTypeEnum.NegativeDebit;
		else if(provider.Object.TransactionToCustomer==TransactionTypeEnum.NegativeDebit)
			tt_cancel=TransactionTypeEnum.Debit;
		else if(provider.Object.TransactionToCustomer==TransactionTypeEnum.Credit)
			tt_cancel=TransactionTypeEnum.NegativeCredit;
		else if(provider.Object.TransactionToCustomer==TransactionTypeEnum.NegativeCredit)
			tt_cancel=TransactionTypeEnum.Credit;

		if(provider.HasCancel)
		{
			// A cancel voucher is built only when the primary has no positive link yet, so
			// repeated calls reuse the existing one instead of creating duplicates.
			if((res.Object.vtyp_cancel_voucher??0)<=0)
			{
				vtyp_cancel.TransactionToCustomer=tt_cancel;

				// The companion points back to the primary through vtyp_relative and is kept out
				// of any group by clearing its parent.
				vtyp_cancel.vtyp_relative=vtyp_code;
				vtyp_cancel.DefaultShippingPurpose="void";

				vtyp_cancel.vtyp_lval_code_parent=null;

				// provider is reused for the companion, so after this point provider.Object is the
				// cancel voucher and the primary is reached through res.Object.
				provider.Object=vtyp_cancel;
				var cancel_res=CreateVoucherType(provider,cstring,true);
				res.MergeItems(cancel_res);
				if(!res.Finished)
					return res;

				// The new companion code is stored on the primary and saved, which is what the <=
				// 0 test above checks on a later call.
				res.Object.vtyp_cancel_voucher=provider.Object.Code;
				res.Object.SaveChanges(false,false,false,cstring);
			}
			else
				vtyp_cancel=conn.ORMObject<VoucherType>(res.Object.vtyp_cancel_voucher!.Value);
		}

		if(provider.HasCredit)
		{
			if((res.Object.vtyp_credit_voucher??0)<=0)
			{
				// The credit voucher takes the same inverted transaction as the cancel voucher.
				vtyp_credit.TransactionToCustomer=tt_cancel;

				vtyp_credit.vtyp_relative=vtyp_code;
				vtyp_credit.DefaultShippingPurpose="return_credit";
				vtyp_credit.vtyp_lval_code_parent=null;

				// All three myDATA invoice types are cleared first; only sales credits get a
				// value, so a purchase credit keeps them null.
				vtyp_credit.MyDataInvoiceType=vtyp_credit.MyDataInvoiceTypeInEU=vtyp_credit.MyDataInvoiceTypeNonEU=null;
				if (vtyp_credit.IsSales)
				{
					InvoiceType? has_mydata=null;
					// The support check runs on whatever object provider holds at this point; when
					// it is anything other than NotSupportedVoucherType, all three fields receive
					// InvoiceType.Item51.
					if (provider.Object.MyDataSupported() != tornevo.Core.ORM.Model.myDATA.MyDataSupported.NotSupportedVoucherType)
						has_mydata=InvoiceType.Item51;

					vtyp_credit.MyDataInvoiceType=vtyp_credit.MyDataInvoiceTypeInEU=vtyp_credit.MyDataInvoiceTypeNonEU=has_mydata;
				}

				provider.Object=vtyp_credit;
				var credit_res=CreateVoucherType(provider,cstring,iscredit:true);
				res.MergeItems(credit_res);
				if(!res.Finished)
					return res;

				res.Object.vtyp_credit_voucher=provider.Object.Code;
				res.Object.SaveChanges(false,false,false,cstring);
			}
		}

		// The cancel of a credit voucher is made whenever a credit link exists, whether it was
		// created just now or earlier, and it is created again on every call.
		if(provider.HasCredit && provider.HasCancelOfCredit && (res.Object.vtyp_credit_voucher??0)>0)
		{
			// Canceling of a credit voucher
			vtyp_credit=conn.ORMObject<VoucherType>(res.Object.vtyp_credit_voucher!.Value);
			var vtyp_canceling=vtyp_credit.Copy(true);

			// Code -1 forces CreateVoucherType to allocate a fresh code instead of updating the
			// credit voucher it was copied from.
			vtyp_canceling.Code=-1;
			// Reversing the credit means going back to the primary's own transaction direction, so
			// both transaction fields are taken from the primary.
			vtyp_canceling.TransactionToCustomer=res.Object.TransactionToCustomer;
			vtyp_canceling.TransactionToTaxOnly=res.Object.TransactionToTaxOnly;
			vtyp_canceling.vtyp_credit_voucher=null;
			vtyp_canceling.vtyp_cancel_voucher=null;
			vtyp_canceling.ManualHasCredit=false;
			vtyp_canceling.vtyp_manual_credit=0;
			vtyp_canceling.MyDataInvoiceType=vtyp_canceling.MyDataInvoiceTypeInEU=vtyp_canceling.MyDataInvoiceTypeNonEU=null;

			vtyp_canceling.vtyp_relative=vtyp_credit.Code;

			vtyp_canceling.DefaultShippingPurpose="void";
			vtyp_canceling.vtyp_lval_code_parent=null;

			provider.Object=vtyp_canceling;
			var credit_cancel_res=CreateVoucherType(provider,cstring,true,false);
			res.MergeItems(credit_cancel_res);
			if(!res.Finished)
				return res;

			// When no credit name is given, the generic name becomes the translated
			// "CreditVoucher" followed by the primary's generic name, as the provider gives it
			// (the names CreateVoucherType has just written are not in the cached messages yet).
			var names_voucher=(!string.IsNullOrEmpty(provider.CreditName)?provider.CreditName:(Translations.S("CreditVoucher")+" "+provider.NameGen?.Replace("#","")));
			// The credit voucher's generic name and English name ("Credit for " plus the primary's
			// English name) are rewritten here; the other names are passed as null and stay
			// unchanged.
			VoucherTypes.UpdateNames(cstring,vtyp_credit.Code,vtyp_credit.IsSales,null,names_voucher,null,"Credit for "+provider.NameEnglish,null,null);
			// The credit voucher links to its own cancel voucher, mirroring how the primary links
			// to its companions.
			vtyp_credit.vtyp_cancel_voucher=provider.Object.Code;
			vtyp_credit.SaveChanges(false,false,false,cstring);
		}

		return res;
	}

	/// <summary>
	/// Saves the voucher type, then pushes the cancel and credit start numbers onto the linked
	/// companion objects, then saves the extra record. It stops at the first step that reports
	/// errors.
	/// </summary>
	public static Result<VoucherType> Edit(Provider<VoucherType> provider)
	{
		Result<VoucherType> res=new Result<VoucherType>();
		VoucherType vtyp=provider.Object;

		var dc=vtyp.SaveChanges();
		res.MergeItems(dc);
		if(res.HasErrors)
			return res;

		// A start number is copied only when it is non-blank and the companion object is loaded;
		// otherwise that companion is left unchanged.
		if(!string.IsNullOrWhiteSpace(vtyp.StartNumberCancelInitSeries) && vtyp._HasCancelVoucher!=null)
		{
			vtyp._HasCancelVoucher.StartNumberInitSeries=vtyp.StartNumberCancelInitSeries; // We don't set pattern because it's not used
			res.MergeItems(vtyp._HasCancelVoucher.SaveChanges());
		}
		if(res.HasErrors)
			return res;

		// Unlike the cancel branch, the credit start number is trimmed before the blank test and
		// before it is stored.
		if (!string.IsNullOrWhiteSpace(vtyp.StartNumberCreditInitSeries.Trim()) && vtyp._HasCreditVoucher!=null)
		{
			vtyp._HasCreditVoucher.StartNumberInitSeries=vtyp.StartNumberCreditInitSeries.Trim(); // We don't set pattern because it's not used
			res.MergeItems(vtyp._HasCreditVoucher.SaveChanges());
		}
		if(res.HasErrors)
			return res;

		// The extra record is optional; with none, the result from the saves above is returned as
		// is.
		VoucherTypeExtra extra=vtyp.GetExtra();
		if(extra!=null)
		{
			var xres=VoucherTypeExtras.Edit(new(extra));
			res.MergeItems(xres);
			if(res.HasErrors)
				return res;
		}

		return res;
	}

	/// <summary>
	/// Creates or updates one voucher type row with its ListOfValues entry. Only a primary (neither
	/// iscancel nor iscredit) outside a migration also gets copies, a group and names written here.
	/// </summary>
	static Result<VoucherType> CreateVoucherType(VoucherTypeProvider provider,string cstring,bool iscancel=false,bool iscredit=false,int? newcode=null)
	{
		Result<VoucherType> res=new Result<VoucherType>();
		VoucherType vtyp=provider.Object;

		// A new voucher type gets in-menu metadata, the initial series start number, an empty
		// pattern and leaf status before any code is assigned.
		if(vtyp.Code<=0) // Needs new code
		{
			provider.Object.vtyp_metadata="inmenu";
			provider.Object.StartNumberInitSeries=VoucherTypeSeries.InitStartNumber;
			provider.Object.vtyp_pattern="";
			provider.Object.vtyp_isleaf=1;

			// The code comes from newcode when supplied, otherwise it is one above the highest
			// ListOfValues code of 500 or more; with a highest of 612 the new code is 613.
			int code=newcode??GetNext500Code(cstring);
			int lval_code=conn.InsertRecord(cstring,"ListOfValues",[
					conn.Db.DbParameter("@lval_code",code),
					conn.Db.DbParameter("@lval_name",(vtyp.IsSales?1:0)+"_..."),
					conn.Db.DbParameter("@lval_typename",(vtyp.IsSales ? "invoicetype" : "invoicetype_expenses"))
				],IdentityInsert.IncludePrimaryKey);

			// The identity returned by the insert is dropped; with IdentityInsert.IncludePrimaryKey the row takes
			// the explicit code, and later lookups rely on that.
			lval_code=code;

			// The VoucherTypes row uses the same number for its own key and for its ListOfValues
			// reference, so the two tables stay aligned by code.
			conn.InsertRecord(cstring,"VoucherTypes",[
					conn.Db.DbParameter("@vtyp_code",code),
					conn.Db.DbParameter("@lval_code",lval_code)
				],IdentityInsert.IncludePrimaryKey);

			vtyp.Code=code;
			vtyp.lval_code=code;
		}

		var code_=vtyp.Code;

		var updcode="";
		// The list name is the sales flag, the code and an optional suffix: a sales cancel voucher
		// with code 613 gets "1_613_Cancel", and a purchase credit with code 700 gets
		// "0_700_Credit".
		var name=(vtyp.IsSales ? 1 : 0)+"_"+code_.ToString()+(iscancel ? "_Cancel" : "")+(iscredit ? "_Credit" : "");
		// The returned row count is kept; menus are added further down only when this update
		// touched a row.
		var count=conn.UpdateRecords(cstring,"ListOfValues","lval_code ="+code_.ToString(),[
				conn.Db.DbParameter("lval_name",name),
				conn.Db.DbParameter("lval_visible",vtyp.Visible),
				conn.Db.DbParameter("lval_typename",(vtyp.IsSales ? "invoicetype" : "invoicetype_expenses"))
			],out updcode,false);
		
		if(!iscredit && !iscancel && !provider.Migration)
		{
			// Copies
			var ccps=provider.VoucherCopies.Split('#').Select(c => {
					if(c=="0" || c=="") return VoucherCopiesEnum.None;
					if(c=="1") return VoucherCopiesEnum.OriginalCopy;
					if(c=="2") return VoucherCopiesEnum.StubCopy;
					if(c=="3") return VoucherCopiesEnum.AccountingCopy;
					else throw new Exception();
				}).ToList();

			foreach(var cc in ccps)
			{
				if(cc==VoucherCopiesEnum.None)
					continue;

				// Each selected copy is upserted by voucher code plus the list code that
				// Data.VoucherCopies gives for the copy kind, so repeated calls update
				// vcop_visible instead of adding rows.
				conn.InsertOrReplaceRecord(cstring,"VoucherCopies"
					,[conn.Db.DbParameter("@vtyp_code",code_)
					,conn.Db.DbParameter("@lval_code",Data.VoucherCopies[cc])
					,conn.Db.DbParameter("@vcop_visible",vtyp.Visible)
					]
					,"vtyp_code ="+code_.ToString()+" and lval_code ="+Data.VoucherCopies[cc].ToString()
					,"@vcop_visible"
					,IdentityInsert.No);
			}

			// A failed group update ends the method before names or the object are saved,
			// returning the group errors.
			var group_res=UpdateVoucherTypesGroup(cstring,provider.Group,vtyp.IsSales);
			if(!group_res.Finished)
			{
				res.MergeItems(group_res);
				return res;
			}

			// The second-level group code from UpdateVoucherTypesGroup becomes the voucher type's
			// parent.
			vtyp.vtyp_lval_code_parent=group_res.Object;
			UpdateNames(cstring,code_,vtyp.IsSales,provider.Name,provider.NameGen,provider.ShortName,provider.NameEnglish,provider.CancelName,provider.CreditName);
		}
		
		// The object is saved for primaries and companions alike, after its code and parent have
		// been filled in above.
		provider.Object.Save(false,false,false,cstring);
		Upgrade.Upgrade_VoucherTypeExtra(cstring);
		
		// Menus are only added for a primary whose ListOfValues row was found and updated.
		if(!iscancel && !iscredit && count>0)
		{
			Upgrade.AddMenus(cstring,provider.VoucherTypeGroup==1,false);
		}

		res.Object=provider.Object;

		return res;
	}
	#endregion

	#region Names
	/// <summary>
	/// Writes the translated names of one voucher type into Messages, one row per non-null
	/// argument; a null argument leaves that message unchanged.
	/// </summary>
	public static void UpdateNames(string cstring,int vtyp_code,bool issales,string? name,string? namegen,string? shortname,string? nameenglish,string? cancelname,string? creditname)
	{
		// Both flags are false, so the key is only the sales flag and the code: sales code 613
		// gives "1_613", with "Gen", "Short", "Cancel" or "Credit" appended for the other names.
		bool cancel=false;
		bool credit=false;
		
		var msg_name=(issales ? 1 : 0)+"_"+vtyp_code.ToString()+(cancel ? "_Cancel" : "")+(credit ? "_Credit" : "");
		if(name!=null)
		{
			// Rows with a null language hold the default text; each write replaces the row
			// matching the name and null language, or inserts it.
			APIClass.Connection.InsertOrReplaceRecord(cstring,"Messages",[
					APIClass.Connection.Db.DbParameter("@mess_descr",name),
					APIClass.Connection.Db.DbParameter("@mess_name",msg_name),
				],"mess_name = '"+ConnSql.Safe(msg_name)+"' and mess_lang is NULL",useidentityinsert: IdentityInsert.No);

		}

		if(namegen!=null)
		{
			APIClass.Connection.InsertOrReplaceRecord(cstring,"Messages",[
					APIClass.Connection.Db.DbParameter("@mess_descr",namegen),
					APIClass.Connection.Db.DbParameter("@mess_name",msg_name+"Gen"),
				],"mess_name = '"+ConnSql.Safe(msg_name+"Gen")+"' and mess_lang is NULL",useidentityinsert: IdentityInsert.No);
		}

		if(shortname!=null)
		{
			APIClass.Connection.InsertOrReplaceRecord(cstring,"Messages",[
					APIClass.Connection.Db.DbParameter("@mess_descr",shortname),
					APIClass.Connection.Db.DbParameter("@mess_name",msg_name+"Short"),
				],"mess_name = '"+ConnSql.Safe(msg_name+"Short")+"' and mess_lang is NULL",useidentityinsert: IdentityInsert.No);
		}

		if(cancelname!=null)
		{
			APIClass.Connection.InsertOrReplaceRecord(cstring,"Messages",[
					APIClass.Connection.Db.DbParameter("@mess_descr",cancelname),
					APIClass.Connection.Db.DbParameter("@mess_name",msg_name+"Cancel"),
				],"mess_name = '"+ConnSql.Safe(msg_name+"Cancel")+"' and mess_lang is NULL",useidentityinsert: IdentityInsert.No);
		}

		if(creditname!=null)
		{
			APIClass.Connection.InsertOrReplaceRecord(cstring,"Messages",[
					APIClass.Connection.Db.DbParameter("@mess_descr",creditname),
					APIClass.Connection.Db.DbParameter("@mess_name",msg_name+"Credit"),
				],"mess_name = '"+ConnSql.Safe(msg_name+"Credit")+"' and mess_lang is NULL",useidentityinsert: IdentityInsert.No);
		}		

		if(nameenglish!=null)
		{
			// The English name is written under both the plain key and the "Gen" key with language
			// "en", so both lookups have an English text.
			APIClass.Connection.InsertOrReplaceRecord(cstring,"Messages",[
					APIClass.Connection.Db.DbParameter("@mess_descr",nameenglish),
					APIClass.Connection.Db.DbParameter("@mess_name",msg_name),
					APIClass.Connection.Db.DbParameter("@mess_lang","en"),
				],"mess_name = '"+ConnSql.Safe(msg_name)+"' and mess_lang = 'en'",useidentityinsert: IdentityInsert.No);


			APIClass.Connection.InsertOrReplaceRecord(cstring,"Messages",[
					APIClass.Connection.Db.DbParameter("@mess_descr",nameenglish),
					APIClass.Connection.Db.DbParameter("@mess_name",msg_name+"Gen"),
					APIClass.Connection.Db.DbParameter("@mess_lang","en"),
				],"mess_name = '"+ConnSql.Safe(msg_name+"Gen")+"' and mess_lang = 'en'",useidentityinsert: IdentityInsert.No);
		}
	}

	/// <summary>
	/// Ensures a two-level group exists for the voucher type and returns the code of the second
	/// level. The group string is "first#second"; fewer than two parts is an error, and parts after
	/// the second are ignored.
	/// </summary>
	public static Result<int> UpdateVoucherTypesGroup(string cstring,string group,bool issales)
	{
		Result<int> res=new Result<int>();

		var groups=group.Split('#');
		if (groups.Length < 2)
		{
			res.AddError("Wrong Group value.");
			return res;
		}

		int parent=0;
		// Level 0 is looked up or created with no parent; its code then becomes the parent of
		// level 1, so "Sales#Retail" yields Retail's code under Sales.
		for (int i=0;i<2;i++)
		{
			var group_=groups[i];
			var group_name="";

			// A non-empty part gets a Latin key from Greek2Roman, and its original text is stored
			// in Messages under that key. An empty part skips this and is looked up with an empty
			// name.
			if(!string.IsNullOrEmpty(group_))
			{
				group_name=Greek2Roman(group_);
				APIClass.Connection.InsertOrReplaceRecord(cstring,"Messages",[
						APIClass.Connection.Db.DbParameter("@mess_descr",group_),
						APIClass.Connection.Db.DbParameter("@mess_name",group_name),
					],
					"mess_name = '"+ConnSql.Safe(group_name)+"'",
					useidentityinsert: IdentityInsert.No);
			}
			
			// Existing groups are matched by key and by sales or expense type, only among codes of
			// 500 or more.
			var lovs=conn.SelectLocalRecords("listofvalues"
									,"lval_code >= 500 and lval_name = '"+ConnSql.Safe(group_name)+"' and lval_typename = "+(issales ? "'invoicetype'" : "'invoicetype_expenses'")
									,null,null,cstring,true,true,null,true
									);
			if (lovs.Length==0 || lovs[0].Count==0)
			{
				// A missing group gets a new code, a ListOfValues row and a non-leaf VoucherTypes
				// row whose parent is the previous level, or DB null for the first level.
				int new_com=GetNext500Code(cstring);
				int lvalCom=APIClass.Connection.InsertRecord(cstring,"ListOfValues",[
					APIClass.Connection.Db.DbParameter("@lval_code",new_com),
					APIClass.Connection.Db.DbParameter("@lval_name",group_name),
					APIClass.Connection.Db.DbParameter("@lval_typename",(issales ? "invoicetype" : "invoicetype_expenses"))
				],IdentityInsert.IncludePrimaryKey);

				lvalCom=new_com;

				APIClass.Connection.InsertRecord(cstring,"VoucherTypes",[
					APIClass.Connection.Db.DbParameter("@vtyp_code",new_com), //=lvalCom
					APIClass.Connection.Db.DbParameter("@lval_code",lvalCom),
					APIClass.Connection.Db.DbParameter("@vtyp_isleaf",false),
					APIClass.Connection.Db.DbParameter("@vtyp_issales",issales),
					APIClass.Connection.Db.DbParameter("@vtyp_lval_code_parent",parent>0 ? parent.ToString() : DBNull.Value)
				],IdentityInsert.IncludePrimaryKey);

				parent=new_com;
			}
			else
			{
				// The first matching row wins when more than one group has the same name.
				parent=(int)lovs[0]["lval_code"];
			}
		}

		res.Object=parent;
		return res;
	}


	/// <summary>
	/// Returns one more than the highest ListOfValues code of 500 or more, or 500 when there is
	/// none. Codes are read fresh from the database by default, and nothing is reserved, so two
	/// calls made before an insert return the same value.
	/// </summary>
	static int GetNext500Code(string cstring,bool nocache=true)
	{
		int next=0;

		var lovs=conn.SelectLocalRecords("listofvalues"
									,"lval_code >= 500"
									,null,["lval_code desc"],cstring,true,nocache,null,false);
		if(lovs[0].Count==0)
			next=499;
		else
			next=(int)lovs[0]["lval_code"];

		return next+1;
	}

	/// <summary>
	/// Transliterates Greek text to Latin letters after removing accents. Letters are taken one by
	/// one, and some pairs are handled together by advancing counter past the second letter.
	/// Characters that are not Greek are copied unchanged.
	/// </summary>
	public static string Greek2Roman(string input)
	{
		// filterPunctuation maps one character to one character, so the array has the same length
		// as input and the loop bound stays valid.
		char[] ele=filterPunctuation(input).ToCharArray();
		string ele1="";
		for (int counter=0;counter<=input.Length-1; counter++)
		{
			switch(ele[counter].ToString())
			{
				// "αι" becomes "ai"; "αυ" becomes "av" before a vowel or a voiced consonant in the
				// list below and "af" otherwise. For example, "Αυτό" gives "Af" followed by "to",
				// which is "Afto".
				case"Α":
					if(counter+1>input.Length-1)
						ele1+="A";
					else switch(ele[counter+1].ToString())
					{
						case "ι":
							ele1+="Ai";
							counter++;
							break;
						case "υ":
							if(counter+2>input.Length-1)
							{
								ele1+="Av";
								counter++;
							}
							else switch(ele[counter+2].ToString())
							{
								case "β":
								case "γ":
								case "δ":
								case "ζ":
								case "λ":
								case "μ":
								case "ν":
								case "ρ":
								case "α":
								case "ε":
								case "η":
								case "ι":
								case "ο":
								case "υ":
								case "ω":
									ele1+="Av";
									counter++;
									break;
								default:
									ele1+="Af";
									counter++;
									break;
							}
							break;
						default:
							ele1+="A";
							break;
					}
					break;
				case"α":
					if(counter+1>input.Length-1)
						ele1+="a";
					else switch(ele[counter+1].ToString())
					{
						case "ι":
							ele1+="ai";
							counter++;
							break;
						case "υ":
							if(counter+2>input.Length-1)
							{
								ele1+="av";
								counter++;
							}
							else switch(ele[counter+2].ToString())
							{
								case "β":
								case "γ":
								case "δ":
								case "ζ":
								case "λ":
								case "μ":
								case "ν":
								case "ρ":
								case "α":
								case "ε":
								case "η":
								case "ι":
								case "ο":
								case "υ":
								case "ω":
									ele1+="av";
									counter++;
									break;
								default:
									ele1+="af";
									counter++;
									break;
							}
							break;
						default:
							ele1+="a";
							break;
					}
					break;
				case"Β":
					ele1+="B";
					break;
				case"β":
					ele1+="b";
					break;
				case"Γ":
					if(counter+1>input.Length-1)
						ele1+="G";
					else switch(ele[counter+1].ToString())
					{
						// Gamma pairs are folded into one output: "γγ" gives "ng", "γκ" gives
						// "gg", "γξ" gives "nx" and "γχ" gives "nch".
						case "γ":
							ele1+="Ng";
							counter++;
							break;
						case "κ":
							ele1+="Gg";
							counter++;
							break;
						case "ξ":
							ele1+="Nx";
							counter++;
							break;
						case "χ":
							ele1+="Nch";
							counter++;
							break;
						default:
							ele1+="G";
							counter++;
							break;
					}
					break;
				case"γ":
					if(counter+1>input.Length-1)
						ele1+="g";
					else switch(ele[counter+1].ToString())
					{
						case "γ":
							ele1+="ng";
							counter++;
							break;
						case "κ":
							ele1+="gg";
							counter++;
							break;
						case "ξ":
							ele1+="nx";
							counter++;
							break;
						case "χ":
							ele1+="nch";
							counter++;
							break;
						default:
							ele1+="g";
							counter++;
							break;
					}
					break;
				case"Δ":
					ele1+="D";
					break;
				case"δ":
					ele1+="d";
					break;
				case"Ε":
					if(counter+1>input.Length-1)
						ele1+="E";
					else switch(ele[counter+1].ToString())
					{
						case "ι":
							ele1+="Ei";
							counter++;
							break;
						case "υ":
							if(counter+2>input.Length-1)
							{
								ele1+="Ev";
								counter++;
							}
							else switch(ele[counter+2].ToString())
							{
								case "β":
								case "γ":
								case "δ":
								case "ζ":
								case "λ":
								case "μ":
								case "ν":
								case "ρ":
								case "α":
								case "ε":
								case "η":
								case "ι":
								case "ο":
								case "υ":
								case "ω":
									ele1+="Ev";
									counter++;
									break;
								default:
									ele1+="Ef";
									counter++;
									break;
							}
							break;
						default:
							ele1+="E";
							break;
					}
					break;
				case"ε":
					if(counter+1>input.Length-1)
						ele1+="e";
					else switch(ele[counter+1].ToString())
					{
						case "ι":
							ele1+="ei";
							counter++;
							break;
						case "υ":
							if(counter+2>input.Length-1)
							{
								ele1+="ev";
								counter++;
							}
							else switch(ele[counter+2].ToString())
							{
								case "β":
								case "γ":
								case "δ":
								case "ζ":
								case "λ":
								case "μ":
								case "ν":
								case "ρ":
								case "α":
								case "ε":
								case "η":
								case "ι":
								case "ο":
								case "υ":
								case "ω":
									ele1+="ev";
									counter++;
									break;
								default:
									ele1+="ef";
									counter++;
									break;
							}
							break;
						default:
							ele1+="e";
							break;
					}
					break;
				case"Ζ":
					ele1+="Z";
					break;
				case"ζ":
					ele1+="z";
					break;
				// Eta is written as "I"; "ηυ" follows the same v/f rule as "αυ" and "ευ".
				case"Η":
					if(counter+1>input.Length-1)
						ele1+="I";
					else switch(ele[counter+1].ToString())
					{
						case "υ":
							if(counter+2>input.Length-1)
							{
								ele1+="Iv";
								counter++;
							}
							else switch(ele[counter+2].ToString())
							{
								case "β":
								case "γ":
								case "δ":
								case "ζ":
								case "λ":
								case "μ":
								case "ν":
								case "ρ":
								case "α":
								case "ε":
								case "η":
								case "ι":
								case "ο":
								case "υ":
								case "ω":
									ele1+="Iv";
									counter++;
									break;
								default:
									ele1+="If";
									counter++;
									break;
							}
							break;
						default:
							ele1+="I";
							break;
					}
					break;
				case"η":
					if(counter+1>input.Length-1)
						ele1+="i";
					else switch(ele[counter+1].ToString())
					{
						case "υ":
							if(counter+2>input.Length-1)
							{
								ele1+="iv";
								counter++;
							}
							else switch(ele[counter+2].ToString())
							{
								case "β":
								case "γ":
								case "δ":
								case "ζ":
								case "λ":
								case "μ":
								case "ν":
								case "ρ":
								case "α":
								case "ε":
								case "η":
								case "ι":
								case "ο":
								case "υ":
								case "ω":
									ele1+="iv";
									counter++;
									break;
								default:
									ele1+="if";
									counter++;
									break;
							}
							break;
						default:
							ele1+="i";
							break;
					}
					break;
				case"Θ":
					ele1+="Th";
					break;
				case"θ":
					ele1+="th";
					break;
				case"Ι":
					ele1+="I";
					break;
				case"ι":
					ele1+="i";
					break;
				case"Κ":
					ele1+="K";
					break;
				case"κ":
					ele1+="k";
					break;
				case"Λ":
					ele1+="L";
					break;
				case"λ":
					ele1+="l";
					break;
				case"Μ":
					if(counter+1>input.Length-1)
						ele1+="M";
					else switch (ele[counter+1].ToString())
					{
						case "π":
							// "μπ" becomes "b" at the start of the text or after a space and "mp"
							// elsewhere, so "μπάλα" gives "bala" and "λάμπα" gives "lampa".
							if(counter==0 || (counter!=0 && ele[counter-1].ToString()==" "))
							{
								ele1+="B";
								counter++;
								break;
							}
							else
							{
								ele1+="Mp";
								counter++;
								break;
							}
						default:
							ele1+="M";
							break;
					}
					break;
				case"μ":
					if(counter+1>input.Length-1)
						ele1+="m";
					else switch (ele[counter+1].ToString())
					{
						case "π":
							if(counter==0 || (counter!=0 && ele[counter-1].ToString()==" "))
							{
								ele1+="b";
								counter++;
								break;
							}
							else
							{
								ele1+="mp";
								counter++;
								break;
							}
						default:
							ele1+="m";
							break;
					}
					break;
				case"Ν":
					ele1+="N";
					break;
				case"ν":
					ele1+="n";
					break;
				case"Ξ":
					ele1+="X";
					break;
				case"ξ":
					ele1+="x";
					break;
				case"Ο":
					ele1+="O";
					break;
				case"ο":
					ele1+="o";
					break;
				case"Π":
					ele1+="P";
					break;
				case"π":
					ele1+="p";
					break;
				case"Ρ":
					ele1+="R";
					break;
				case"ρ":
					ele1+="r";
					break;
				case"Σ":
					ele1+="S";
					break;
				case"σ":
					ele1+="s";
					break;
				// Final sigma and medial sigma both give "s".
				case"ς":
					ele1+="s";
					break;
				case"Τ":
					ele1+="T";
					break;
				case"τ":
					ele1+="t";
					break;
				case"Υ":
					ele1+="Y";
					break;
				case"υ":
					ele1+="y";
					break;
				case"Φ":
					ele1+="F";
					break;
				case"φ":
					ele1+="f";
					break;
				case"Χ":
					ele1+="Ch";
					break;
				case"χ":
					ele1+="ch";
					break;
				case"Ψ":
					ele1+="Ps";
					break;
				case"ψ":
					ele1+="ps";
					break;
				// Omega is written as "o", the same as omicron.
				case"Ω":
					ele1+="O";
					break;
				case"ω":
					ele1+="o";
					break;

				default:
					ele1+=ele[counter];
					break;
			}
		}

			
		return ele1;
	}

	/// <summary>
	/// Replaces each accented Greek vowel with its unaccented form. Every other character passes
	/// through, so the output length always equals the input length.
	/// </summary>
	static string filterPunctuation(string input)
	{
		char[] ele=input.ToCharArray();
		string ele1="";
		for (int ct=0;ct<=input.Length-1; ct++)
		{
			switch(ele[ct].ToString())
			{
				case"Ά":
					ele1+="Α";
					break;
				case"ά":
					ele1+="α";
					break;
				case"Έ":
					ele1+="Ε";
					break;
				case"έ":
					ele1+="ε";
					break;
				case"Ή":
					ele1+="Η";
					break;
				case"ή":
					ele1+="η";
					break;
				case"Ί":
					ele1+="Ι";
					break;
				case"ί":
					ele1+="ι";
					break;
				case"Ύ":
					ele1+="Υ";
					break;
				case"ύ":
					ele1+="υ";
					break;
				case"Ό":
					ele1+="Ο";
					break;
				case"ό":
					ele1+="ο";
					break;
				case"Ώ":
					ele1+="Ω";
					break;
				case"ώ":
					ele1+="ω";
					break;
				default:
					ele1+=ele[ct];
					break;
			}
		}

		return ele1;
	}
	#endregion

	/// <summary>
	/// Makes a template note the default for a voucher type. Returns true after a write, and false
	/// with an error when either code is unknown in the cached lists. Returns false without an
	/// error when the note is already the default.
	/// </summary>
	public static Result<bool> UpdateDefaultTemplateNote(int vtyp_code,int invn_code)
	{
		Result<bool> res=new Result<bool>();

		var tnotep=PersistentData.ObjectLists.TemplateNotes.FirstOrDefault(x => x.Code==invn_code);
		if(tnotep==null)
		{
			res.Object=false;
			res.AddError("Template Note code doesn't exist!");
			return res;
		}

		var vtyp=PersistentData.ObjectLists.GetVoucherType(vtyp_code);
		if(vtyp==null)
		{
			res.Object=false;
			res.AddError("Voucher Type code doesn't exist!");
			return res;
		}

		// Skipping an unchanged default avoids a database write and a cache reset.
		if(vtyp.GetDefaultTemplateNote()?.Code==invn_code)
		{
			res.Object=false;
			return res;
		}

		var pars=new DbParameter[]{db.DbParameter("@invn_code",invn_code),db.DbParameter("@vtyp_code",vtyp_code)};
		// The upsert targets the VoucherTypeExtra row for this voucher type that already holds a
		// template note, so the default is replaced rather than added a second time.
		conn.InsertOrReplaceLocalRecord("VoucherTypeExtra",pars,"vtyp_code = "+vtyp_code.ToString()+" and invn_code is not null",
				"@vtxt_visible",
				IdentityInsert.No);

		// The cached voucher types are reset so the next GetVoucherType call reads the new
		// default.
		PersistentData.ObjectLists.ResetVoucherTypes();
		res.Object=true;
		
		return res;
	}

	#region Data
	/// <summary>
	/// Each entry allows a voucher of type InitVT to be turned into one of type NewVT for the given
	/// relation kind. A kind can appear with several initial types, and SupportsMultipleInit says
	/// whether several initial vouchers may feed one new voucher.
	/// </summary>
	public static TransformationDetails[] Transformations=new TransformationDetails[]{
		new TransformationDetails(){Kind=RelationInvoiceEnum.DeltioApostolis_Timologio,SupportsMultipleInit=true,InitVT=506,NewVT=505},
		new TransformationDetails(){Kind=RelationInvoiceEnum.DeltioApostolis_ALS,SupportsMultipleInit=true,InitVT=506,NewVT=508},
		new TransformationDetails(){Kind=RelationInvoiceEnum.APYTPY_ForosDiamonis,SupportsMultipleInit=false,InitVT=586,NewVT=583},
		new TransformationDetails(){Kind=RelationInvoiceEnum.APYTPY_ForosDiamonis,SupportsMultipleInit=false,InitVT=589,NewVT=583},
		new TransformationDetails(){Kind=RelationInvoiceEnum.APYTPY_ESAETA,SupportsMultipleInit=false,InitVT=586,NewVT=658},
		new TransformationDetails(){Kind=RelationInvoiceEnum.APYTPY_ESAETA,SupportsMultipleInit=false,InitVT=589,NewVT=658},
		new TransformationDetails(){Kind=RelationInvoiceEnum.TIMALS_Aplopoiimeno,SupportsMultipleInit=false,InitVT=505,NewVT=656},
		new TransformationDetails(){Kind=RelationInvoiceEnum.TIMALS_Aplopoiimeno,SupportsMultipleInit=false,InitVT=508,NewVT=656}
	};

	/// <summary>
	/// myDATA invoice types grouped under the name InvoiceTypesWithDeliveryNote; membership is
	/// tested against this fixed array.
	/// </summary>
	public static InvoiceType[] InvoiceTypesWithDeliveryNote=new InvoiceType[]{
		InvoiceType.Item11,
		InvoiceType.Item12,
		InvoiceType.Item13,
		InvoiceType.Item14,
		InvoiceType.Item52,
		InvoiceType.Item93,
		InvoiceType.Item111,
		InvoiceType.Item114,
		InvoiceType.Item115,
		InvoiceType.Item141,
		InvoiceType.Item142
	};
	#endregion
}
