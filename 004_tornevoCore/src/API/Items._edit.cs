/*
 * Edits, deletes and validates item records, and builds the lookup data those checks use. EditMap
 * builds an Item from string arguments and, when its CodeName matches a stored record, reloads
 * that record instead. It then fills default category and invoice types and passes the item to
 * Edit. Edit runs ValidateEdit and the CodeName rules, then saves the item and its invoice-type
 * links in one transaction. For inventory items, EditMap afterwards ensures a sales/purchases pair
 * and posts an inventory adjustment. The static category and invoice-type caches are shared by the
 * validators, and Edit clears the per-invoice-type item cache after a successful commit.
 */
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Data.Common;
using TimeZoneConverter;
using System.Net.Http;
using System.Reflection;
using alneria.Connectivity;
using tornevo.Core.API.Authentication;
using API = tornevo.Core.API;
using tornevo.Core.API.Reports;
using tornevo.Core.API.Utils;
using tornevo.Core.Sql;

namespace tornevo.Core.API;

public class Items : APIClass
{
	
	#region Item Edit 

	/// <summary>
	/// Validation runs first, then CodeName, FPA and Category_0 are normalized, then saving happens
	/// inside a ConnContext transaction. The item is saved twice: once to obtain the code of a new
	/// record, and again with true after the invoice-type links are written.
	/// </summary>
	public static DataChanges<T> Edit<T>( Provider<T> provider, bool checkonly, EditOptions options = EditOptions.Default )
		where T :  tornevo.Core.ORM.Model.Item, new()
	{
			
		T item = provider.Object;

		ConnBase c = Configuration.conn;
		DataChanges<T> d = new DataChanges<T>();

		// inherit item deductible from itemcategory 
		if ( item.CategoryBooksFK != null )
		{
			// The category's Deductible overrides whatever the item carried, and this happens
			// before validation sees the item.
			item.Deductible = item.CategoryBooksFK.Deductible;
		}

		// Validate Record 
		var validationresult = ValidateEdit( provider );
		if( !validationresult.Finished || options == EditOptions.CheckOnly )
		{
			// With CheckOnly the method stops here even when validation passed, so nothing is
			// saved and Success stays unset.
			d.MergeItems( validationresult );
			return d;
		}
			
		// add validation for  item int code 
		if( !string.IsNullOrWhiteSpace( item.CodeName ) && item.CodeName.EndsWith( "*" ) )
		{
			// A CodeName ending in "*" is treated as a pattern, such as "AB*", and is replaced by
			// the value GetNextCodeName computes. The replacement is then checked again for
			// uniqueness and length just below.
			item.CodeName = GetNextCodeName( item.CodeName ).Object;
		}
			
		var validateintcode = ValidateItemIntCode(item , provider.GetField( "CodeName" ));
		if( !validateintcode.Finished )
		{
			d.MergeItems( validateintcode );
			return d;
		}

		// fpa value must be fetched from item's session option if not provided 
		if( item.FPA == 0 || item.UseDefaultFPA )
		{
			// A zero FPA and the UseDefaultFPA flag both fall back to opt_fpa. The flag is then
			// set, so later edits keep following the configured option.
			item.FPA = Configuration.options.opt_fpa;
			item.UseDefaultFPA = true;
		}

		if( item.CategoryBooks >= 0 )
		{
			// The books category is a level-2 category; its parent code is copied into Category_0
			// when the pair is found, otherwise Category_0 is left as it was.
			var allowedfathercategory = AllowedItemCategories.FirstOrDefault( p => (int)p["c1_icat_code"] == item.CategoryBooks );
			
			if( allowedfathercategory != null )
				item.Category_0 = (int)allowedfathercategory["c2_icat_code"];
		} 
		
		// transaction
		bool editsuccess = false;
		try
		{
				
			// The static CurrentVersion is used when it is positive; otherwise the connection is
			// asked for it. The result is handed to the ConnContext.
			var changeversion = ConnBase.CurrentVersion > 0 ? ConnBase.CurrentVersion : c.AskForCurrentVersion(); 
			using( var context = new tornevo.Core.Sql.ConnContext( changeversion ) )
			{
				context.BeginTransaction();

				int code = item.Code;
				// newRecord is captured before SaveChanges, because code is reassigned from
				// AffectedCode once an insert has happened.
				bool newRecord = code <= 0;
				DataChange itemChanges = item.SaveChanges();
				// set the item code if it's a new record 
				d.Merge( itemChanges );

				if ( code <= 0 ) code = itemChanges.AffectedCode;
				// A null result means IncludeinInvoices did not change. The link table is
				// rewritten only for new records or when this property changed.
				var clist =  item.IsPropertyChanged("IncludeinInvoices", false );
				
				if( newRecord || clist != null )
				{
					int[] intcodes = new int[0];
					ValidateIncludedInInvoices( item, out intcodes );
					// ValidateIncludedInInvoices accepts 0 as a valid entry, but it is dropped
					// here so no link row with lval_code 0 is written.
					if( intcodes.Any( x => x == 0 ) ) intcodes = intcodes.Where( x => x != 0 ).ToArray();
					
					List<DbParameter[]> valuepairs = new  List<DbParameter[]> ();
					foreach( var intcode in intcodes )
					{
						// Each pair binds this item's code to one invoice type. For example, code
						// 42 with intcodes {505, 508} produces two parameter pairs.
						valuepairs.Add( new  DbParameter[] { c.Db.DbParameter("@item_code" , code ) , c.Db.DbParameter( "@lval_code" , intcode ) } );
					}
					if( !newRecord && clist != null ) d.AddUpdateDataChange( code , clist , "Items" );
					// The filter string limits the affected InvoiceTypeItems rows to this item's
					// code.
					c.InsertOrUpdateVisibleLocalRecords("InvoiceTypeItems" , valuepairs  , "item_code = " + code.ToString() , "@itit_visible" );

				}

				d.Merge( item.SaveChanges( true ) );
				context.Commit();
				editsuccess = true;
				// Clearing this cache makes GetAllAllowedInvoiceTypeItems query again after the
				// links changed.
				allAllowedInvoiceTypeItems = null;
			}
			
		}
		catch( Exception ex )
		{
			// On any failure the static connection context is reset before the exception is turned
			// into result items. editsuccess stays false, so Success is not set.
			ConnContext.ResetStatic();
			d.MergeItems( APIClass.HandleDBExceptions( ex ) );
		}

		if( editsuccess )
		{
			d.Success = "OK" ;
		}
		return d;

	}

