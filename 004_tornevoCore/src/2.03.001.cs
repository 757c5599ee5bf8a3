/*
 * Schema and data upgrades for versions 2.03.38, 2.03.39, 2.03.58 and 2.03.63, each held in its
 * own Upgrade subclass and found through its version attribute. Each global-data method works on
 * the database named by the connection string it receives. 2.03.38 and 2.03.39 build a static
 * UpgradeTask of named steps, set StopOnCheckError, call Start, run the steps, and end with
 * ValidateResultBase. For 2.03.38, every new voucher type is cloned from an existing one through
 * CreateVoucherType, and the type cache is reset before each new type is read back. The matching
 * master methods run per database afterwards to refresh voucher type items or master data.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Data.Common;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using alneria.API.Admin;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.API;
using tornevo.Core.API.DBTasks;
using static tornevo.Core.API.Result;
using static System.DateTime;
using static System.ObjectExtensions;
using static tornevo.Core.Configuration;
using static tornevo.Core.ORM.Model.VoucherType;
using static tornevo.Core.API.Admin.SupportCore2;
using static alneria.API.Admin.SupportCore;
using VoucherTypes = tornevo.Core.API.VoucherTypes;

namespace tornevo.Core
{
    public class Upgrade_2_03_38 : Upgrade
    {
		/// <summary>
		/// New codes for the six voucher types, passed only into the step list below; the method
		/// reads them back from each step as NewCode, so changing one here changes the created
		/// code.
		/// </summary>
		static int SALE3PTY_newcode = 662;
		static int CLEAR3PS_newcode = 666;
		static int COMM3PS_newcode = 700;
		static int SUPPSALE_newcode = 704;
		static int SUPPSERV_newcode = 708;
		static int RETSALE3PTY_newcode = 712;
		
		/// <summary>
		/// Static and shared by the source and master methods. Each step is later fetched by its
		/// name string, so the names here must match the names used in Upgrade_Source_2_03_38.
		/// </summary>
		static UpgradeTask GlobalData_2_03_38 = 
			new UpgradeDataGlobalData( "Upgrade_Source_2_03_38"
									 ,  new UpgNewVoucherType("SALE3PTY", SALE3PTY_newcode, 505)
									 ,  new UpgNewVoucherType("CLEAR3PS", CLEAR3PS_newcode, 505)
									 ,  new UpgNewVoucherType("COMM3PS", COMM3PS_newcode, 505)
									 ,  new UpgNewVoucherType("SUPPSALE", SUPPSALE_newcode, 505)
									 ,  new UpgNewVoucherType("SUPPSERV", SUPPSERV_newcode, 586)
									 ,  new UpgNewVoucherType("RETSALE3PTY", RETSALE3PTY_newcode, 508));
		
        [UpgradeGlobalData("2.03.38")]
		public static void Upgrade_Source_2_03_38(string cs)
        {
            var upgTask = GlobalData_2_03_38;
			// Set before Start so that the setting holds for every step this task runs.
			upgTask.StopOnCheckError = true;
			
			upgTask.Start();
			
			var res = new Result();
			
			var conn = Configuration.conn;
			
			const bool autodelete = true;
			
			// The script holds two UPDATE statements separated by GO lines, and the whole script
			// is run against cs.
			conn.ExecuteScript(@"
UPDATE 	Messages 
SET 	mess_descr = 'Τιμολόγιο Πώλησης / Εκκαθάριση-Αμοιβή από Πωλήσεων Τρίτων' 
WHERE   mess_code = 194
GO
UPDATE 	Messages 
SET 	mess_name = 'DELETE', 
	mess_descr ='DELETE'
WHERE   mess_code = 195
GO", cs);
			
			
			string name = "SALE3PTY";
			// The lookup key must equal the first argument of one of the UpgNewVoucherType entries
			// in GlobalData_2_03_38.
			var @event = upgTask.GetStep<UpgNewVoucherType>(name);
			
			var copyfrom = @event.Copyfrom;
			// NewCode and Copyfrom are read with .Value, so a step that carries no code throws
			// InvalidOperationException here or in the lambda.
			var newcode = @event.NewCode.Value;
			 
			VoucherType newVt = null;

            // Execute runs the creation lambda for this step, and res.Check records its outcome in
            // res. Each of the six blocks repeats this same pattern with a different creator.
            var checkRes = res.Check(
					@event.Execute(cs, () =>
						CreateVoucherType_SALES_3PRTY(cs, copyfrom.Value, newcode)
                            , autodelete
                     ));
			// An unfinished step ends the whole method at once: the voucher types after it are not
			// created, and ValidateResultBase at the end is never reached.
			if (!checkRes.Finished)
				return;
			
			// The cached voucher type list is reset first so that the lookup below can see the row
			// that was just created; without it, FirstOrDefault may return null.
			ResetVoucherTypesItems();
			newVt = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(x => x.Code == newcode);
			
			// Copies the allowed items of the source type to the new one. The result is merged
			// into res rather than checked, so a failure here does not stop the following steps.
			res.Merge(
				AssignSameAllowedItems(newVt, new int[] { copyfrom.Value }, cs)
			);

			//========================================================================================================
			name = "CLEAR3PS";
			@event = upgTask.GetStep<UpgNewVoucherType>(name);
			
			copyfrom = @event.Copyfrom;
			newcode = @event.NewCode.Value;
			 
            // Same pattern as SALE3PTY: create the type, stop on failure, reload the cache, then
            // copy the allowed items of the source.
            checkRes = res.Check(
					@event.Execute(cs, () =>
						CreateVoucherType_CLEAR_3PS(cs, copyfrom.Value, newcode)
                            , autodelete
                     ));
			if (!checkRes.Finished)
				return;
			
			ResetVoucherTypesItems();
			newVt = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(x => x.Code == newcode);
			
			res.Merge(
				AssignSameAllowedItems(newVt, new int[] { copyfrom.Value }, cs)
			);
			//========================================================================================================
			
			//========================================================================================================
			name = "COMM3PS";
			@event = upgTask.GetStep<UpgNewVoucherType>(name);
			
			copyfrom = @event.Copyfrom;
			newcode = @event.NewCode.Value;
			 
            checkRes = res.Check(
					@event.Execute(cs, () =>
						CreateVoucherType_COMM_3PS(cs, copyfrom.Value, newcode)
                            , autodelete
                     ));
			if (!checkRes.Finished)
				return;
			
			ResetVoucherTypesItems();
			newVt = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(x => x.Code == newcode);
			
			res.Merge(
				AssignSameAllowedItems(newVt, new int[] { copyfrom.Value }, cs)
			);
			//========================================================================================================
			
			//========================================================================================================
			name = "SUPPSALE";
			@event = upgTask.GetStep<UpgNewVoucherType>(name);
			
			copyfrom = @event.Copyfrom;
			newcode = @event.NewCode.Value;
			 
            checkRes = res.Check(
					@event.Execute(cs, () =>
						CreateVoucherType_SUPP_SALE(cs, copyfrom.Value, newcode)
                            , autodelete
                     ));
			if (!checkRes.Finished)
				return;
			
			ResetVoucherTypesItems();
			newVt = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(x => x.Code == newcode);
			
			res.Merge(
				AssignSameAllowedItems(newVt, new int[] { copyfrom.Value }, cs)
			);
			//========================================================================================================

			//========================================================================================================
			name = "SUPPSERV";
			@event = upgTask.GetStep<UpgNewVoucherType>(name);
			
			copyfrom = @event.Copyfrom;
			newcode = @event.NewCode.Value;
			 
            checkRes = res.Check(
					@event.Execute(cs, () =>
						CreateVoucherType_SUPP_SERVE(cs, copyfrom.Value, newcode)
                            , autodelete
                     ));
			if (!checkRes.Finished)
				return;
			
			ResetVoucherTypesItems();
			newVt = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(x => x.Code == newcode);
			
			res.Merge(
				AssignSameAllowedItems(newVt, new int[] { copyfrom.Value }, cs)
			);
			//========================================================================================================

			//========================================================================================================
			name = "RETSALE3PTY";
			@event = upgTask.GetStep<UpgNewVoucherType>(name);
			
			copyfrom = @event.Copyfrom;
			newcode = @event.NewCode.Value;
			 
            // Last of the six; after it, the merged results of all the steps are validated
            // together.
            checkRes = res.Check(
					@event.Execute(cs, () =>
						CreateVoucherType_RET_SALE_3PTY(cs, copyfrom.Value, newcode)
                            , autodelete
                     ));
			if (!checkRes.Finished)
				return;
			
			ResetVoucherTypesItems();
			newVt = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(x => x.Code == newcode);
			
			res.Merge(
				AssignSameAllowedItems(newVt, new int[] { copyfrom.Value }, cs)
			);
			//========================================================================================================
			/////////////////////////////////////////////////////////////////////////////////////////////////////////
			
			upgTask.ValidateResultBase(res);
		}

		
		[UpgradeMasterSingleDb("2.03.38")]
        public static new void Upgrade_Master_2_03_38(string cs)
        {
            var upgTask = GlobalData_2_03_38;
			// Refreshes the voucher type items of this database, then resets the cache so that
			// later reads pick up the change.
			Upgrade.Upgrade_Master_Common_VoucherTypesItems(cs);
			ResetVoucherTypesItems();
		}
		
		#region Creata VoucherTypes
        /// <summary>
        /// Every wrapper below passes the same MyData invoice type for all three regional fields
        /// and passes null for the cancel and credit names. They differ only in their names and the
        /// invoice type.
        /// </summary>
        public static Result<VoucherType> CreateVoucherType_SALES_3PRTY(string cstring, int vtyp_code_from, int? newcode = null)
        {
            return 
            	CreateVoucherType(cstring, vtyp_code_from, newcode, mydata: (InvoiceType.Item14, InvoiceType.Item14, InvoiceType.Item14),
					greekname: "Πώληση για Λογαριασμό Τρίτων",
					greekname_gen: "#Πώλησης για Λογαριασμό Τρίτων",
					greekshortname: "ΠΩΛ-ΤΡΙΤ",
					englishname: "Sales on Behalf of Third Parties",
					greekname_cancel: null,
					greekname_credit: null,
					groupname: "Πωλήσεις#Παραστατικά Πωλήσεων"
				);
        }
		
        public static Result<VoucherType> CreateVoucherType_CLEAR_3PS(string cstring, int vtyp_code_from, int? newcode = null)
        {
            return 
            	CreateVoucherType(cstring, vtyp_code_from, newcode, mydata: (InvoiceType.Item15, InvoiceType.Item15, InvoiceType.Item15),
					greekname: "Εκκαθάριση Πωλήσεων Τρίτων",
					greekname_gen: "#Εκκαθάρισης Πωλήσεων Τρίτων",
					greekshortname: "ΕΚΚ-ΠΩΛΤ",
					englishname: "Clearance of Third Party Sales",
					greekname_cancel: null,
					greekname_credit: null,
					groupname: "Πωλήσεις#Παραστατικά Πωλήσεων"
				);
        }
		
        public static Result<VoucherType> CreateVoucherType_COMM_3PS(string cstring, int vtyp_code_from, int? newcode = null)
        {
            return 
            	CreateVoucherType(cstring, vtyp_code_from, newcode, mydata: (InvoiceType.Item15, InvoiceType.Item15, InvoiceType.Item15),
					greekname: "Αμοιβή από Πωλήσεις Τρίτων",
					greekname_gen: "#Αμοιβής από Πωλήσεις Τρίτων",
					greekshortname: "ΑΜΟΙΒ-ΠΩΛ",
					englishname: "Commission from Third Party Sales",
					greekname_cancel: null,
					greekname_credit: null,
					groupname: "Πωλήσεις#Παραστατικά Πωλήσεων"
				);
        }
		
        public static Result<VoucherType> CreateVoucherType_SUPP_SALE(string cstring, int vtyp_code_from, int? newcode = null)
        {
            return 
            	CreateVoucherType(cstring, vtyp_code_from, newcode, mydata: (InvoiceType.Item16, InvoiceType.Item16, InvoiceType.Item16),
					greekname: "Συμπληρωματικό Παραστατικό Πώλησης",
					greekname_gen: "#Συμπληρωματικού Παραστατικού Πώλησης",
					greekshortname: "ΣΥΜΠΛ-ΠΩΛ",
					englishname: "Supplementary Document",
					greekname_cancel: null,
					greekname_credit: null,
					groupname: "Πωλήσεις#Παραστατικά Πωλήσεων"
				);
        }
		
        public static Result<VoucherType> CreateVoucherType_SUPP_SERVE(string cstring, int vtyp_code_from, int? newcode = null)
        {
            return 
            	CreateVoucherType(cstring, vtyp_code_from, newcode, mydata: (InvoiceType.Item24, InvoiceType.Item24, InvoiceType.Item24),
					greekname: "Συμπληρωματικό Παραστατικό Παροχής",
					greekname_gen: "#Συμπληρωματικού Παραστατικού Παροχής",
					greekshortname: "ΣΥΜΠΛ-ΠΑΡ",
					englishname: "Supplementary Document (Service)",
					greekname_cancel: null,
					greekname_credit: null,
					groupname: "Πωλήσεις#Παραστατικά Πωλήσεων"
				);
        }
		
        public static Result<VoucherType> CreateVoucherType_RET_SALE_3PTY(string cstring, int vtyp_code_from, int? newcode = null)
        {
            return 
            	CreateVoucherType(cstring, vtyp_code_from, newcode, mydata: (InvoiceType.Item115, InvoiceType.Item115, InvoiceType.Item115),
					greekname: "Πώληση για Λογαριασμό Τρίτων",
					greekname_gen: "#Πώλησης για Λογαριασμό Τρίτων",
					greekshortname: "ΛΙΑΝ.ΠΩΛ-ΤΡΙΤ",
					englishname: "Sale on Behalf of Third Parties",
					greekname_cancel: null,
					greekname_credit: null,
					groupname: "Πωλήσεις#Παραστατικά Πωλήσεων"
				);
        }
		
		/// <summary>
		/// Clones voucher type vtyp_code_from into a new type and creates it with code newcode,
		/// then returns the created row as read back from the database. It fails with a
		/// NullReferenceException if the source code is not present in PersistentData.
		/// </summary>
		public static Result<VoucherType> CreateVoucherType(string cstring, int vtyp_code_from, int? newcode,
			(InvoiceType? mydata, InvoiceType? mydata_innew, InvoiceType? mydata_non)? mydata,
			string greekname, string greekname_gen, 
			string greekshortname, string englishname, string greekname_cancel, string greekname_credit,
			string groupname, Action<VoucherType, VoucherType> configure = null)
		{
			var res = new Result<VoucherType>();
			
			var conn = Configuration.conn;

			var vt_from = PersistentData.ObjectLists.GetVoucherType(vtyp_code_from);
			// The clone starts from every setting of the source, then the fields below are reset
			// so that the new type gets its own code, display order and links.
			var new_ = vt_from.Copy(true);
			// The code -1 is only a placeholder on the clone; the code it ends up with comes from
			// VoucherTypes.Create using newcode.
			new_.Code = -1;
			new_.Visible = true;
			// The clone does not keep the cancel and credit voucher links of the source; whether
			// such types exist is decided instead by the hasCancelVoucher and hasCreditVoucher
			// flags below.
			new_.vtyp_cancel_voucher = null;
			new_.vtyp_credit_voucher = null;
			// The clone is placed after its source in display order: a source with vtyp_order 50
			// gives the new type order 60.
			new_.vtyp_order = new_.vtyp_order + 10;
			// If the whole mydata tuple is null, all three MyData invoice type fields are set to
			// null rather than kept from the source.
			new_.MyDataInvoiceType = mydata?.mydata;
			new_.MyDataInvoiceTypeInEU = mydata?.mydata_innew;
			new_.MyDataInvoiceTypeNonEU = mydata?.mydata_non;
			// The configure callback runs after all the defaults above, so it can override any of
			// them and can also read the source type.
			if (configure is not null)
				configure(new_, vt_from);

			// The cancel and credit flags come from the source type, so the new type has cancel
			// and credit vouchers exactly when its source does.
			var vtp = new VoucherTypeProvider(
				new_,
				greekname, greekname_gen, greekshortname, 
				groupname, 
				greekname_cancel, greekname_credit,
				englishname,
				hasCancelVoucher: vt_from._HasCancelVoucher is not null,
				hasCreditVoucher: vt_from._HasCreditVoucher is not null,
				deleteCancelVoucherTypeIfExists: vt_from.HasCreditVoucher?.HasCancelVoucher is not null
			);
			
			res = VoucherTypes.Create(vtp, cstring, false, newcode);
			// On failure, the Result is returned as is, with the object that Create set on it.
			if (!res.Finished)
				return res;
			
			// Replaces the object returned by Create with a fresh read of the row by its code, so
			// the caller receives the stored values.
			res.Object = Upgrade.conn.ORMObject<VoucherType>($"vtyp_code = {res.Object.Code}", null, null, cstring);
			
			return res;
		}
		
		private static void CustomConfigure(VoucherType new_, VoucherType vtyp_source)
		{

		}
		#endregion
    }
	
	
    public class Upgrade_2_03_39 : Upgrade
    {
		/// <summary>
		/// Two VAT rate steps, each given a label, a country and two rates; both are run by
		/// ExecuteAll in the source method.
		/// </summary>
		static UpgradeTask GlobalData_2_03_39 = 
			new UpgradeDataGlobalData( "Upgrade_Source_2_03_39"
									 ,  new UpgVATRate("Estonia Rates", "Estonia", 20.00M, 22.00M)
									 ,  new UpgVATRate("Luxembourg Rates", "Luxembourg", 16.00M, 17.00M));
		
        [UpgradeGlobalData("2.03.39")]
		public static void Upgrade_Source_2_03_39(string cs)
        {
			var res = new Result();
			
			var upgTask = GlobalData_2_03_39;
			upgTask.StopOnCheckError = true;
			
			upgTask.Start();
			
			// Runs every step of the task in turn against cs.
			upgTask.ExecuteAll(cs);

			upgTask.ValidateResultBase(res);
		}

		
		[UpgradeMasterSingleDb("2.03.39")]
        public static new void Upgrade_Master_2_03_39(string cs)
        {
			
            var upgTask = GlobalData_2_03_39;
			
			// Applies the master data side of the same VAT rate steps to each database.
			upgTask.UpgradeMasterData(cs);
		}
    }
	
	
    public class Upgrade_2_03_58 : Upgrade
    {
        [UpgradeGlobalData("2.03.58")]
		public static void Upgrade_Source_2_03_58(string cs)
        {
			var res = new Result();

			// Sets all three MyData invoice type columns of voucher type 501 to the ToString name
			// of InvoiceType.Item84, written as a quoted SQL literal.
			conn.ExecuteScript(@$"
UPDATE      [VoucherTypes]
SET         vtyp_mydata_invoicetype = '{InvoiceType.Item84.ToString()}',
            vtyp_mydata_invoicetype_ineu = '{InvoiceType.Item84.ToString()}',
            vtyp_mydata_invoicetype_noneu = '{InvoiceType.Item84.ToString()}'
WHERE       vtyp_code = 501", cs);
			
			// Two separate scripts update messages 941 and 942; the description of 942 begins with
			// the same # prefix that the greekname_gen values above use.
			conn.ExecuteScript(@$"
UPDATE      [Messages]
SET         mess_descr = 'Απόδειξη Είσπραξης (POS)'
WHERE       mess_code = 941", cs);
			conn.ExecuteScript(@$"
UPDATE      [Messages]
SET         mess_descr = '#Απόδειξης Είσπραξης (POS)'
WHERE       mess_code = 942", cs);
			
			// Adds a message keyed invoicetype_mydata_Item84, the same invoice type that was just
			// assigned to voucher type 501.
			CreateMessages(cs, (null, "invoicetype_mydata_Item84", "Απόδειξης Είσπραξης (POS)", null));

		}

		
		[UpgradeMasterSingleDb("2.03.58")]
        public static new void Upgrade_Master_2_03_58(string cs)
        {
			// Voucher type 501 was changed in the source method, so each database refreshes its
			// voucher type items and then resets the cache.
			Upgrade.Upgrade_Master_Common_VoucherTypesItems(cs);
			ResetVoucherTypesItems();
		}
    }
	
	
    public class Upgrade_2_03_63 : Upgrade
    {
		/// <summary>
		/// Runs once for each database and changes the definitions of five POS-related columns in
		/// InvoicePayments.
		/// </summary>
		[UpgradeOncePerDb("2.03.63")]
		public static new void Upgrade_OncePerDb_2_03_63(string cstring)
		{
			// Each call passes the table, the column name, the full SQL type with its nullability,
			// the connection string and true.
			conn.ModifyDbTableColumn("InvoicePayments", "pay_pos_acquirername", "NVARCHAR(30) NULL", cstring, true);
			conn.ModifyDbTableColumn("InvoicePayments", "ipay_pos_authcode", "NVARCHAR(255) NULL", cstring, true);
			conn.ModifyDbTableColumn("InvoicePayments", "ipay_pos_refnum", "NVARCHAR(255) NULL", cstring, true);
			conn.ModifyDbTableColumn("InvoicePayments", "ipay_pos_batchnum", "NVARCHAR(100) NULL", cstring, true);
			conn.ModifyDbTableColumn("InvoicePayments", "ipay_pos_cardtype", "NVARCHAR(100) NULL", cstring, true);
		}
    }
}