	#endregion
	#region Item Delete

	/// <summary>
	/// The item is looked up in the cached object list, and internal records are refused. The
	/// InventoryPair is built from the item before the delete runs.
	/// </summary>
	public static Result Delete( int code )
	{
		Result r = new Result();
		ORM.Model.Item item = PersistentData.ObjectLists.Items.FirstOrDefault( x => x.Code == code );
		if( item == null )
		{
			r.AddError( "Cannot find item with this code." );
			return r;
		}

		ResultItem internalerror = CommonAPI.CheckInternalRecord(new Provider<ORM.Model.Item>( item , 0 ) );
		if( internalerror != null )
		{
			r.Items.Add( internalerror );
			return r;
		}

		var pair = new ORM.Model.InventoryPair(item);

		Result deletecheck = Delete<ORM.Model.Item>( code );
		
		if( !deletecheck.Finished )
		{
			r.MergeItems( deletecheck );	
		}
		else
		{
			// When the deleted item had a partner, the partner's reference to it is cleared. A
			// deleted sales item nulls item_code_sales on the purchases partner, and the reverse
			// for a purchases item. The cached item list is then reset.
			if( pair.BothExist == true )
			{
				pair.ReloadItemsForUpdates();
				if( item.IsSales )
				{
					pair.ItemPurchases.item_code_sales = null;
					pair.ItemPurchases.SaveChanges();
				}
				else if( !item.IsSales )
				{
					pair.ItemSales.item_code_purchases = null;
					pair.ItemSales.SaveChanges();
				}
				PersistentData.ObjectLists.ResetItems();
			}
		}
		
		return r;

	}


	#endregion
	#region Validate Edit Item

	/// <summary>
	/// Checks run in order, and the first failure returns: read-only mode, role, internal-record
	/// changes, CodeName, invoice types, empty category, then category existence. Messages are
	/// added to provider.Result, so they accumulate on the provider's own result.
	/// </summary>
	[Authentication.Capability("CAP_ITEM_E" )]
	public static Result ValidateEdit<T>( Provider<T> provider )
		where T :  tornevo.Core.ORM.Model.Item, new()
	{
		
		Result r = provider.Result;
		T item = provider.Object;

		if( !r.Check( CommonAPI_core.CheckForReadonlyMode<ORM.Model.Item>( item ) ) ) return r;
		if( !r.Check( API.APIClass.CheckMethodUserRole<Items>( nameof( ValidateEdit ) ) ) ) return r;
		
		// we do not allow modifications of system records 
		if( item.Internal == true )
		{
			// For internal records, any changed property whose attribute is not
			// EditableForInternal blocks the edit. The message names only the first such field.
			var changedproperties = item.GetChangedProperties();
			var invalidAttrThatHasChanged= changedproperties.FirstOrDefault(x => x.Value.EditableForInternal == false );
			// When nothing matches, FirstOrDefault returns a default pair whose Key is null.
			if( invalidAttrThatHasChanged.Key != null )
			{
				r.Items.Add( new ResultItem(){ Message = Resource1.Common_CannotEditPropertiesInternalRecord , Field = invalidAttrThatHasChanged.Value.Field } );
				return r;
			}
		}					
					
		// internal code 
		var t = ValidateItemIntCode(item , provider.GetField( nameof(item.CodeName ) ) );
		if( !t.Finished ) return t;

		int[] intcodes = new int[0];
		
		// validate invoice types 
		if( !string.IsNullOrWhiteSpace( item.IncludeinInvoices ) && !r.Check( ValidateIncludedInInvoices( item , out intcodes  ) ) ) 
			return r;
		
		if( item.CategoryBooks <= 0 )
		{
			// A CategoryBooks of zero or below counts as empty.
			r.Items.Add( new ResultItem(){ Message = Resource1.Common_FieldCannotBeEmpty , Tag = nameof( item.CategoryBooks ) } );
			return r;
		}	
		
		if( AllowedItemCategories == null ) AllowedItemCategories = Enumerable.Union(  ValidateItemCategories( true ) , ValidateItemCategories( false) ).ToArray();
		if( AllowedItemCategories.FirstOrDefault(p => p["c3_icat_desc"].ToString() == ( item.IsSales ? "sales" : "purchases" ) &&  (int)p["c1_icat_code"] == item.CategoryBooks ) == null )
		{
			// The category must be a level-2 row whose root description matches the item's side.
			// For example, a sales item with CategoryBooks 223 passes only if some row has
			// c1_icat_code 223 and c3_icat_desc "sales".
			r.Items.Add( new ResultItem(){ Field = nameof( item.CategoryBooks ) , Tag = item.CategoryBooks.ToString() , Message = Resource1.Common_ReferenceRecordDosntExist } );	
			return r;	
		}
		
		return r;

	}


	/// <summary>
	/// Empty or whitespace codes pass. Uniqueness is checked first, and the asterisk and length
	/// rules apply only to a code that is unique.
	/// </summary>
	private static Result ValidateItemIntCode( ORM.Model.Item item  , tornevo.Core.ORM.ORMField ormfield_codename )
	{
		
		Result r = new Result();
		
		string intcode = item.CodeName;
		
		if( !string.IsNullOrWhiteSpace( intcode ) )
		{
			if( item.IsUnique( nameof( item.CodeName ) , "" ).Item1  == false )
			{
				r.Items.Add( new ResultItem(){ Tag = nameof( item.CodeName ) , Message = Resource1.Common_Unique_Field , Field = ormfield_codename.FieldAttributes.Field , Kind = ResultItemKindEnum.Error } );
			}
			else 
			{
				// a) the length cannot exceed the maximum length 
				var maxlength = ValidateItemIntCode( intcode );
				if( maxlength != null )
				{
					maxlength.Field = maxlength.Field ?? ormfield_codename.FieldAttributes.Field;
					r.Items.Add( maxlength );
				}
			}
		}
			
		return r;

	}

	
	public static int CodeNameMaxLength = 19;
	/// <summary>
	/// Returns null when the code is valid. An asterisk is allowed only at the end of the trimmed
	/// text, so "AB*" passes and "A*B" fails. Length is measured on the untrimmed string against
	/// maxlength or CodeNameMaxLength, so a 20-character code fails under the default of 19.
	/// </summary>
	public static ResultItem ValidateItemIntCode( string codename , int? maxlength = null )
	{
		int length = maxlength ?? CodeNameMaxLength;
		// -- we use strings like "XXX*" (without quotes) and we want to generate similar names for items
		if( ( codename.Contains( "*" ) && !codename.Trim().EndsWith("*") ) )
		{
			return new ResultItem(){ Tag = "CodeName" , Message = Resource1.Item_INTCODE_MUST_END_WITH_ASTERISK  };
		}
		else if( codename.Length > length )
		{
			return new ResultItem(){ Tag = "CodeName" , Message = string.Format(Resource1.ItemsEdit_IntCodeMaxLength , codename , length )  };
		}
		return null;
	}

	/// <summary>
	/// Builds a query over visible items that are not flagged to ignore auto code names and whose
	/// trimmed code is LIKE the pattern. Rows are ordered descending by the code left-padded with
	/// "0" to CodeNameMaxLength. The query, with its {0} placeholder left unfilled, goes to
	/// CalculateNextEntry together with the pattern and column name, and that call's return becomes
	/// the result.
	/// </summary>
	public static Result<string> GetNextCodeName( string pattern )
	{

		Result<string> r = new Result<string > ();
		var c = Configuration.conn;
		var sql = ConnSql.CalculateNextEntry( 
			pattern , 
				
			@"
SELECT    rtrim(item_codename) as item_codename, 
           (" + c.PadLeftText( "0" , CodeNameMaxLength , "item_codename" ) + @") as paddedcode,
          item_internal
FROM      [Items]
WHERE     item_visible = 1
AND       item_ignoreautocodename <> 1
AND       rtrim(item_codename) like '{0}%'
ORDER BY  paddedcode desc" ,
				"item_codename" );
		
		r.Object = sql;
		return r;
	}
	#endregion
	
	#region InvoiceTypeItem code 
	/// <summary>
	/// Filled on first use by ValidateIncludedInInvoices and reused afterwards.
	/// </summary>
	private static Dict[] AllowedInvoiceTypeItems = null;
	/// <summary>
	/// Filled on first use by ValidateEdit and read by Edit to find the parent category.
	/// </summary>
	private static Dict[] AllowedItemCategories = null;
	/// <summary>
	/// Fills the invoicetypesitems template with "-99", the sales flag as "1" or "0", and "--" in
	/// the third slot when all is true.
	/// </summary>
	public static Dict[] ValidateIncludeInInvoices( bool issales , bool all = false )
	{		
		return Configuration.conn.QueryScriptList( string.Format(ORM.Model.InvoiceTypeItem.Queries.invoicetypesitems , "-99" , ( issales ? "1" : "0" ) , ( all == true ? "--" : "" ) ) ,null );
	}
	
	
	
	// this function is initialized the first time we call it and cached up to the item's list cache reset 
	internal static Dictionary<int , ORM.Model.Item[] > allAllowedInvoiceTypeItems = null;
	/// <summary>
	/// The cache key is invi_type alone. issales and excludeIfDisabledForUse are not part of the
	/// key, so the first call for a type fixes its list until Edit sets the cache to null.
	/// </summary>
	public static ORM.Model.Item[] GetAllAllowedInvoiceTypeItems( bool issales , int invi_type , bool excludeIfDisabledForUse )
	{
		if( allAllowedInvoiceTypeItems == null ) allAllowedInvoiceTypeItems = new  Dictionary<int , ORM.Model.Item[]> ();
		if( !allAllowedInvoiceTypeItems.ContainsKey( invi_type ) )
		{
			allAllowedInvoiceTypeItems.Add( invi_type , Configuration.conn.QueryScriptList( Items.InvoiceTypeItemsForSpec( issales ? ActivityEnum.Sales : ActivityEnum.Purchases , invi_type , excludeIfDisabledForUse ,
				false ) , null ).Select( x => new ORM.Model.Item( x ) ).ToArray() );
		}

		
		return allAllowedInvoiceTypeItems[invi_type];
	}
	
	/// <summary>
	/// Fills the template with spec_code (or -1 when unset), the sales flag, the invoice type, and
	/// -10 or -99 depending on excludeDisabledForUse. For purchases with
	/// includeUnpairedForInventory, the unpaired query is appended with UNION ALL, run with sales
	/// flag "1" and invoice type 505.
	/// </summary>
	public static string InvoiceTypeItemsForSpec( ActivityEnum activity , int invoicetype , bool excludeDisabledForUse , bool includeUnpairedForInventory )
	{

		string a = string.Format( ORM.Model.InvoiceTypeItem.Queries.invoicetypeitemsspecialities , 
			( Configuration.options.spec_code.HasValue ? Configuration.options.spec_code.Value  : -1   ) , 
			( activity == ActivityEnum.Sales ? "1" : "0" ) , 
			invoicetype , 
			( excludeDisabledForUse == true ? -10 : -99 ) );

		var completequery = a;
		// special query for purchases in inventory 
		if( includeUnpairedForInventory && activity == ActivityEnum.Purchases )
		{
			var q = string.Format( ORM.Model.InvoiceTypeItem.Queries.invoicetypeitemsspecialitiesUnpaired , 
				( Configuration.options.spec_code.HasValue ? Configuration.options.spec_code.Value : -1 ) , 
				"1" , 
				"505" , 
				( excludeDisabledForUse == true ? -10 : -99 ) );
			completequery = new string[]{a , " UNION ALL " , q }.ToTextLines();
		} 
		return completequery;
	}
	
	#endregion
	
	#region Item categories validation code 
	/// <summary>
	/// Returns visible level-2 categories (C1) with their visible parent (C2) and grandparent (C3),
	/// where the grandparent's description is "sales" or "purchases". The fourth column is a
	/// "parent -&gt; child" label built with the connection's concatenation operator.
	/// </summary>
	internal static Dict[] ValidateItemCategories( bool issales )
	{	
		return Configuration.conn.QueryScriptList(
			string.Format(@"select C1.icat_code c1_icat_code, C2.icat_code c2_icat_code, C3.icat_desc c3_icat_desc, 
          C2.icat_desc " + Configuration.conn.ConcatOp + @" ' -> ' " + Configuration.conn.ConcatOp + @" C1.icat_desc
        from [itemcategories] as C1
        join [itemcategories] as C2 on C2.icat_code = C1.icat_code_parent and C2.icat_visible = 1
        join [itemcategories] as C3 on C3.icat_code = C2.icat_code_parent and C3.icat_visible = 1
        where C1.icat_level = 2 and C1.icat_visible = 1 and C3.icat_desc = '{0}'
        order by C2.icat_code_parent, C2.icat_desc" , issales ? "sales" : "purchases" ) , null );
	}

	
	#endregion
	
	
	#region Validate item includes 	


	/// <summary>
	/// Splits IncludeinInvoices on commas, and each entry must parse to an invoice type of the
	/// item's side, or to 0. On the first bad entry, intcodes is emptied and an error is returned;
	/// otherwise the result is null. For example, "505,abc" fails with Tag "0", because a failed
	/// TryParse leaves cw at 0.
	/// </summary>
	internal static ResultItem ValidateIncludedInInvoices( ORM.Model.Item item   , out int[] intcodes )
	{

		List<int> ret = new List<int>();
		
		// invitem_code , lval_code , vtyp_issales , vtyp_tcode , itit_visible , item_code
		if( AllowedInvoiceTypeItems == null ) AllowedInvoiceTypeItems = Enumerable.Union(  ValidateIncludeInInvoices( true ) , ValidateIncludeInInvoices( false) ).ToArray();

		// The union with {0} makes 0 valid for both sales and purchases items.
		var validtcodes = 
			AllowedInvoiceTypeItems.Where(p => (bool)p["vtyp_issales"] == item.IsSales  ).Select(p => (int)p["lval_code"] ).Union(new int[]{ 0 } );    
		var entries = item.IncludeinInvoices.Split( new char[]{','} , StringSplitOptions.RemoveEmptyEntries );
		
		foreach( var entry in entries )
		{
			int cw = 0;
			if( int.TryParse( entry , out cw ) && validtcodes.Contains( cw )) 
				ret.Add( cw );
			else
			{
				intcodes = new int[0];
				return new ResultItem(){ Field = nameof( item.IncludeinInvoices ) , Tag = cw.ToString() , Message = Resource1.Common_ReferenceRecordDosntExist };
			}
		}
		
		intcodes = ret.ToArray();
		return null;

	}
	
	#endregion


	#region DEFINE COMMANDS 

	/// <summary>
	/// Starts from a default Item and applies args to it. If CodeName matches a stored record of
	/// the same IsSales side, that record is loaded and args are applied onto it again. Empty
	/// CategoryBooks and IncludeinInvoices values receive defaults before Edit runs.
	/// </summary>
	public static ResultFileImport EditMap( ArgumentsAsString args , bool checkonly , long checkversion )
	{

		var output = new ResultFileImport(); // actually a Result would do
		var c = Configuration.conn;

		var item = new ORM.Model.Item(); // just the default values 
		item.ResetCurrentObject();
		Result setpropertiesresult = Invoker.SetProperties( item , args );
		
		if( !setpropertiesresult.Finished )
		{
			output.MergeItems( setpropertiesresult );
			return output;
		}
		// This default is applied only to the fresh object. When an existing record is reloaded
		// below, it keeps its stored value unless args supply one.
		if( !args.ContainsKey("IgnoreAutoCodeName")) item.IgnoreAutoCodeName = true;

		// if there is something useful in the CodeName field , we search for the existing record 
		int? existedrecord_code = null;
		if( args.ContainsKey( "CodeName"  ) && !string.IsNullOrWhiteSpace( item.CodeName ) )
		{
			// customized for item lookup 
			var whereclause = item.PrepareForWhereClause( "IsSales" );
			var isunique = ((ORM.Model.ORMObject)item).IsUnique( nameof( item.CodeName ) , whereclause.Item1 , whereclause.Item2 );
			if( isunique.Item1 == false )
			{
				existedrecord_code = isunique.Item3;
				// The third element of IsUnique carries the code of the record that clashed.
				if( existedrecord_code <= 0 ) throw new Exception( "existedrecord_code is invalid." );
				
				item = c.ORMObject<ORM.Model.Item>( existedrecord_code.Value );
				Result setpropertiesresult2 = Invoker.SetProperties( item , args );
				if( !setpropertiesresult2.Finished )
				{
					output.MergeItems( setpropertiesresult2 );
					return output;
				}
				if( item.FPA != 0 )
				{
					// An imported FPA that differs from opt_fpa turns off UseDefaultFPA, since
					// Edit would otherwise overwrite it with the option.
					if( item.FPA != Configuration.options.opt_fpa ) item.UseDefaultFPA = false;
				}
			}
		}
		

		// an empty category gets the default category for sales or purchases 
		if( args.ContainsKey( "CategoryBooks" ) && args["CategoryBooks"] as string is not null && TextUtils.IsEmpty( args["CategoryBooks"] as string ) ) {
			// Only an explicitly supplied empty value is replaced, using 223 for sales items or
			// 201 for purchases items. A missing key leaves the category untouched.
			item.CategoryBooks = item.IsSales ? DefaultCategoryBooksSales : DefaultCategoryBooksPurchases;
		}

		
		if ( args.ContainsKey( "IncludeinInvoices" ) && args["IncludeinInvoices"] as string is not null  )
		{
			var includeinvoices = args["IncludeinInvoices"] as string;
			if ( TextUtils.IsEmpty( includeinvoices ) )
			{
				// Get default Voucher Types for Item Integration 
				
				var invtypes = DecideDefaultVoucherTypes( item );
				includeinvoices = string.Join( "," , invtypes );
			}
			int cw= 0;
			List<int> valuepairs = new List<int>();
			// Entries that do not parse or are negative are dropped silently rather than reported.
			// For example, "505,x,-1,508" yields {505, 508}.
			foreach(var intc in includeinvoices.Split( new char[] { ',' } ) ) if( int.TryParse( intc , out cw ) && cw >= 0 ) valuepairs.Add( cw );
			item.SetIncludeinInvoices( valuepairs.ToArray() , 0 );
		}		
		
		var provider = new Provider<ORM.Model.Item>( item  , checkversion );
		var editresult = Edit<ORM.Model.Item>( provider , checkonly );
		output.Merge( editresult );
		// The cached item is reset and its invoice types reloaded unless the database reported
		// zero affected rows.
		if( !output.DBNoChangeZeroAffected ) 
		{
			PersistentData.ObjectLists.ResetItem(item.Code);
			item.LoadInvoiceTypes( true );
		}
		// The inventory step runs only after the edit succeeded.
		if( !editresult.Finished ) return output;

		// SPECIAL PROCESS FOR INVENTORY 
		if( item.Inventory_Date != null )
		{
			ResultItem invcheck = ItemsInventoryEdit.ValidateModuleAccess();
			if( invcheck != null )
			{
				invcheck.Field = nameof( item.Inventory_Date );
				output.Items.Add( invcheck );
				return output;
			}
			if( !item.IsSales )
			{
				output.AddError( Resource1.Inventory_CannotUsePurchasesItem , null , nameof( item.Inventory_Date ) );
				return output;
			}

			// The pair is ensured without prompting. Its result is the partner item of the other
			// side.
			var pairresult = ProcessItemPairCreationForInventory( item , false );
			if( output.Check(pairresult).HasErrors ) return output;
			
			var paireditem = pairresult.Object;

			var resolution = ItemsInventoryEdit.GetPeriodResolution();
			if( resolution == null ) 
			{
				output.AddError( "Cannot set Resolution for inventory update." );
				return output;
			}
				    
		    decimal? itemunitcost = item.Inventory_UnitValueCost;
			
		    // special case : allow specifying total cost value per for inventory items that have a single unit cost.
		    if( item.Inventory_Amount.GetValueOrDefault() != 0 && item.Inventory_Quantity.GetValueOrDefault() != 0 )
		    {
		    	// When both amount and quantity are non-zero, their quotient replaces
		    	// Inventory_UnitValueCost. For example, amount 100 with quantity 4 gives a unit
		    	// cost of 25.
		    	itemunitcost = ((item.Inventory_Amount) / (item.Inventory_Quantity)); 
		    }

		    if( item.Inventory_Date != null && !c.Db.IsValidDBDateTime( item.Inventory_Date.Value ) )
			{
				output.AddError( "Wrong Date value" , null , nameof( item.Inventory_Date) , item.Inventory_Date.ToDefaultString() );
				return output;
			}
			
			var period = resolution.Value;
			// paireditem may be either side. The first code passed is always the sales item's and
			// the second the purchases item's, each taken from Code or item_code_other as needed.
			var invchanges = ItemsInventoryEdit.Edit( period , paireditem.IsSales ? paireditem.Code : paireditem.item_code_other.Value , 
				( paireditem.IsSales ? paireditem.item_code_other.Value : paireditem.Code ) , item.IsSales , item.Inventory_Date ?? Configuration.Now  ,
				item.Inventory_Quantity.GetValueOrDefault() , InventoryChangeReasonEnum.Adjustment , itemunitcost.GetValueOrDefault() );

			output.Merge( invchanges );
		}
		
		
		return output;
		
	}
	
	
	/// <summary>
	/// An existing pair supplies the other item directly. Otherwise, when promptConfirmation is
	/// true and the user does not answer yes to the question, UserCancelled is set; else
	/// InventoryItemPairs.Edit creates the pair and returns the new partner.
	/// </summary>
	public static Result<ORM.Model.Item> ProcessItemPairCreationForInventory( ORM.Model.Item item , bool promptConfirmation )
	{
		Result<ORM.Model.Item> output = new   Result<ORM.Model.Item> ();
		var existedpair = InventoryItemPairs.Validate( item.Code );
		
		if( existedpair.Object != null )
		{
			output.Object = existedpair.Object.FindOtherItem( item );
		}
		else
		{
							
			if( promptConfirmation ) if(OutResult.Yes != APIClass.Out.ShowQuestion( "Θέλετε να ενεργοποιήσετε το είδος για χρήση στην αποθήκη;"  , OutChoices.YesNo ) )
			{
				output.UserCancelled = true;
				return output;
			}
			
			// no pair is detected , so we commence the automated pair creation 
			var o = InventoryItemPairs.Edit( item.Code  );
			if( !o.Finished ) 
			{
				output.MergeItems( o );
				return output;
			}
			output.Object = o.Object;
		}
		return output;
	}

	/// <summary>
	/// Tests run in order and the first match wins. A sales item that is neither services nor
	/// products/goods falls back to the services list, and a purchases item that is not
	/// products/goods gets DefaultVoucherTypesPurchases.
	/// </summary>
	private static int[] DecideDefaultVoucherTypes( ORM.Model.Item item )
	{
		if( item.IsSalesServices ) 		return  DefaultVoucherTypesForSales_Services;
		if( item.IsSalesProductsGoods )	return  DefaultVoucherTypesForSales_ProductsGoods;
		if( item.IsPurchasesProductsGoods ) return  DefaultVoucherTypesForPurchases_ProductsGoods;
		if( !item.IsSales ) return  DefaultVoucherTypesPurchases;
		if( item.IsSales )   return  DefaultVoucherTypesForSales_Services;
		
		return new int[]{};
	}
	
	/// <summary>
	/// Used by EditMap when CategoryBooks arrives as an empty string.
	/// </summary>
	public static int DefaultCategoryBooksSales = 223;
	public static int DefaultCategoryBooksPurchases = 201;
	
	public static int[]	DefaultVoucherTypesForSales_Services = new int[]{ 586 ,589,596 };
	public static int[]	DefaultVoucherTypesForSales_ProductsGoods = new int[]{ 505 ,508 ,506 ,610 ,596 ,  640 , 592 , 594 };
	public static int[]	DefaultVoucherTypesForPurchases_ProductsGoods = new int[]{560,643,644, 511 ,602 ,605 };
	public static int[]	DefaultVoucherTypesPurchases = new int[]{560 };
	
	#endregion

	#region "Find" 

	/// <summary>
	/// Passes straight through to the generic Get for Item.
	/// </summary>
	internal static Result Get( Provider<ORM.Model.Item> provider )
	{
		return Get<ORM.Model.Item>( provider );
	}

	#endregion

}
