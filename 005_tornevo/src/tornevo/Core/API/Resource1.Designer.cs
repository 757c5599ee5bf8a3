namespace tornevo.Core.API {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("tornevo.Core.API.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Admin_AADE_Business_Registry_Basic_Details {
            get {
                return ResourceManager.GetString("Admin_AADE_Business_Registry_Basic_Details", resourceCulture);
            }
        }
        
        public static string Admin_AvailableInstallations {
            get {
                return ResourceManager.GetString("Admin_AvailableInstallations", resourceCulture);
            }
        }
        
        public static string Admin_NoAvailableInstallations {
            get {
                return ResourceManager.GetString("Admin_NoAvailableInstallations", resourceCulture);
            }
        }
        
        public static string Admin_ProblemWithNewInstallation {
            get {
                return ResourceManager.GetString("Admin_ProblemWithNewInstallation", resourceCulture);
            }
        }
        
        public static string Admin_Restore_Error {
            get {
                return ResourceManager.GetString("Admin_Restore_Error", resourceCulture);
            }
        }
        
        public static string Admin_SingleDbConnection {
            get {
                return ResourceManager.GetString("Admin_SingleDbConnection", resourceCulture);
            }
        }
        
        public static string Application_ANOTHER_INSTANCE_IS_RUNNING {
            get {
                return ResourceManager.GetString("Application_ANOTHER_INSTANCE_IS_RUNNING", resourceCulture);
            }
        }
        
        public static string Application_ANOTHER_INSTANCE_IS_RUNNING_Ignore {
            get {
                return ResourceManager.GetString("Application_ANOTHER_INSTANCE_IS_RUNNING_Ignore", resourceCulture);
            }
        }
        
        public static string Appointment_ConfirmDelete {
            get {
                return ResourceManager.GetString("Appointment_ConfirmDelete", resourceCulture);
            }
        }
        
        public static string AreasAccess_FeatureIsNotEnabledInProductX {
            get {
                return ResourceManager.GetString("AreasAccess_FeatureIsNotEnabledInProductX", resourceCulture);
            }
        }
        
        public static string Associate_Tag_Email {
            get {
                return ResourceManager.GetString("Associate_Tag_Email", resourceCulture);
            }
        }
        
        public static string Associate_Tag_IntCode {
            get {
                return ResourceManager.GetString("Associate_Tag_IntCode", resourceCulture);
            }
        }
        
        public static string Associate_Tag_Name {
            get {
                return ResourceManager.GetString("Associate_Tag_Name", resourceCulture);
            }
        }
        
        public static string Associate_Tag_Notes {
            get {
                return ResourceManager.GetString("Associate_Tag_Notes", resourceCulture);
            }
        }
        
        public static string Associate_Tag_Occupation {
            get {
                return ResourceManager.GetString("Associate_Tag_Occupation", resourceCulture);
            }
        }
        
        public static string Associate_Tag_Phone {
            get {
                return ResourceManager.GetString("Associate_Tag_Phone", resourceCulture);
            }
        }
        
        public static string Authentication_failed__No_credentials_supplied {
            get {
                return ResourceManager.GetString("Authentication_failed:_No_credentials_supplied", resourceCulture);
            }
        }
        
        public static string Backup_BackupIsInProgress {
            get {
                return ResourceManager.GetString("Backup_BackupIsInProgress", resourceCulture);
            }
        }
        
        public static string Backup_ErrorConnecting {
            get {
                return ResourceManager.GetString("Backup_ErrorConnecting", resourceCulture);
            }
        }
        
        public static string BackupInstance_BackupReason_TempBackupForUpdate {
            get {
                return ResourceManager.GetString("BackupInstance_BackupReason_TempBackupForUpdate", resourceCulture);
            }
        }
        
        public static string BackupInstance_BackupReason_TempBackupRestorePoint {
            get {
                return ResourceManager.GetString("BackupInstance_BackupReason_TempBackupRestorePoint", resourceCulture);
            }
        }
        
        public static string BackupInstance_BackupReason_UserBackup {
            get {
                return ResourceManager.GetString("BackupInstance_BackupReason_UserBackup", resourceCulture);
            }
        }
        
        public static string BackupInstance_BackupReason_UserBackupAuto {
            get {
                return ResourceManager.GetString("BackupInstance_BackupReason_UserBackupAuto", resourceCulture);
            }
        }
        
        public static string BackupInstance_PathOrCloud_Cloud {
            get {
                return ResourceManager.GetString("BackupInstance_PathOrCloud_Cloud", resourceCulture);
            }
        }
        
        public static string BackupInstanceNoneBackupTime {
            get {
                return ResourceManager.GetString("BackupInstanceNoneBackupTime", resourceCulture);
            }
        }
        
        public static string BackupInstanceNoneOwner {
            get {
                return ResourceManager.GetString("BackupInstanceNoneOwner", resourceCulture);
            }
        }
        
        public static string BackupInstanceNonePathOrCloud {
            get {
                return ResourceManager.GetString("BackupInstanceNonePathOrCloud", resourceCulture);
            }
        }
        
        public static string BackupInstanceNoneReason_Translated {
            get {
                return ResourceManager.GetString("BackupInstanceNoneReason_Translated", resourceCulture);
            }
        }
        
        public static string CancelVoucher {
            get {
                return ResourceManager.GetString("CancelVoucher", resourceCulture);
            }
        }
        
        public static string CashierReport_PurchasesGen {
            get {
                return ResourceManager.GetString("CashierReport_PurchasesGen", resourceCulture);
            }
        }
        
        public static string CashierReport_SalesGen {
            get {
                return ResourceManager.GetString("CashierReport_SalesGen", resourceCulture);
            }
        }
        
        public static string Common_AdjustmentEntriesGroup_Caption {
            get {
                return ResourceManager.GetString("Common_AdjustmentEntriesGroup_Caption", resourceCulture);
            }
        }
        
        public static string Common_CannotCreateNewRecord_AlternativeOwner {
            get {
                return ResourceManager.GetString("Common_CannotCreateNewRecord_AlternativeOwner", resourceCulture);
            }
        }
        
        public static string Common_CannotCreateNewRecord_StatusExpired {
            get {
                return ResourceManager.GetString("Common_CannotCreateNewRecord_StatusExpired", resourceCulture);
            }
        }
        
        public static string Common_CannotDeleteAnInternalRecord {
            get {
                return ResourceManager.GetString("Common_CannotDeleteAnInternalRecord", resourceCulture);
            }
        }
        
        public static string Common_CannotEditPropertiesInternalRecord {
            get {
                return ResourceManager.GetString("Common_CannotEditPropertiesInternalRecord", resourceCulture);
            }
        }
        
        public static string Common_CannotReadCredentialsFile {
            get {
                return ResourceManager.GetString("Common_CannotReadCredentialsFile", resourceCulture);
            }
        }
        
        public static string Common_ContactSupportIssue {
            get {
                return ResourceManager.GetString("Common_ContactSupportIssue", resourceCulture);
            }
        }
        
        public static string Common_Creation {
            get {
                return ResourceManager.GetString("Common_Creation", resourceCulture);
            }
        }
        
        public static string Common_DataWillBeReloaded {
            get {
                return ResourceManager.GetString("Common_DataWillBeReloaded", resourceCulture);
            }
        }
        
        public static string Common_DbFile_Caption {
            get {
                return ResourceManager.GetString("Common_DbFile_Caption", resourceCulture);
            }
        }
        
        public static string Common_DeviationTypeGroup_Caption {
            get {
                return ResourceManager.GetString("Common_DeviationTypeGroup_Caption", resourceCulture);
            }
        }
        
        public static string Common_DeviationTypeGroup_ShortCaption {
            get {
                return ResourceManager.GetString("Common_DeviationTypeGroup_ShortCaption", resourceCulture);
            }
        }
        
        public static string Common_Email_Send {
            get {
                return ResourceManager.GetString("Common_Email_Send", resourceCulture);
            }
        }
        
        public static string Common_EnumValueIsNotDefined {
            get {
                return ResourceManager.GetString("Common_EnumValueIsNotDefined", resourceCulture);
            }
        }
        
        public static string Common_Error {
            get {
                return ResourceManager.GetString("Common_Error", resourceCulture);
            }
        }
        
        public static string Common_Error_UnauthorizedAccess {
            get {
                return ResourceManager.GetString("Common_Error_UnauthorizedAccess", resourceCulture);
            }
        }
        
        public static string Common_ErrorCreatingZipFile {
            get {
                return ResourceManager.GetString("Common_ErrorCreatingZipFile", resourceCulture);
            }
        }
        
        public static string Common_ErrorExtractingZipFile {
            get {
                return ResourceManager.GetString("Common_ErrorExtractingZipFile", resourceCulture);
            }
        }
        
        public static string Common_ErrorMessageResponse {
            get {
                return ResourceManager.GetString("Common_ErrorMessageResponse", resourceCulture);
            }
        }
        
        public static string Common_FieldCannotBeEmpty {
            get {
                return ResourceManager.GetString("Common_FieldCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Common_FieldDoesntExist {
            get {
                return ResourceManager.GetString("Common_FieldDoesntExist", resourceCulture);
            }
        }
        
        public static string Common_FieldMustBeEmptyForThisInvoiceType {
            get {
                return ResourceManager.GetString("Common_FieldMustBeEmptyForThisInvoiceType", resourceCulture);
            }
        }
        
        public static string Common_FieldValueCannotBeNegative {
            get {
                return ResourceManager.GetString("Common_FieldValueCannotBeNegative", resourceCulture);
            }
        }
        
        public static string Common_File_DoesNotExist {
            get {
                return ResourceManager.GetString("Common_File_DoesNotExist", resourceCulture);
            }
        }
        
        public static string Common_File_IsEmpty {
            get {
                return ResourceManager.GetString("Common_File_IsEmpty", resourceCulture);
            }
        }
        
        public static string Common_FileAccessViolation {
            get {
                return ResourceManager.GetString("Common_FileAccessViolation", resourceCulture);
            }
        }
        
        public static string Common_FolderPath_Caption {
            get {
                return ResourceManager.GetString("Common_FolderPath_Caption", resourceCulture);
            }
        }
        
        public static string Common_Information {
            get {
                return ResourceManager.GetString("Common_Information", resourceCulture);
            }
        }
        
        public static string Common_Invoice_Email_Subject {
            get {
                return ResourceManager.GetString("Common_Invoice_Email_Subject", resourceCulture);
            }
        }
        
        public static string Common_LocalClockTimeOff {
            get {
                return ResourceManager.GetString("Common_LocalClockTimeOff", resourceCulture);
            }
        }
        
        public static string Common_LocalClockTimeOff_Notes {
            get {
                return ResourceManager.GetString("Common_LocalClockTimeOff_Notes", resourceCulture);
            }
        }
        
        public static string Common_LogFile_Caption {
            get {
                return ResourceManager.GetString("Common_LogFile_Caption", resourceCulture);
            }
        }
        
        public static string Common_LOVCategory_AsAmount {
            get {
                return ResourceManager.GetString("Common_LOVCategory_AsAmount", resourceCulture);
            }
        }
        
        public static string Common_MissingRequiredArgument {
            get {
                return ResourceManager.GetString("Common_MissingRequiredArgument", resourceCulture);
            }
        }
        
        public static string Common_MissingRequiredArgumentWithPlaceholder {
            get {
                return ResourceManager.GetString("Common_MissingRequiredArgumentWithPlaceholder", resourceCulture);
            }
        }
        
        public static string Common_ModuleMissing_Caption {
            get {
                return ResourceManager.GetString("Common_ModuleMissing_Caption", resourceCulture);
            }
        }
        
        public static string Common_NotSupportedInReadonOnlyMode {
            get {
                return ResourceManager.GetString("Common_NotSupportedInReadonOnlyMode", resourceCulture);
            }
        }
        
        public static string Common_NotSupportedInTrialMode {
            get {
                return ResourceManager.GetString("Common_NotSupportedInTrialMode", resourceCulture);
            }
        }
        
        public static string Common_OneRecordRequired {
            get {
                return ResourceManager.GetString("Common_OneRecordRequired", resourceCulture);
            }
        }
        
        public static string Common_PleaseWait {
            get {
                return ResourceManager.GetString("Common_PleaseWait", resourceCulture);
            }
        }
        
        public static string Common_PossiblyRecordHasBeenChangedOrDeleted {
            get {
                return ResourceManager.GetString("Common_PossiblyRecordHasBeenChangedOrDeleted", resourceCulture);
            }
        }
        
        public static string Common_PossiblyRecordHasBeenDeleted {
            get {
                return ResourceManager.GetString("Common_PossiblyRecordHasBeenDeleted", resourceCulture);
            }
        }
        
        public static string Common_Question {
            get {
                return ResourceManager.GetString("Common_Question", resourceCulture);
            }
        }
        
        public static string Common_RecordAlreadyChangedByOtherUser {
            get {
                return ResourceManager.GetString("Common_RecordAlreadyChangedByOtherUser", resourceCulture);
            }
        }
        
        public static string Common_RecordDoesntExist {
            get {
                return ResourceManager.GetString("Common_RecordDoesntExist", resourceCulture);
            }
        }
        
        public static string Common_ReferenceRecordDosntExist {
            get {
                return ResourceManager.GetString("Common_ReferenceRecordDosntExist", resourceCulture);
            }
        }
        
        public static string Common_This_record_cannot_be_deleted_because_is_already_in_use {
            get {
                return ResourceManager.GetString("Common_This_record_cannot_be_deleted_because_is_already_in_use", resourceCulture);
            }
        }
        
        public static string Common_TransmissionFailure_Result_Pending {
            get {
                return ResourceManager.GetString("Common_TransmissionFailure_Result_Pending", resourceCulture);
            }
        }
        
        public static string Common_UnableToConnectToServer {
            get {
                return ResourceManager.GetString("Common_UnableToConnectToServer", resourceCulture);
            }
        }
        
        public static string Common_Unique_Field {
            get {
                return ResourceManager.GetString("Common_Unique_Field", resourceCulture);
            }
        }
        
        public static string Common_UserFavouriteGroup_Caption {
            get {
                return ResourceManager.GetString("Common_UserFavouriteGroup_Caption", resourceCulture);
            }
        }
        
        public static string Common_UserHiddenGroup_Caption {
            get {
                return ResourceManager.GetString("Common_UserHiddenGroup_Caption", resourceCulture);
            }
        }
        
        public static string Common_ValueCannotBeEmpty {
            get {
                return ResourceManager.GetString("Common_ValueCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Common_Warning {
            get {
                return ResourceManager.GetString("Common_Warning", resourceCulture);
            }
        }
        
        public static string Common_Without {
            get {
                return ResourceManager.GetString("Common_Without", resourceCulture);
            }
        }
        
        public static string Common_WrongArgument {
            get {
                return ResourceManager.GetString("Common_WrongArgument", resourceCulture);
            }
        }
        
        public static string Common_WrongPassword {
            get {
                return ResourceManager.GetString("Common_WrongPassword", resourceCulture);
            }
        }

        public static string CountryVAT_InvalidVATRate {
            get {
                return ResourceManager.GetString("CountryVAT_InvalidVATRate", resourceCulture);
            }
        }
        
        public static string CountryVATNoneEnabled {
            get {
                return ResourceManager.GetString("CountryVATNoneEnabled", resourceCulture);
            }
        }
        
        public static string CountryVATNoneRate {
            get {
                return ResourceManager.GetString("CountryVATNoneRate", resourceCulture);
            }
        }
        
        public static string CountryVATNoneRateCategory {
            get {
                return ResourceManager.GetString("CountryVATNoneRateCategory", resourceCulture);
            }
        }
        
        public static string CountryVATNoneReducedRate {
            get {
                return ResourceManager.GetString("CountryVATNoneReducedRate", resourceCulture);
            }
        }
        
        public static string CreditVoucher {
            get {
                return ResourceManager.GetString("CreditVoucher", resourceCulture);
            }
        }
        
        public static string Customer_AFM_EXISTED {
            get {
                return ResourceManager.GetString("Customer_AFM_EXISTED", resourceCulture);
            }
        }
        
        public static string Customer_AFM_EXISTED_Purchases {
            get {
                return ResourceManager.GetString("Customer_AFM_EXISTED_Purchases", resourceCulture);
            }
        }
        
        public static string Customer_AuthorityCodeDoesntExist {
            get {
                return ResourceManager.GetString("Customer_AuthorityCodeDoesntExist", resourceCulture);
            }
        }
        
        public static string Customer_Branch_Caption {
            get {
                return ResourceManager.GetString("Customer_Branch_Caption", resourceCulture);
            }
        }
        
        public static string Customer_Branch_Headquarters {
            get {
                return ResourceManager.GetString("Customer_Branch_Headquarters", resourceCulture);
            }
        }
        
        public static string Customer_CREATE_NEW_CUSTOMER {
            get {
                return ResourceManager.GetString("Customer_CREATE_NEW_CUSTOMER", resourceCulture);
            }
        }
        
        public static string Customer_CustomerNotObliged {
            get {
                return ResourceManager.GetString("Customer_CustomerNotObliged", resourceCulture);
            }
        }
        
        public static string Customer_FINAL_INVOICE_WITH_DIFFERENT_AFM {
            get {
                return ResourceManager.GetString("Customer_FINAL_INVOICE_WITH_DIFFERENT_AFM", resourceCulture);
            }
        }
        
        public static string Customer_FINAL_INVOICE_WITH_DIFFERENT_AFM_Purchases {
            get {
                return ResourceManager.GetString("Customer_FINAL_INVOICE_WITH_DIFFERENT_AFM_Purchases", resourceCulture);
            }
        }
        
        public static string Customer_FINAL_INVOICE_WITH_DIFFERENT_CUSTOMERTYPE {
            get {
                return ResourceManager.GetString("Customer_FINAL_INVOICE_WITH_DIFFERENT_CUSTOMERTYPE", resourceCulture);
            }
        }
        
        public static string Customer_iscompany {
            get {
                return ResourceManager.GetString("Customer_iscompany", resourceCulture);
            }
        }
        
        public static string Customer_iscorporate {
            get {
                return ResourceManager.GetString("Customer_iscorporate", resourceCulture);
            }
        }
        
        public static string Customer_isindividual_corporate {
            get {
                return ResourceManager.GetString("Customer_isindividual_corporate", resourceCulture);
            }
        }
        
        public static string Customer_isindividual_private {
            get {
                return ResourceManager.GetString("Customer_isindividual_private", resourceCulture);
            }
        }
        
        public static string Customer_NotAValidAFM {
            get {
                return ResourceManager.GetString("Customer_NotAValidAFM", resourceCulture);
            }
        }
        
        public static string Customer_PurchaseCustomerCannotBeIndividualPrivate {
            get {
                return ResourceManager.GetString("Customer_PurchaseCustomerCannotBeIndividualPrivate", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Activity {
            get {
                return ResourceManager.GetString("Customer_Tag_Activity", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Address {
            get {
                return ResourceManager.GetString("Customer_Tag_Address", resourceCulture);
            }
        }
        
        public static string Customer_Tag_AFM {
            get {
                return ResourceManager.GetString("Customer_Tag_AFM", resourceCulture);
            }
        }
        
        public static string Customer_Tag_AMKA {
            get {
                return ResourceManager.GetString("Customer_Tag_AMKA", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Amount {
            get {
                return ResourceManager.GetString("Customer_Tag_Amount", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Area {
            get {
                return ResourceManager.GetString("Customer_Tag_Area", resourceCulture);
            }
        }
        
        public static string Customer_Tag_ATNumber {
            get {
                return ResourceManager.GetString("Customer_Tag_ATNumber", resourceCulture);
            }
        }
        
        public static string Customer_Tag_CommercialTitle {
            get {
                return ResourceManager.GetString("Customer_Tag_CommercialTitle", resourceCulture);
            }
        }
        
        public static string Customer_Tag_CountryCode {
            get {
                return ResourceManager.GetString("Customer_Tag_CountryCode", resourceCulture);
            }
        }
        
        public static string Customer_Tag_CustomerType {
            get {
                return ResourceManager.GetString("Customer_Tag_CustomerType", resourceCulture);
            }
        }
        
        public static string Customer_Tag_DigitalAgree {
            get {
                return ResourceManager.GetString("Customer_Tag_DigitalAgree", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Email {
            get {
                return ResourceManager.GetString("Customer_Tag_Email", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Fax {
            get {
                return ResourceManager.GetString("Customer_Tag_Fax", resourceCulture);
            }
        }
        
        public static string Customer_Tag_FirstName {
            get {
                return ResourceManager.GetString("Customer_Tag_FirstName", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Gender {
            get {
                return ResourceManager.GetString("Customer_Tag_Gender", resourceCulture);
            }
        }
        
        public static string Customer_Tag_IsSales {
            get {
                return ResourceManager.GetString("Customer_Tag_IsSales", resourceCulture);
            }
        }
        
        public static string Customer_Tag_LastName {
            get {
                return ResourceManager.GetString("Customer_Tag_LastName", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Notes {
            get {
                return ResourceManager.GetString("Customer_Tag_Notes", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Occupation {
            get {
                return ResourceManager.GetString("Customer_Tag_Occupation", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Phone1 {
            get {
                return ResourceManager.GetString("Customer_Tag_Phone1", resourceCulture);
            }
        }
        
        public static string Customer_Tag_PostalCode {
            get {
                return ResourceManager.GetString("Customer_Tag_PostalCode", resourceCulture);
            }
        }
        
        public static string Customer_Tag_ShippingAddress {
            get {
                return ResourceManager.GetString("Customer_Tag_ShippingAddress", resourceCulture);
            }
        }
        
        public static string Customer_Tag_ShippingArea {
            get {
                return ResourceManager.GetString("Customer_Tag_ShippingArea", resourceCulture);
            }
        }
        
        public static string Customer_Tag_ShippingCountry {
            get {
                return ResourceManager.GetString("Customer_Tag_ShippingCountry", resourceCulture);
            }
        }
        
        public static string Customer_Tag_ShippingPostalCode {
            get {
                return ResourceManager.GetString("Customer_Tag_ShippingPostalCode", resourceCulture);
            }
        }
        
        public static string Customer_Tag_TaxAuthorityCode {
            get {
                return ResourceManager.GetString("Customer_Tag_TaxAuthorityCode", resourceCulture);
            }
        }
        
        public static string Customer_Tag_TaxType {
            get {
                return ResourceManager.GetString("Customer_Tag_TaxType", resourceCulture);
            }
        }
        
        public static string Customer_Tag_Website {
            get {
                return ResourceManager.GetString("Customer_Tag_Website", resourceCulture);
            }
        }
        
        public static string CustomerGenCommRegistry {
            get {
                return ResourceManager.GetString("CustomerGenCommRegistry", resourceCulture);
            }
        }
        
        public static string CustomFields_CannotRemove_ValueExists {
            get {
                return ResourceManager.GetString("CustomFields_CannotRemove_ValueExists", resourceCulture);
            }
        }
        
        public static string CustomFields_CustomFieldsTypesEnum_Date {
            get {
                return ResourceManager.GetString("CustomFields_CustomFieldsTypesEnum_Date", resourceCulture);
            }
        }
        
        public static string CustomFields_CustomFieldsTypesEnum_DateTime {
            get {
                return ResourceManager.GetString("CustomFields_CustomFieldsTypesEnum_DateTime", resourceCulture);
            }
        }
        
        public static string CustomFields_CustomFieldsTypesEnum_LookupText {
            get {
                return ResourceManager.GetString("CustomFields_CustomFieldsTypesEnum_LookupText", resourceCulture);
            }
        }
        
        public static string CustomFields_CustomFieldsTypesEnum_Money {
            get {
                return ResourceManager.GetString("CustomFields_CustomFieldsTypesEnum_Money", resourceCulture);
            }
        }
        
        public static string CustomFields_CustomFieldsTypesEnum_Numeric {
            get {
                return ResourceManager.GetString("CustomFields_CustomFieldsTypesEnum_Numeric", resourceCulture);
            }
        }
        
        public static string CustomFields_CustomFieldsTypesEnum_Text {
            get {
                return ResourceManager.GetString("CustomFields_CustomFieldsTypesEnum_Text", resourceCulture);
            }
        }
        
        public static string CustomFields_CustomFieldsTypesEnum_Time {
            get {
                return ResourceManager.GetString("CustomFields_CustomFieldsTypesEnum_Time", resourceCulture);
            }
        }
        
        public static string CustomFields_Invalid_Name {
            get {
                return ResourceManager.GetString("CustomFields_Invalid_Name", resourceCulture);
            }
        }
        
        public static string CustomFields_InvalideVoucherType {
            get {
                return ResourceManager.GetString("CustomFields_InvalideVoucherType", resourceCulture);
            }
        }
        
        public static string CustomFields_MaxCount {
            get {
                return ResourceManager.GetString("CustomFields_MaxCount", resourceCulture);
            }
        }
        
        public static string CustomFields_Name_Already_Used {
            get {
                return ResourceManager.GetString("CustomFields_Name_Already_Used", resourceCulture);
            }
        }
        
        public static string CustomFields_NotFound {
            get {
                return ResourceManager.GetString("CustomFields_NotFound", resourceCulture);
            }
        }
        
        public static string CustomFields_VisibleInAllVoucherTypes {
            get {
                return ResourceManager.GetString("CustomFields_VisibleInAllVoucherTypes", resourceCulture);
            }
        }
        
        public static string CustomFields_VisibleInOneVoucherType {
            get {
                return ResourceManager.GetString("CustomFields_VisibleInOneVoucherType", resourceCulture);
            }
        }
        
        public static string DBTasks_CannotAccessCloud {
            get {
                return ResourceManager.GetString("DBTasks_CannotAccessCloud", resourceCulture);
            }
        }
        
        public static string DocumentDeviationType_TransmittedByRecipient_Deviation_SelfPricing_TransmissionByRecipient {
            get {
                return ResourceManager.GetString("DocumentDeviationType_TransmittedByRecipient_Deviation_SelfPricing_TransmissionByRecipient", resourceCulture);
            }
        }
        
        public static string DocumentDeviationType_TransmittedByRecipient_Deviation_TransmissionByIssuer {
            get {
                return ResourceManager.GetString("DocumentDeviationType_TransmittedByRecipient_Deviation_TransmissionByIssuer", resourceCulture);
            }
        }
        
        public static string DocumentDeviationType_TransmittedByRecipient_Deviation_TransmissionByRecipient {
            get {
                return ResourceManager.GetString("DocumentDeviationType_TransmittedByRecipient_Deviation_TransmissionByRecipient", resourceCulture);
            }
        }
        
        public static string DocumentDeviationType_TransmittedByRecipient_Omission_SelfPricing_TransmissionByRecipient {
            get {
                return ResourceManager.GetString("DocumentDeviationType_TransmittedByRecipient_Omission_SelfPricing_TransmissionByRecipient", resourceCulture);
            }
        }
        
        public static string DocumentDeviationType_TransmittedByRecipient_Omission_TransmissionByIssuer {
            get {
                return ResourceManager.GetString("DocumentDeviationType_TransmittedByRecipient_Omission_TransmissionByIssuer", resourceCulture);
            }
        }
        
        public static string DocumentDeviationType_TransmittedByRecipient_Omission_TransmissionByRecipient {
            get {
                return ResourceManager.GetString("DocumentDeviationType_TransmittedByRecipient_Omission_TransmissionByRecipient", resourceCulture);
            }
        }
        
        public static string EASKEYGSIS_PasswordDescription {
            get {
                return ResourceManager.GetString("EASKEYGSIS_PasswordDescription", resourceCulture);
            }
        }
        
        public static string EASKEYGSIS_TITLE {
            get {
                return ResourceManager.GetString("EASKEYGSIS_TITLE", resourceCulture);
            }
        }
        
        public static string EmailClient_CannotPrepareOutlookEmail {
            get {
                return ResourceManager.GetString("EmailClient_CannotPrepareOutlookEmail", resourceCulture);
            }
        }
        
        public static string EmailClient_CannotSendEmail {
            get {
                return ResourceManager.GetString("EmailClient_CannotSendEmail", resourceCulture);
            }
        }
        
        public static string EmailClient_CannotUploadAttachment {
            get {
                return ResourceManager.GetString("EmailClient_CannotUploadAttachment", resourceCulture);
            }
        }
        
        public static string EmailClient_ConfirmSendEmail {
            get {
                return ResourceManager.GetString("EmailClient_ConfirmSendEmail", resourceCulture);
            }
        }
        
        public static string EmailClient_EmailAddressIsNotValid {
            get {
                return ResourceManager.GetString("EmailClient_EmailAddressIsNotValid", resourceCulture);
            }
        }
        
        public static string EmailClient_FromCannotBeEmpty {
            get {
                return ResourceManager.GetString("EmailClient_FromCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string EmailClient_SenderCannotBeEmpty {
            get {
                return ResourceManager.GetString("EmailClient_SenderCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string FileMoveResult_Copied {
            get {
                return ResourceManager.GetString("FileMoveResult_Copied", resourceCulture);
            }
        }
        
        public static string FileMoveResult_DbCopied {
            get {
                return ResourceManager.GetString("FileMoveResult_DbCopied", resourceCulture);
            }
        }
        
        public static string FileMoveResult_Skipped {
            get {
                return ResourceManager.GetString("FileMoveResult_Skipped", resourceCulture);
            }
        }
        
        public static string FLOW_ACCOUNTANT_SENDDATA_CannotSendToAFM {
            get {
                return ResourceManager.GetString("FLOW_ACCOUNTANT_SENDDATA_CannotSendToAFM", resourceCulture);
            }
        }
        
        public static string FLOWMICRO_RESTORE_ApplyVersionScriptsOnTempDB {
            get {
                return ResourceManager.GetString("FLOWMICRO_RESTORE_ApplyVersionScriptsOnTempDB", resourceCulture);
            }
        }
        
        public static string FLOWMICRO_RESTORE_CopyUpdatedDB {
            get {
                return ResourceManager.GetString("FLOWMICRO_RESTORE_CopyUpdatedDB", resourceCulture);
            }
        }
        
        public static string FLOWMICRO_RESTORE_DownloadRemote {
            get {
                return ResourceManager.GetString("FLOWMICRO_RESTORE_DownloadRemote", resourceCulture);
            }
        }
        
        public static string FLOWMICRO_RESTORE_Restart {
            get {
                return ResourceManager.GetString("FLOWMICRO_RESTORE_Restart", resourceCulture);
            }
        }
        
        public static string FLOWMICRO_RESTORE_TempBackupForRestorePoint {
            get {
                return ResourceManager.GetString("FLOWMICRO_RESTORE_TempBackupForRestorePoint", resourceCulture);
            }
        }
        
        public static string FLOWMICRO_RESTORE_ValidateBackup {
            get {
                return ResourceManager.GetString("FLOWMICRO_RESTORE_ValidateBackup", resourceCulture);
            }
        }
        
        public static string HeaderReportSettings_BasicBorderColor {
            get {
                return ResourceManager.GetString("HeaderReportSettings_BasicBorderColor", resourceCulture);
            }
        }
        
        public static string HeaderReportSettings_BasicFontFamily {
            get {
                return ResourceManager.GetString("HeaderReportSettings_BasicFontFamily", resourceCulture);
            }
        }
        
        public static string HeaderReportSettings_Borders {
            get {
                return ResourceManager.GetString("HeaderReportSettings_Borders", resourceCulture);
            }
        }
        
        public static string HeaderReportSettings_LogoAlignment {
            get {
                return ResourceManager.GetString("HeaderReportSettings_LogoAlignment", resourceCulture);
            }
        }
        
        public static string HeaderReportSettings_LogoLocation {
            get {
                return ResourceManager.GetString("HeaderReportSettings_LogoLocation", resourceCulture);
            }
        }
        
        public static string Import_CommitChangesDespiteErrors {
            get {
                return ResourceManager.GetString("Import_CommitChangesDespiteErrors", resourceCulture);
            }
        }
        
        public static string Import_ConfirmRecondChanges {
            get {
                return ResourceManager.GetString("Import_ConfirmRecondChanges", resourceCulture);
            }
        }
        
        public static string Import_ContinueAfterError {
            get {
                return ResourceManager.GetString("Import_ContinueAfterError", resourceCulture);
            }
        }
        
        public static string Import_EntityName_Items {
            get {
                return ResourceManager.GetString("Import_EntityName_Items", resourceCulture);
            }
        }
        
        public static string Import_EntityName_T_ItemsInventory {
            get {
                return ResourceManager.GetString("Import_EntityName_T_ItemsInventory", resourceCulture);
            }
        }
        
        public static string Import_ErrorsFound {
            get {
                return ResourceManager.GetString("Import_ErrorsFound", resourceCulture);
            }
        }
        
        public static string Import_FileNotFound {
            get {
                return ResourceManager.GetString("Import_FileNotFound", resourceCulture);
            }
        }
        
        public static string Import_Finished {
            get {
                return ResourceManager.GetString("Import_Finished", resourceCulture);
            }
        }
        
        public static string Import_InsertConfirm {
            get {
                return ResourceManager.GetString("Import_InsertConfirm", resourceCulture);
            }
        }
        
        public static string Import_NoErrorsFound {
            get {
                return ResourceManager.GetString("Import_NoErrorsFound", resourceCulture);
            }
        }
        
        public static string Import_NoRecordInserted {
            get {
                return ResourceManager.GetString("Import_NoRecordInserted", resourceCulture);
            }
        }
        
        public static string Import_OpenLogFile {
            get {
                return ResourceManager.GetString("Import_OpenLogFile", resourceCulture);
            }
        }
        
        public static string Import_RecordsForInsert {
            get {
                return ResourceManager.GetString("Import_RecordsForInsert", resourceCulture);
            }
        }
        
        public static string Import_RecordsForUpdate {
            get {
                return ResourceManager.GetString("Import_RecordsForUpdate", resourceCulture);
            }
        }
        
        public static string Import_Row {
            get {
                return ResourceManager.GetString("Import_Row", resourceCulture);
            }
        }
        
        public static string Import_WrongFileFormat {
            get {
                return ResourceManager.GetString("Import_WrongFileFormat", resourceCulture);
            }
        }
        
        public static string ImportItems_Confirm {
            get {
                return ResourceManager.GetString("ImportItems_Confirm", resourceCulture);
            }
        }
        
        public static string Inventory_CannotUsePurchasesItem {
            get {
                return ResourceManager.GetString("Inventory_CannotUsePurchasesItem", resourceCulture);
            }
        }
        
        public static string InventoryChangeReasonEnum_Adjustment {
            get {
                return ResourceManager.GetString("InventoryChangeReasonEnum_Adjustment", resourceCulture);
            }
        }
        
        public static string InventoryChangeReasonEnum_Periodic {
            get {
                return ResourceManager.GetString("InventoryChangeReasonEnum_Periodic", resourceCulture);
            }
        }
        
        public static string InventoryChangeReasonEnum_Purchase {
            get {
                return ResourceManager.GetString("InventoryChangeReasonEnum_Purchase", resourceCulture);
            }
        }
        
        public static string InventoryChangeReasonEnum_Sale {
            get {
                return ResourceManager.GetString("InventoryChangeReasonEnum_Sale", resourceCulture);
            }
        }
        
        public static string InventoryItem_ItemActivitiesEnum_Both {
            get {
                return ResourceManager.GetString("InventoryItem_ItemActivitiesEnum_Both", resourceCulture);
            }
        }
        
        public static string InventoryItem_ItemActivitiesEnum_None {
            get {
                return ResourceManager.GetString("InventoryItem_ItemActivitiesEnum_None", resourceCulture);
            }
        }
        
        public static string InventoryItem_ItemActivitiesEnum_Purchases {
            get {
                return ResourceManager.GetString("InventoryItem_ItemActivitiesEnum_Purchases", resourceCulture);
            }
        }
        
        public static string InventoryItem_ItemActivitiesEnum_PurchasesOnly {
            get {
                return ResourceManager.GetString("InventoryItem_ItemActivitiesEnum_PurchasesOnly", resourceCulture);
            }
        }
        
        public static string InventoryItem_ItemActivitiesEnum_Sales {
            get {
                return ResourceManager.GetString("InventoryItem_ItemActivitiesEnum_Sales", resourceCulture);
            }
        }
        
        public static string InventoryItem_ItemActivitiesEnum_SalesOnly {
            get {
                return ResourceManager.GetString("InventoryItem_ItemActivitiesEnum_SalesOnly", resourceCulture);
            }
        }
        
        public static string InventoryItemsPeriodResolution_Annually {
            get {
                return ResourceManager.GetString("InventoryItemsPeriodResolution_Annually", resourceCulture);
            }
        }
        
        public static string InventoryItemsPeriodResolution_Quarterly {
            get {
                return ResourceManager.GetString("InventoryItemsPeriodResolution_Quarterly", resourceCulture);
            }
        }
        
        public static string InventoryItemsPeriodResolution_Semiannually {
            get {
                return ResourceManager.GetString("InventoryItemsPeriodResolution_Semiannually", resourceCulture);
            }
        }
        
        public static string InventoryItemsReportPreviousPeriod {
            get {
                return ResourceManager.GetString("InventoryItemsReportPreviousPeriod", resourceCulture);
            }
        }
        
        public static string invi_code_manual {
            get {
                return ResourceManager.GetString("invi_code_manual", resourceCulture);
            }
        }
        
        public static string InvoiceCancelled_SendPending {
            get {
                return ResourceManager.GetString("InvoiceCancelled_SendPending", resourceCulture);
            }
        }
        
        public static string InvoiceDocReport {
            get {
                return ResourceManager.GetString("InvoiceDocReport", resourceCulture);
            }
        }
        
        public static string InvoiceDocReport_downloadRequestData {
            get {
                return ResourceManager.GetString("InvoiceDocReport_downloadRequestData", resourceCulture);
            }
        }
        
        public static string InvoiceDocReport_InvoiceAlreadyCancelled {
            get {
                return ResourceManager.GetString("InvoiceDocReport_InvoiceAlreadyCancelled", resourceCulture);
            }
        }
        
        public static string InvoiceDocReport_InvoiceSent_CancelPending {
            get {
                return ResourceManager.GetString("InvoiceDocReport_InvoiceSent_CancelPending", resourceCulture);
            }
        }
        
        public static string InvoiceDocReport_None_CreationFailed {
            get {
                return ResourceManager.GetString("InvoiceDocReport_None_CreationFailed", resourceCulture);
            }
        }
        
        public static string InvoiceDocReport_None_SendPending {
            get {
                return ResourceManager.GetString("InvoiceDocReport_None_SendPending", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesaddress_city {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesaddress_city", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesaddress_country {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesaddress_country", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesaddress_number {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesaddress_number", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesaddress_postalCode {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesaddress_postalCode", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesaddress_street {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesaddress_street", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesbranch {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesbranch", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesCounterPart {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesCounterPart", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesincomeclass_amount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesincomeclass_amount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesincomeclass_classificationCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesincomeclass_classificationCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesincomeclass_classificationType {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesincomeclass_classificationType", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesIncomeClassificationTypeList {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesIncomeClassificationTypeList", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesInvoiceHeader {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesInvoiceHeader", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_aa {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_aa", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_branch {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_branch", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_branch_0 {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_branch_0", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_correlatedInvoices {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_correlatedInvoices", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_currency {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_currency", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_dispatchDate {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_dispatchDate", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_dispatchTime {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_dispatchTime", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_exchangeRate {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_exchangeRate", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_invoiceType {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_invoiceType", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_invoiceVariationType {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_invoiceVariationType", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_issueDate {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_issueDate", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_movePurpose {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_movePurpose", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_selfPricing {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_selfPricing", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_series {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_series", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_vatPaymentSuspension {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_vatPaymentSuspension", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoiceHeader_vehicleNumber {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoiceHeader_vehicleNumber", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_deductionsAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_deductionsAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_dienergia {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_dienergia", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_discountOption {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_discountOption", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_expensesClassification {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_expensesClassification", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_expensesClassificationCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_expensesClassificationCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_expensesClassificationPair {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_expensesClassificationPair", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_feesAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_feesAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_feesPercentCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_feesPercentCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_feesSummary {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_feesSummary", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_incomeClassification {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_incomeClassification", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_incomeClassificationCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_incomeClassificationCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_incomeClassificationPair {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_incomeClassificationPair", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_invoiceDetailType {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_invoiceDetailType", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_lineNumber {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_lineNumber", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_measurementUnit {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_measurementUnit", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_netValue {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_netValue", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_notVAT195 {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_notVAT195", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_otherTaxesAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_otherTaxesAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_otherTaxesPercentCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_otherTaxesPercentCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_otherTaxesSummary {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_otherTaxesSummary", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_quantity {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_quantity", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_recType {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_recType", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_stampDutyAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_stampDutyAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_stampDutyPercentCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_stampDutyPercentCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_stampDutySummary {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_stampDutySummary", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_vatAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_vatAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_vatCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_vatCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_vatExemptionCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_vatExemptionCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_withheldAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_withheldAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_withheldPercentCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_withheldPercentCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicerowtype_withheldSummary {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicerowtype_withheldSummary", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesInvoiceRowTypeList {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesInvoiceRowTypeList", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicesummary_totalDeductionsAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicesummary_totalDeductionsAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicesummary_totalFeesAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicesummary_totalFeesAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicesummary_totalGrossValue {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicesummary_totalGrossValue", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicesummary_totalNetValue {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicesummary_totalNetValue", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicesummary_totalOtherTaxesAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicesummary_totalOtherTaxesAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicesummary_totalStampDutyAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicesummary_totalStampDutyAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicesummary_totalVatAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicesummary_totalVatAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesinvoicesummary_totalWithheldAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesinvoicesummary_totalWithheldAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesInvoiceSummaryTypeList {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesInvoiceSummaryTypeList", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesIssuer {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesIssuer", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_aa {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_aa", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_cancelmark {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_cancelmark", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_cancelmarkdate {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_cancelmarkdate", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_classificationmark {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_classificationmark", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_counterPart_name {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_counterPart_name", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_counterPart_vatNumber {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_counterPart_vatNumber", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_invoiceType {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_invoiceType", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_invoiceVariationType {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_invoiceVariationType", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_issueDate {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_issueDate", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_lastrequest {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_lastrequest", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_mark {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_mark", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_markdate {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_markdate", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_ormshortdesc {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_ormshortdesc", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_provider {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_provider", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_providersignature {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_providersignature", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_series {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_series", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_status {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_status", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_statusicon {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_statusicon", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_totalGrossValue {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_totalGrossValue", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_totalNetValue {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_totalNetValue", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_totalVatAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_totalVatAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_transmissionfailure {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_transmissionfailure", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmaster_uid {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmaster_uid", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_batchId {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_batchId", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_batchStartedAt {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_batchStartedAt", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_batchUserId {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_batchUserId", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_cancellationMark {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_cancellationMark", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_classificationMark {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_classificationMark", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_errorsText {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_errorsText", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_invoiceMark {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_invoiceMark", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_invoiceUid {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_invoiceUid", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_kind {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_kind", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_mark {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_mark", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_markconcerned {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_markconcerned", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_provider {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_provider", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_providersignature {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_providersignature", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_requestData {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_requestData", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesmydatarequest_status {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesmydatarequest_status", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesMyDataRequestList {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesMyDataRequestList", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesname {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesname", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalespaymentmethoddetail_amount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalespaymentmethoddetail_amount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalespaymentmethoddetail_info {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalespaymentmethoddetail_info", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalespaymentmethoddetail_type {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalespaymentmethoddetail_type", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesPaymentMethodDetailTypeList {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesPaymentMethodDetailTypeList", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalestaxtotals_taxAmount {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalestaxtotals_taxAmount", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalestaxtotals_taxCategory {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalestaxtotals_taxCategory", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalestaxtotals_taxType {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalestaxtotals_taxType", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalestaxtotals_underlyingValue {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalestaxtotals_underlyingValue", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesTaxTotalsTypeList {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesTaxTotalsTypeList", resourceCulture);
            }
        }
        
        public static string InvoiceDocReportSalesvatNumber {
            get {
                return ResourceManager.GetString("InvoiceDocReportSalesvatNumber", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_AFMIsDeactivatedOrFormer {
            get {
                return ResourceManager.GetString("InvoiceEdit_AFMIsDeactivatedOrFormer", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CancelVoucherBeforeInitialDate {
            get {
                return ResourceManager.GetString("InvoiceEdit_CancelVoucherBeforeInitialDate", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CancelVoucherSameDate {
            get {
                return ResourceManager.GetString("InvoiceEdit_CancelVoucherSameDate", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CCard_Payment_Warning {
            get {
                return ResourceManager.GetString("InvoiceEdit_CCard_Payment_Warning", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CONFIRM_EXISTED_MANUAL_INTCODE {
            get {
                return ResourceManager.GetString("InvoiceEdit_CONFIRM_EXISTED_MANUAL_INTCODE", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ConfirmCancelOtherDate {
            get {
                return ResourceManager.GetString("InvoiceEdit_ConfirmCancelOtherDate", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ConfirmCCardPayment {
            get {
                return ResourceManager.GetString("InvoiceEdit_ConfirmCCardPayment", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ConfirmForDifferentPaymentAmount {
            get {
                return ResourceManager.GetString("InvoiceEdit_ConfirmForDifferentPaymentAmount", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ConfirmRecordGeneric {
            get {
                return ResourceManager.GetString("InvoiceEdit_ConfirmRecordGeneric", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ConfirmRecordSigning {
            get {
                return ResourceManager.GetString("InvoiceEdit_ConfirmRecordSigning", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ConfirmRecordWithoutSigning {
            get {
                return ResourceManager.GetString("InvoiceEdit_ConfirmRecordWithoutSigning", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ConfirmRecordWithoutSigningCountryVAT {
            get {
                return ResourceManager.GetString("InvoiceEdit_ConfirmRecordWithoutSigningCountryVAT", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ConfirmUseCurrentDate {
            get {
                return ResourceManager.GetString("InvoiceEdit_ConfirmUseCurrentDate", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CopyFutureDateNowAllowed {
            get {
                return ResourceManager.GetString("InvoiceEdit_CopyFutureDateNowAllowed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CopyInvoiceIsAlreadyPaidInFull {
            get {
                return ResourceManager.GetString("InvoiceEdit_CopyInvoiceIsAlreadyPaidInFull", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CopyNotAllowed {
            get {
                return ResourceManager.GetString("InvoiceEdit_CopyNotAllowed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CopyTransformMultipleManualMixed {
            get {
                return ResourceManager.GetString("InvoiceEdit_CopyTransformMultipleManualMixed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CopyTransformMultipleSameCustomer {
            get {
                return ResourceManager.GetString("InvoiceEdit_CopyTransformMultipleSameCustomer", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CopyTransformOnlyPrimaryInvoice {
            get {
                return ResourceManager.GetString("InvoiceEdit_CopyTransformOnlyPrimaryInvoice", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CorrelatedInvoiceIsRequiredForThisType {
            get {
                return ResourceManager.GetString("InvoiceEdit_CorrelatedInvoiceIsRequiredForThisType", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CreateInvoiceOnlyFromInitial {
            get {
                return ResourceManager.GetString("InvoiceEdit_CreateInvoiceOnlyFromInitial", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CustomerAddressFromCountryNotAvailable {
            get {
                return ResourceManager.GetString("InvoiceEdit_CustomerAddressFromCountryNotAvailable", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CustomerCountryISO3166NA {
            get {
                return ResourceManager.GetString("InvoiceEdit_CustomerCountryISO3166NA", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_CustomField_CustomerAmount {
            get {
                return ResourceManager.GetString("InvoiceEdit_CustomField_CustomerAmount", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_DeliveryTimeNotUsed {
            get {
                return ResourceManager.GetString("InvoiceEdit_DeliveryTimeNotUsed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_DeviationTypeVoucherYear_NotAllowed {
            get {
                return ResourceManager.GetString("InvoiceEdit_DeviationTypeVoucherYear_NotAllowed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_DispatchCountryVoucherTypeNotAllowed {
            get {
                return ResourceManager.GetString("InvoiceEdit_DispatchCountryVoucherTypeNotAllowed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_DispatchDate_OutOfRange {
            get {
                return ResourceManager.GetString("InvoiceEdit_DispatchDate_OutOfRange", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_EMPTY_GRID_NOT_ALLOWED_ITEMS {
            get {
                return ResourceManager.GetString("InvoiceEdit_EMPTY_GRID_NOT_ALLOWED_ITEMS", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_EMPTY_GRID_NOT_ALLOWED_PAYMENTS {
            get {
                return ResourceManager.GetString("InvoiceEdit_EMPTY_GRID_NOT_ALLOWED_PAYMENTS", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_EmptyAFM {
            get {
                return ResourceManager.GetString("InvoiceEdit_EmptyAFM", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_EmptyAFMCountryEU {
            get {
                return ResourceManager.GetString("InvoiceEdit_EmptyAFMCountryEU", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_FUTURE_DATE_NOT_ALLOWED {
            get {
                return ResourceManager.GetString("InvoiceEdit_FUTURE_DATE_NOT_ALLOWED", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_GGPS_MultipleItemTypesNotAllowed {
            get {
                return ResourceManager.GetString("InvoiceEdit_GGPS_MultipleItemTypesNotAllowed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_IndividualPrivateNotAllowed {
            get {
                return ResourceManager.GetString("InvoiceEdit_IndividualPrivateNotAllowed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_IndividualRequiredAddressValues {
            get {
                return ResourceManager.GetString("InvoiceEdit_IndividualRequiredAddressValues", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_InitialHasCancel {
            get {
                return ResourceManager.GetString("InvoiceEdit_InitialHasCancel", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_InitialHasCredit {
            get {
                return ResourceManager.GetString("InvoiceEdit_InitialHasCredit", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_InvoiceIsAlreadyFinal {
            get {
                return ResourceManager.GetString("InvoiceEdit_InvoiceIsAlreadyFinal", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_InvoiceNotFinalDTaxVersion {
            get {
                return ResourceManager.GetString("InvoiceEdit_InvoiceNotFinalDTaxVersion", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_InvoiceRowNetValueZero {
            get {
                return ResourceManager.GetString("InvoiceEdit_InvoiceRowNetValueZero", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_InvoiceTypeIsNotSet {
            get {
                return ResourceManager.GetString("InvoiceEdit_InvoiceTypeIsNotSet", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ItemNotIncludedInTransormedInvoiceType {
            get {
                return ResourceManager.GetString("InvoiceEdit_ItemNotIncludedInTransormedInvoiceType", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ItemsWithEmptyUnitValues {
            get {
                return ResourceManager.GetString("InvoiceEdit_ItemsWithEmptyUnitValues", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_MANUAL_EXISTED_INTCODE {
            get {
                return ResourceManager.GetString("InvoiceEdit_MANUAL_EXISTED_INTCODE", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ManualOrFinal {
            get {
                return ResourceManager.GetString("InvoiceEdit_ManualOrFinal", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_MyData_DelayedSendConfirm {
            get {
                return ResourceManager.GetString("InvoiceEdit_MyData_DelayedSendConfirm", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_MyData_IntCodeIsNotNumber {
            get {
                return ResourceManager.GetString("InvoiceEdit_MyData_IntCodeIsNotNumber", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_NoCancelCreditForInvoice {
            get {
                return ResourceManager.GetString("InvoiceEdit_NoCancelCreditForInvoice", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_NonGreekCustomerTaxTypeNone {
            get {
                return ResourceManager.GetString("InvoiceEdit_NonGreekCustomerTaxTypeNone", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_NotesPaymentOfInvoice {
            get {
                return ResourceManager.GetString("InvoiceEdit_NotesPaymentOfInvoice", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_OwnerCountryISO3166NA {
            get {
                return ResourceManager.GetString("InvoiceEdit_OwnerCountryISO3166NA", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_PaymentItemsWithEmptyValues {
            get {
                return ResourceManager.GetString("InvoiceEdit_PaymentItemsWithEmptyValues", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_PaymentPOSApprovedWithDetails {
            get {
                return ResourceManager.GetString("InvoiceEdit_PaymentPOSApprovedWithDetails", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_PaymentsNotAvailabe {
            get {
                return ResourceManager.GetString("InvoiceEdit_PaymentsNotAvailabe", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_PREVIOUS_DATE_NOT_ALLOWED_WHEN_USING_SIGNBOX {
            get {
                return ResourceManager.GetString("InvoiceEdit_PREVIOUS_DATE_NOT_ALLOWED_WHEN_USING_SIGNBOX", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_RecordNotCompleted {
            get {
                return ResourceManager.GetString("InvoiceEdit_RecordNotCompleted", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_RetailCustomer_CreditCard {
            get {
                return ResourceManager.GetString("InvoiceEdit_RetailCustomer_CreditCard", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_RetailCustomer_Debit {
            get {
                return ResourceManager.GetString("InvoiceEdit_RetailCustomer_Debit", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_RetailCustomer_MaxAmount {
            get {
                return ResourceManager.GetString("InvoiceEdit_RetailCustomer_MaxAmount", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_RetailCustomer_NotSupportedForInvoiceType {
            get {
                return ResourceManager.GetString("InvoiceEdit_RetailCustomer_NotSupportedForInvoiceType", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_SendingCreateDelayedProviderSign_NotAllowed {
            get {
                return ResourceManager.GetString("InvoiceEdit_SendingCreateDelayedProviderSign_NotAllowed", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_ThereIsALaterInvoiceDate {
            get {
                return ResourceManager.GetString("InvoiceEdit_ThereIsALaterInvoiceDate", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_TimeIsRequiredForPreviousSignDate {
            get {
                return ResourceManager.GetString("InvoiceEdit_TimeIsRequiredForPreviousSignDate", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_TransformationDTaxVersion {
            get {
                return ResourceManager.GetString("InvoiceEdit_TransformationDTaxVersion", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_VatExemptionCategoryRequired {
            get {
                return ResourceManager.GetString("InvoiceEdit_VatExemptionCategoryRequired", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_VoucherDoesNotSupportRecording {
            get {
                return ResourceManager.GetString("InvoiceEdit_VoucherDoesNotSupportRecording", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_VoucherRequiresCCardPaymentBoxNonConnected {
            get {
                return ResourceManager.GetString("InvoiceEdit_VoucherRequiresCCardPaymentBoxNonConnected", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_VoucherRequiresSigningBoxNonConnected {
            get {
                return ResourceManager.GetString("InvoiceEdit_VoucherRequiresSigningBoxNonConnected", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_WaitingForPosResponse {
            get {
                return ResourceManager.GetString("InvoiceEdit_WaitingForPosResponse", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_WrongInvoiceTypeForCancelCredit {
            get {
                return ResourceManager.GetString("InvoiceEdit_WrongInvoiceTypeForCancelCredit", resourceCulture);
            }
        }
        
        public static string InvoiceEdit_WrongInvoiceTypeForTransformation {
            get {
                return ResourceManager.GetString("InvoiceEdit_WrongInvoiceTypeForTransformation", resourceCulture);
            }
        }
        
        public static string InvoiceExport_LanguageNotSupported {
            get {
                return ResourceManager.GetString("InvoiceExport_LanguageNotSupported", resourceCulture);
            }
        }
        
        public static string InvoiceExport_SpecificPaperKindRequired {
            get {
                return ResourceManager.GetString("InvoiceExport_SpecificPaperKindRequired", resourceCulture);
            }
        }
        
        public static string InvoiceItemEdit_VatMissingForCountry {
            get {
                return ResourceManager.GetString("InvoiceItemEdit_VatMissingForCountry", resourceCulture);
            }
        }
        
        public static string InvoiceItemsEdit_ItemDoesntExit {
            get {
                return ResourceManager.GetString("InvoiceItemsEdit_ItemDoesntExit", resourceCulture);
            }
        }
        
        public static string InvoiceItemsEdit_MyData_UnitMeasurementNA {
            get {
                return ResourceManager.GetString("InvoiceItemsEdit_MyData_UnitMeasurementNA", resourceCulture);
            }
        }
        
        public static string InvoicemyDATASendGracePeriod_0 {
            get {
                return ResourceManager.GetString("InvoicemyDATASendGracePeriod_0", resourceCulture);
            }
        }
        
        public static string InvoicemyDATASendGracePeriod_1 {
            get {
                return ResourceManager.GetString("InvoicemyDATASendGracePeriod_1", resourceCulture);
            }
        }
        
        public static string InvoicePayment_Amount {
            get {
                return ResourceManager.GetString("InvoicePayment_Amount", resourceCulture);
            }
        }
        
        public static string InvoicePayment_Bank {
            get {
                return ResourceManager.GetString("InvoicePayment_Bank", resourceCulture);
            }
        }
        
        public static string InvoicePayment_Installments {
            get {
                return ResourceManager.GetString("InvoicePayment_Installments", resourceCulture);
            }
        }
        
        public static string InvoicePayment_PaymentPOSAcquirerName {
            get {
                return ResourceManager.GetString("InvoicePayment_PaymentPOSAcquirerName", resourceCulture);
            }
        }
        
        public static string InvoicePayment_PaymentPOSAmount {
            get {
                return ResourceManager.GetString("InvoicePayment_PaymentPOSAmount", resourceCulture);
            }
        }
        
        public static string InvoicePayment_PaymentPOSCardType {
            get {
                return ResourceManager.GetString("InvoicePayment_PaymentPOSCardType", resourceCulture);
            }
        }
        
        public static string InvoicePayment_PaymentPOSNumInstallments {
            get {
                return ResourceManager.GetString("InvoicePayment_PaymentPOSNumInstallments", resourceCulture);
            }
        }
        
        public static string InvoicePayment_PaymentPOSRefNum {
            get {
                return ResourceManager.GetString("InvoicePayment_PaymentPOSRefNum", resourceCulture);
            }
        }
        
        public static string InvoiceReport_DeliveryTime {
            get {
                return ResourceManager.GetString("InvoiceReport_DeliveryTime", resourceCulture);
            }
        }
        
        public static string InvoiceReport_ECRToken {
            get {
                return ResourceManager.GetString("InvoiceReport_ECRToken", resourceCulture);
            }
        }
        
        public static string InvoiceReport_EMPTY_SHIPTO {
            get {
                return ResourceManager.GetString("InvoiceReport_EMPTY_SHIPTO", resourceCulture);
            }
        }
        
        public static string InvoiceReport_EMPTY_UNITMEASUREMENT {
            get {
                return ResourceManager.GetString("InvoiceReport_EMPTY_UNITMEASUREMENT", resourceCulture);
            }
        }
        
        public static string InvoiceReport_InternalCode {
            get {
                return ResourceManager.GetString("InvoiceReport_InternalCode", resourceCulture);
            }
        }
        
        public static string InvoiceReport_InvoiceTaxWithCountry {
            get {
                return ResourceManager.GetString("InvoiceReport_InvoiceTaxWithCountry", resourceCulture);
            }
        }
        
        public static string InvoiceReport_MarkCancelSignature {
            get {
                return ResourceManager.GetString("InvoiceReport_MarkCancelSignature", resourceCulture);
            }
        }
        
        public static string InvoiceReport_MarkSignature {
            get {
                return ResourceManager.GetString("InvoiceReport_MarkSignature", resourceCulture);
            }
        }
        
        public static string InvoiceReport_NameCustomerLabel_Purchases {
            get {
                return ResourceManager.GetString("InvoiceReport_NameCustomerLabel_Purchases", resourceCulture);
            }
        }
        
        public static string InvoiceReport_NameCustomerLabel_Sales {
            get {
                return ResourceManager.GetString("InvoiceReport_NameCustomerLabel_Sales", resourceCulture);
            }
        }
        
        public static string InvoiceReport_PaymentDate {
            get {
                return ResourceManager.GetString("InvoiceReport_PaymentDate", resourceCulture);
            }
        }
        
        public static string InvoiceReport_PaymentMark {
            get {
                return ResourceManager.GetString("InvoiceReport_PaymentMark", resourceCulture);
            }
        }
        
        public static string InvoiceReport_ProviderSignature {
            get {
                return ResourceManager.GetString("InvoiceReport_ProviderSignature", resourceCulture);
            }
        }
        
        public static string InvoiceReport_ProvidersSignature {
            get {
                return ResourceManager.GetString("InvoiceReport_ProvidersSignature", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Series {
            get {
                return ResourceManager.GetString("InvoiceReport_Series", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_500 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_500", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_501 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_501", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_505 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_505", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_506 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_506", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_508 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_508", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_511 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_511", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_512 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_512", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_513 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_513", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_514 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_514", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_515 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_515", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_516 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_516", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_517 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_517", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_518 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_518", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_519 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_519", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_522 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_522", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_523 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_523", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_537 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_537", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_539 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_539", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_543 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_543", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_560 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_560", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_580 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_580", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_581 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_581", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_583 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_583", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_586 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_586", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_588 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_588", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_589 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_589", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_591 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_591", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_592 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_592", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_594 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_594", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_596 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_596", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_598 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_598", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_600 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_600", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_602 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_602", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_605 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_605", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_610 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_610", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_615 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_615", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_618 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_618", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_620 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_620", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_621 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_621", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_622 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_622", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_623 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_623", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_640 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_640", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_643 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_643", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_644 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_644", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_645 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_645", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_646 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_646", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_648 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_648", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_649 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_649", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_651 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_651", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_652 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_652", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_654 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_654", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_655 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_655", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_656 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_656", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_658 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_658", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_662 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_662", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_666 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_666", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_700 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_700", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_704 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_704", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_708 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_708", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_1_712 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_1_712", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_500 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_500", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_501 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_501", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_505 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_505", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_506 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_506", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_508 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_508", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_511 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_511", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_512 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_512", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_513 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_513", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_514 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_514", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_515 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_515", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_516 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_516", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_517 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_517", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_518 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_518", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_519 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_519", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_522 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_522", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_523 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_523", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_537 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_537", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_539 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_539", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_543 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_543", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_560 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_560", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_580 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_580", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_581 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_581", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_583 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_583", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_586 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_586", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_588 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_588", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_589 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_589", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_591 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_591", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_592 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_592", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_594 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_594", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_596 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_596", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_598 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_598", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_600 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_600", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_602 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_602", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_605 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_605", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_610 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_610", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_615 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_615", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_618 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_618", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_620 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_620", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_621 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_621", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_622 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_622", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_623 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_623", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_640 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_640", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_643 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_643", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_644 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_644", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_645 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_645", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_646 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_646", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_648 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_648", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_649 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_649", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_651 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_651", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_652 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_652", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_654 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_654", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_655 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_655", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_656 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_656", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_658 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_658", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_662 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_662", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_666 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_666", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_700 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_700", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_704 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_704", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_708 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_708", resourceCulture);
            }
        }
        
        public static string InvoiceReport_Signature_2_712 {
            get {
                return ResourceManager.GetString("InvoiceReport_Signature_2_712", resourceCulture);
            }
        }
        
        public static string InvoiceReport_SignDate {
            get {
                return ResourceManager.GetString("InvoiceReport_SignDate", resourceCulture);
            }
        }
        
        public static string InvoiceReport_SignDate_ShippingTime {
            get {
                return ResourceManager.GetString("InvoiceReport_SignDate_ShippingTime", resourceCulture);
            }
        }
        
        public static string InvoiceReport_TerminalId {
            get {
                return ResourceManager.GetString("InvoiceReport_TerminalId", resourceCulture);
            }
        }
        
        public static string InvoiceReport_TipAmount {
            get {
                return ResourceManager.GetString("InvoiceReport_TipAmount", resourceCulture);
            }
        }
        
        public static string InvoiceReport_TotalNetTaxWithCountry {
            get {
                return ResourceManager.GetString("InvoiceReport_TotalNetTaxWithCountry", resourceCulture);
            }
        }
        
        public static string InvoiceReport_TransactionId {
            get {
                return ResourceManager.GetString("InvoiceReport_TransactionId", resourceCulture);
            }
        }
        
        public static string InvoiceReport_UidSignature {
            get {
                return ResourceManager.GetString("InvoiceReport_UidSignature", resourceCulture);
            }
        }
        
        public static string InvoiceReport_VoidedTransactionId {
            get {
                return ResourceManager.GetString("InvoiceReport_VoidedTransactionId", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_BasicBorderColor {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_BasicBorderColor", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_BasicFontFamily {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_BasicFontFamily", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_FooterOnLastPageOnly {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_FooterOnLastPageOnly", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_HideWaterMark {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_HideWaterMark", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_HorizontalLines {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_HorizontalLines", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_InvoiceReportSettingsBasic {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_InvoiceReportSettingsBasic", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_InvoiceReportSettingsBound {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_InvoiceReportSettingsBound", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_InvoiceReportSettingsLabel {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_InvoiceReportSettingsLabel", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_InvoiceReportSettingsStyle_1 {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_InvoiceReportSettingsStyle_1", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_InvoiceReportSettingsStyle_2 {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_InvoiceReportSettingsStyle_2", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_PageInfoLocation {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_PageInfoLocation", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_ShowCustomerBalances {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_ShowCustomerBalances", resourceCulture);
            }
        }
        
        public static string InvoiceReportSettings_VerticalLines {
            get {
                return ResourceManager.GetString("InvoiceReportSettings_VerticalLines", resourceCulture);
            }
        }
        
        public static string Invoices_Cancel_Of {
            get {
                return ResourceManager.GetString("Invoices_Cancel_Of", resourceCulture);
            }
        }
        
        public static string Invoices_Cancelled {
            get {
                return ResourceManager.GetString("Invoices_Cancelled", resourceCulture);
            }
        }
        
        public static string Invoices_Cancelled_By {
            get {
                return ResourceManager.GetString("Invoices_Cancelled_By", resourceCulture);
            }
        }
        
        public static string Invoices_CannotSendDraftInvoices {
            get {
                return ResourceManager.GetString("Invoices_CannotSendDraftInvoices", resourceCulture);
            }
        }
        
        public static string Invoices_CannotSendInvoicesToDifferentCustomers {
            get {
                return ResourceManager.GetString("Invoices_CannotSendInvoicesToDifferentCustomers", resourceCulture);
            }
        }
        
        public static string Invoices_CannotSendInvoicesToRetailCustomer {
            get {
                return ResourceManager.GetString("Invoices_CannotSendInvoicesToRetailCustomer", resourceCulture);
            }
        }
        
        public static string Invoices_Credit_By {
            get {
                return ResourceManager.GetString("Invoices_Credit_By", resourceCulture);
            }
        }
        
        public static string Invoices_Credit_Of {
            get {
                return ResourceManager.GetString("Invoices_Credit_Of", resourceCulture);
            }
        }
        
        public static string Invoices_DeliveryNote_PrefixName {
            get {
                return ResourceManager.GetString("Invoices_DeliveryNote_PrefixName", resourceCulture);
            }
        }
        
        public static string Invoices_DeliveryNote_PrefixNameGen {
            get {
                return ResourceManager.GetString("Invoices_DeliveryNote_PrefixNameGen", resourceCulture);
            }
        }
        
        public static string Invoices_DispatchCountryRequired {
            get {
                return ResourceManager.GetString("Invoices_DispatchCountryRequired", resourceCulture);
            }
        }
        
        public static string Invoices_EmptyPreview {
            get {
                return ResourceManager.GetString("Invoices_EmptyPreview", resourceCulture);
            }
        }
        
        public static string Invoices_invi_date {
            get {
                return ResourceManager.GetString("Invoices_invi_date", resourceCulture);
            }
        }
        
        public static string Invoices_invi_intcode {
            get {
                return ResourceManager.GetString("Invoices_invi_intcode", resourceCulture);
            }
        }
        
        public static string Invoices_invi_type {
            get {
                return ResourceManager.GetString("Invoices_invi_type", resourceCulture);
            }
        }
        
        public static string Invoices_InvoiceGGPSNotProvided {
            get {
                return ResourceManager.GetString("Invoices_InvoiceGGPSNotProvided", resourceCulture);
            }
        }
        
        public static string Invoices_Paid_By {
            get {
                return ResourceManager.GetString("Invoices_Paid_By", resourceCulture);
            }
        }
        
        public static string Invoices_Payment_Of {
            get {
                return ResourceManager.GetString("Invoices_Payment_Of", resourceCulture);
            }
        }
        
        public static string Invoices_Provider_Isssue_Pending {
            get {
                return ResourceManager.GetString("Invoices_Provider_Isssue_Pending", resourceCulture);
            }
        }
        
        public static string Invoices_ShipToRequired {
            get {
                return ResourceManager.GetString("Invoices_ShipToRequired", resourceCulture);
            }
        }
        
        public static string Invoices_ShortCancel {
            get {
                return ResourceManager.GetString("Invoices_ShortCancel", resourceCulture);
            }
        }
        
        public static string Invoices_ShortCredit {
            get {
                return ResourceManager.GetString("Invoices_ShortCredit", resourceCulture);
            }
        }
        
        public static string Invoices_THERE_IS_ALREADY_ONE_RELATIVE_VOUCHER {
            get {
                return ResourceManager.GetString("Invoices_THERE_IS_ALREADY_ONE_RELATIVE_VOUCHER", resourceCulture);
            }
        }
        
        public static string Invoices_Transformed_By {
            get {
                return ResourceManager.GetString("Invoices_Transformed_By", resourceCulture);
            }
        }
        
        public static string Invoices_Transformed_To {
            get {
                return ResourceManager.GetString("Invoices_Transformed_To", resourceCulture);
            }
        }
        
        public static string Invoices_TransmissionFailure_1 {
            get {
                return ResourceManager.GetString("Invoices_TransmissionFailure_1", resourceCulture);
            }
        }
        
        public static string Invoices_TransmissionFailure_2 {
            get {
                return ResourceManager.GetString("Invoices_TransmissionFailure_2", resourceCulture);
            }
        }
        
        public static string InvoiceTaxWithCountry {
            get {
                return ResourceManager.GetString("InvoiceTaxWithCountry", resourceCulture);
            }
        }
        
        public static string InvoiceTotalNetTaxWithCountry {
            get {
                return ResourceManager.GetString("InvoiceTotalNetTaxWithCountry", resourceCulture);
            }
        }
        
        public static string Issues_ClientNotify {
            get {
                return ResourceManager.GetString("Issues_ClientNotify", resourceCulture);
            }
        }
        
        public static string Issues_IssueNumber {
            get {
                return ResourceManager.GetString("Issues_IssueNumber", resourceCulture);
            }
        }
        
        public static string Issues_IssuesListOfVersion {
            get {
                return ResourceManager.GetString("Issues_IssuesListOfVersion", resourceCulture);
            }
        }
        
        public static string Issues_Version {
            get {
                return ResourceManager.GetString("Issues_Version", resourceCulture);
            }
        }
        
        public static string Item_AvalaibleFor {
            get {
                return ResourceManager.GetString("Item_AvalaibleFor", resourceCulture);
            }
        }
        
        public static string Item_INTCODE_MUST_END_WITH_ASTERISK {
            get {
                return ResourceManager.GetString("Item_INTCODE_MUST_END_WITH_ASTERISK", resourceCulture);
            }
        }
        
        public static string Item_ItemsPurchases {
            get {
                return ResourceManager.GetString("Item_ItemsPurchases", resourceCulture);
            }
        }
        
        public static string Item_ItemsSales {
            get {
                return ResourceManager.GetString("Item_ItemsSales", resourceCulture);
            }
        }
        
        public static string Item_Tag_CategoryBooks {
            get {
                return ResourceManager.GetString("Item_Tag_CategoryBooks", resourceCulture);
            }
        }
        
        public static string Item_Tag_CodeName {
            get {
                return ResourceManager.GetString("Item_Tag_CodeName", resourceCulture);
            }
        }
        
        public static string Item_Tag_Description {
            get {
                return ResourceManager.GetString("Item_Tag_Description", resourceCulture);
            }
        }
        
        public static string Item_Tag_FPA {
            get {
                return ResourceManager.GetString("Item_Tag_FPA", resourceCulture);
            }
        }
        
        public static string Item_Tag_IncludeinInvoices {
            get {
                return ResourceManager.GetString("Item_Tag_IncludeinInvoices", resourceCulture);
            }
        }
        
        public static string Item_Tag_IsSales {
            get {
                return ResourceManager.GetString("Item_Tag_IsSales", resourceCulture);
            }
        }
        
        public static string Item_Tag_Unitvalue {
            get {
                return ResourceManager.GetString("Item_Tag_Unitvalue", resourceCulture);
            }
        }
        
        public static string ItemsEdit_IntCodeMaxLength {
            get {
                return ResourceManager.GetString("ItemsEdit_IntCodeMaxLength", resourceCulture);
            }
        }
        
        public static string Messages_InvoiceItem_Index {
            get {
                return ResourceManager.GetString("Messages_InvoiceItem_Index", resourceCulture);
            }
        }
        
        public static string MyData_Cancel_Confirm {
            get {
                return ResourceManager.GetString("MyData_Cancel_Confirm", resourceCulture);
            }
        }
        
        public static string MyData_Cancel_MarkMissing {
            get {
                return ResourceManager.GetString("MyData_Cancel_MarkMissing", resourceCulture);
            }
        }
        
        public static string myDATA_CancelInvoice_Caption {
            get {
                return ResourceManager.GetString("myDATA_CancelInvoice_Caption", resourceCulture);
            }
        }
        
        public static string MyData_CancelInvoices_SelectedInvoices_Plural {
            get {
                return ResourceManager.GetString("MyData_CancelInvoices_SelectedInvoices_Plural", resourceCulture);
            }
        }
        
        public static string MyData_CancelInvoices_SelectedInvoices_Single {
            get {
                return ResourceManager.GetString("MyData_CancelInvoices_SelectedInvoices_Single", resourceCulture);
            }
        }
        
        public static string MyData_Client_Provider_TechnicalError {
            get {
                return ResourceManager.GetString("MyData_Client_Provider_TechnicalError", resourceCulture);
            }
        }
        
        public static string myDATA_Common_CancellationMark {
            get {
                return ResourceManager.GetString("myDATA_Common_CancellationMark", resourceCulture);
            }
        }
        
        public static string myDATA_Common_ClassificationMark {
            get {
                return ResourceManager.GetString("myDATA_Common_ClassificationMark", resourceCulture);
            }
        }
        
        public static string myDATA_Common_InvoiceMark {
            get {
                return ResourceManager.GetString("myDATA_Common_InvoiceMark", resourceCulture);
            }
        }
        
        public static string MyData_Common_InvoicePlural {
            get {
                return ResourceManager.GetString("MyData_Common_InvoicePlural", resourceCulture);
            }
        }
        
        public static string MyData_Common_InvoiceSingle {
            get {
                return ResourceManager.GetString("MyData_Common_InvoiceSingle", resourceCulture);
            }
        }
        
        public static string MyDATA_Common_PaymentPOS_Caption_Provider {
            get {
                return ResourceManager.GetString("MyDATA_Common_PaymentPOS_Caption_Provider", resourceCulture);
            }
        }
        
        public static string MyDATA_Common_Pending_CheckStatus {
            get {
                return ResourceManager.GetString("MyDATA_Common_Pending_CheckStatus", resourceCulture);
            }
        }
        
        public static string myDATA_Common_Results {
            get {
                return ResourceManager.GetString("myDATA_Common_Results", resourceCulture);
            }
        }
        
        public static string MyDATA_Common_Results_Completed {
            get {
                return ResourceManager.GetString("MyDATA_Common_Results_Completed", resourceCulture);
            }
        }
        
        public static string MyDATA_Common_Results_Failed {
            get {
                return ResourceManager.GetString("MyDATA_Common_Results_Failed", resourceCulture);
            }
        }
        
        public static string MyData_Common_Results_Title {
            get {
                return ResourceManager.GetString("MyData_Common_Results_Title", resourceCulture);
            }
        }
        
        public static string MyDATA_Common_Service_Caption_MyDATA {
            get {
                return ResourceManager.GetString("MyDATA_Common_Service_Caption_MyDATA", resourceCulture);
            }
        }
        
        public static string MyDATA_Common_Service_Caption_Provider {
            get {
                return ResourceManager.GetString("MyDATA_Common_Service_Caption_Provider", resourceCulture);
            }
        }
        
        public static string MyData_Common_UserConfirmation {
            get {
                return ResourceManager.GetString("MyData_Common_UserConfirmation", resourceCulture);
            }
        }
        
        public static string MyData_ConfirmToResendAlreadySubmittedInvoice {
            get {
                return ResourceManager.GetString("MyData_ConfirmToResendAlreadySubmittedInvoice", resourceCulture);
            }
        }
        
        public static string MyData_ConfirmToSelectAllSubmittedInvoice_Plural {
            get {
                return ResourceManager.GetString("MyData_ConfirmToSelectAllSubmittedInvoice_Plural", resourceCulture);
            }
        }
        
        public static string MyData_ConfirmToSelectAllSubmittedInvoice_Single {
            get {
                return ResourceManager.GetString("MyData_ConfirmToSelectAllSubmittedInvoice_Single", resourceCulture);
            }
        }
        
        public static string MyData_CounterPartCountryGreece {
            get {
                return ResourceManager.GetString("MyData_CounterPartCountryGreece", resourceCulture);
            }
        }
        
        public static string MyData_CredentialsNotAvailable {
            get {
                return ResourceManager.GetString("MyData_CredentialsNotAvailable", resourceCulture);
            }
        }
        
        public static string MyData_DeductionsAmountNotNegativeAndLessThanNet {
            get {
                return ResourceManager.GetString("MyData_DeductionsAmountNotNegativeAndLessThanNet", resourceCulture);
            }
        }
        
        public static string MyData_EntityMustBeEmptyForInvoiceType {
            get {
                return ResourceManager.GetString("MyData_EntityMustBeEmptyForInvoiceType", resourceCulture);
            }
        }
        
        public static string MyData_ExtraAmountPositiveAndLessThanNet {
            get {
                return ResourceManager.GetString("MyData_ExtraAmountPositiveAndLessThanNet", resourceCulture);
            }
        }
        
        public static string MyData_FieldMissing {
            get {
                return ResourceManager.GetString("MyData_FieldMissing", resourceCulture);
            }
        }
        
        public static string myDATA_InvoiceMyDataStatus_NotReady {
            get {
                return ResourceManager.GetString("myDATA_InvoiceMyDataStatus_NotReady", resourceCulture);
            }
        }
        
        public static string myDATA_InvoiceMyDataStatus_NotSupportedVoucherType {
            get {
                return ResourceManager.GetString("myDATA_InvoiceMyDataStatus_NotSupportedVoucherType", resourceCulture);
            }
        }
        
        public static string MyData_InvoiceStatus_CancelInvoice_Failed {
            get {
                return ResourceManager.GetString("MyData_InvoiceStatus_CancelInvoice_Failed", resourceCulture);
            }
        }
        
        public static string MyData_InvoiceStatus_Cancelled {
            get {
                return ResourceManager.GetString("MyData_InvoiceStatus_Cancelled", resourceCulture);
            }
        }
        
        public static string MyData_InvoiceStatus_SubmittedSuccessfully {
            get {
                return ResourceManager.GetString("MyData_InvoiceStatus_SubmittedSuccessfully", resourceCulture);
            }
        }
        
        public static string myDATA_InvoiceTypeNotSupported {
            get {
                return ResourceManager.GetString("myDATA_InvoiceTypeNotSupported", resourceCulture);
            }
        }
        
        public static string MyData_NetAmountIsLessThanWithheldPlusDeductionsAmount {
            get {
                return ResourceManager.GetString("MyData_NetAmountIsLessThanWithheldPlusDeductionsAmount", resourceCulture);
            }
        }
        
        public static string MyData_NoVatCategoryCannotBeUsed {
            get {
                return ResourceManager.GetString("MyData_NoVatCategoryCannotBeUsed", resourceCulture);
            }
        }
        
        public static string myDATA_ReceivedCancelInvoice_Caption {
            get {
                return ResourceManager.GetString("myDATA_ReceivedCancelInvoice_Caption", resourceCulture);
            }
        }
        
        public static string myDATA_ReceivedInvoices_Caption {
            get {
                return ResourceManager.GetString("myDATA_ReceivedInvoices_Caption", resourceCulture);
            }
        }
        
        public static string myDATA_RecType_FeesWithVat {
            get {
                return ResourceManager.GetString("myDATA_RecType_FeesWithVat", resourceCulture);
            }
        }
        
        public static string myDATA_RecType_NegativeValues {
            get {
                return ResourceManager.GetString("myDATA_RecType_NegativeValues", resourceCulture);
            }
        }
        
        public static string myDATA_RecType_OtherTaxesWithVat {
            get {
                return ResourceManager.GetString("myDATA_RecType_OtherTaxesWithVat", resourceCulture);
            }
        }
        
        public static string myDATA_RequestDocsFormOthers_Caption {
            get {
                return ResourceManager.GetString("myDATA_RequestDocsFormOthers_Caption", resourceCulture);
            }
        }
        
        public static string myDATA_RequestTrasmittedDocs_Caption {
            get {
                return ResourceManager.GetString("myDATA_RequestTrasmittedDocs_Caption", resourceCulture);
            }
        }
        
        public static string myDATA_SendExpensesClassification_Caption {
            get {
                return ResourceManager.GetString("myDATA_SendExpensesClassification_Caption", resourceCulture);
            }
        }
        
        public static string MyData_SendIncomeClass_AlreadyWithMark {
            get {
                return ResourceManager.GetString("MyData_SendIncomeClass_AlreadyWithMark", resourceCulture);
            }
        }
        
        public static string myDATA_SendIncomeClassification_Caption {
            get {
                return ResourceManager.GetString("myDATA_SendIncomeClassification_Caption", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_AlreadySubmitted {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_AlreadySubmitted", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_AlreadySubmitted_PaymentPending {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_AlreadySubmitted_PaymentPending", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_AlreadySubmittedTotal_Plural {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_AlreadySubmittedTotal_Plural", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_AlreadySubmittedTotal_Single {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_AlreadySubmittedTotal_Single", resourceCulture);
            }
        }
        
        public static string myDATA_SendInvoices_Caption {
            get {
                return ResourceManager.GetString("myDATA_SendInvoices_Caption", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_CreationFailed {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_CreationFailed", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_Failed {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_Failed", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_NotAllowed_CorrelatedMarMissing {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_NotAllowed_CorrelatedMarMissing", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_NotAllowedForB2G {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_NotAllowedForB2G", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_NotAllowedForCancel {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_NotAllowedForCancel", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_NotAllowedForInvoice {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_NotAllowedForInvoice", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_SelectedInvoices_Plural {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_SelectedInvoices_Plural", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_SelectedInvoices_Single {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_SelectedInvoices_Single", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_Summary_Completed_Plural {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_Summary_Completed_Plural", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_Summary_Completed_Single {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_Summary_Completed_Single", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_Summary_Failed_Plural {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_Summary_Failed_Plural", resourceCulture);
            }
        }
        
        public static string MyData_SendInvoices_Summary_Failed_Single {
            get {
                return ResourceManager.GetString("MyData_SendInvoices_Summary_Failed_Single", resourceCulture);
            }
        }
        
        public static string MyData_SendPayments_Card_SelectedInvoices_Single {
            get {
                return ResourceManager.GetString("MyData_SendPayments_Card_SelectedInvoices_Single", resourceCulture);
            }
        }
        
        public static string MyData_SendPayments_IRIS_SelectedInvoices_Single {
            get {
                return ResourceManager.GetString("MyData_SendPayments_IRIS_SelectedInvoices_Single", resourceCulture);
            }
        }
        
        public static string MyData_SendPayments_SelectedInvoices_Single {
            get {
                return ResourceManager.GetString("MyData_SendPayments_SelectedInvoices_Single", resourceCulture);
            }
        }
        
        public static string MyData_Settings_CredentialsNotAvailable {
            get {
                return ResourceManager.GetString("MyData_Settings_CredentialsNotAvailable", resourceCulture);
            }
        }
        
        public static string MyData_SpecificVatCategoryNotAllowed {
            get {
                return ResourceManager.GetString("MyData_SpecificVatCategoryNotAllowed", resourceCulture);
            }
        }
        
        public static string MyData_SpecificVatCategoryRequired {
            get {
                return ResourceManager.GetString("MyData_SpecificVatCategoryRequired", resourceCulture);
            }
        }
        
        public static string MyData_TaxTypeWithoutVatRequired {
            get {
                return ResourceManager.GetString("MyData_TaxTypeWithoutVatRequired", resourceCulture);
            }
        }
        
        public static string MyData_TechnicalError {
            get {
                return ResourceManager.GetString("MyData_TechnicalError", resourceCulture);
            }
        }
        
        public static string MyData_TechnicalError_401 {
            get {
                return ResourceManager.GetString("MyData_TechnicalError_401", resourceCulture);
            }
        }
        
        public static string MyData_TransmissionFailure {
            get {
                return ResourceManager.GetString("MyData_TransmissionFailure", resourceCulture);
            }
        }
        
        public static string MyData_UseProvider_Title {
            get {
                return ResourceManager.GetString("MyData_UseProvider_Title", resourceCulture);
            }
        }
        
        public static string MyData_WithheldAmountPositiveAndLessThanNet {
            get {
                return ResourceManager.GetString("MyData_WithheldAmountPositiveAndLessThanNet", resourceCulture);
            }
        }
        
        public static string MyData_ZeroVatCategoryCannotBeUsed {
            get {
                return ResourceManager.GetString("MyData_ZeroVatCategoryCannotBeUsed", resourceCulture);
            }
        }
        
        public static string myDATAEcos_SendInvoices_Caption {
            get {
                return ResourceManager.GetString("myDATAEcos_SendInvoices_Caption", resourceCulture);
            }
        }
        
        public static string myDATAtornevo_SendInvoices_Caption {
            get {
                return ResourceManager.GetString("myDATAtornevo_SendInvoices_Caption", resourceCulture);
            }
        }
        
        public static string myDATAtornevo_SendPayments_Caption {
            get {
                return ResourceManager.GetString("myDATAtornevo_SendPayments_Caption", resourceCulture);
            }
        }
        
        public static string myDATAParochos_SendInvoices_Caption {
            get {
                return ResourceManager.GetString("myDATAParochos_SendInvoices_Caption", resourceCulture);
            }
        }
        
        public static string myDATAProvider_SendInvoices_Caption {
            get {
                return ResourceManager.GetString("myDATAProvider_SendInvoices_Caption", resourceCulture);
            }
        }
        
        public static string myDATAProvider_SendPayments_Caption {
            get {
                return ResourceManager.GetString("myDATAProvider_SendPayments_Caption", resourceCulture);
            }
        }
        
        public static string MyDataProvider_Settings_CredentialsNotAvailable {
            get {
                return ResourceManager.GetString("MyDataProvider_Settings_CredentialsNotAvailable", resourceCulture);
            }
        }
        
        public static string New_Record_while_in_Readonly_mode {
            get {
                return ResourceManager.GetString("New_Record_while_in_Readonly_mode", resourceCulture);
            }
        }
        
        public static string No_Invoicing_Provider_selected_ {
            get {
                return ResourceManager.GetString("No_Invoicing_Provider_selected.", resourceCulture);
            }
        }
        
        public static string Note_EmptyTemplateName {
            get {
                return ResourceManager.GetString("Note_EmptyTemplateName", resourceCulture);
            }
        }
        
        public static string Note_PromptForNewTemplateName {
            get {
                return ResourceManager.GetString("Note_PromptForNewTemplateName", resourceCulture);
            }
        }
        
        public static string Note_PromptForTemplateName {
            get {
                return ResourceManager.GetString("Note_PromptForTemplateName", resourceCulture);
            }
        }
        
        public static string Note_TemplateNameDefault {
            get {
                return ResourceManager.GetString("Note_TemplateNameDefault", resourceCulture);
            }
        }
        
        public static string Note_TemplateNameForInvoiceInit {
            get {
                return ResourceManager.GetString("Note_TemplateNameForInvoiceInit", resourceCulture);
            }
        }
        
        public static string Note_TemplateNoteTypeOnly {
            get {
                return ResourceManager.GetString("Note_TemplateNoteTypeOnly", resourceCulture);
            }
        }
        
        public static string Notification_Action_OpenReferenceOwner {
            get {
                return ResourceManager.GetString("Notification_Action_OpenReferenceOwner", resourceCulture);
            }
        }
        
        public static string Notification_DateCreated_Caption {
            get {
                return ResourceManager.GetString("Notification_DateCreated_Caption", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_Local_AlterOwnerAvailable {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_Local_AlterOwnerAvailable", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_Local_LocalClockTimeOff {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_Local_LocalClockTimeOff", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_SyncPrivate_Accountant_SendBackup {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_SyncPrivate_Accountant_SendBackup", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_SyncPrivate_Owner_DeactivateSendBackup {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_SyncPrivate_Owner_DeactivateSendBackup", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_SyncPrivate_Owner_DeactivateSendBackup_Completed {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_SyncPrivate_Owner_DeactivateSendBackup_Completed", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_SyncPrivate_Owner_ResetPassword {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_SyncPrivate_Owner_ResetPassword", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_SyncPrivate_Support_NotifyForDataMigration {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_SyncPrivate_Support_NotifyForDataMigration", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_SyncPrivate_Support_NotifyForError {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_SyncPrivate_Support_NotifyForError", resourceCulture);
            }
        }
        
        public static string Notification_Description_NotificationKindEnum_SyncPrivate_Support_SendDBLogs {
            get {
                return ResourceManager.GetString("Notification_Description_NotificationKindEnum_SyncPrivate_Support_SendDBLogs", resourceCulture);
            }
        }
        
        public static string Notification_Notes_Title {
            get {
                return ResourceManager.GetString("Notification_Notes_Title", resourceCulture);
            }
        }
        
        public static string Notification_Recipient_Default {
            get {
                return ResourceManager.GetString("Notification_Recipient_Default", resourceCulture);
            }
        }
        
        public static string Notification_Recipient_NotificationKindEnum_SyncPrivate_Accountant_SendBackup {
            get {
                return ResourceManager.GetString("Notification_Recipient_NotificationKindEnum_SyncPrivate_Accountant_SendBackup", resourceCulture);
            }
        }
        
        public static string Notification_Recipient_NotificationKindEnum_SyncPrivate_Owner_ResetPassword {
            get {
                return ResourceManager.GetString("Notification_Recipient_NotificationKindEnum_SyncPrivate_Owner_ResetPassword", resourceCulture);
            }
        }
        
        public static string Notification_Recipient_NotificationKindEnum_SyncPrivate_Support_NotifyForDataMigration {
            get {
                return ResourceManager.GetString("Notification_Recipient_NotificationKindEnum_SyncPrivate_Support_NotifyForDataMigration", resourceCulture);
            }
        }
        
        public static string Notification_Recipient_NotificationKindEnum_SyncPrivate_Support_NotifyForError {
            get {
                return ResourceManager.GetString("Notification_Recipient_NotificationKindEnum_SyncPrivate_Support_NotifyForError", resourceCulture);
            }
        }
        
        public static string Notification_Recipient_NotificationKindEnum_SyncPrivate_Support_SendDBLogs {
            get {
                return ResourceManager.GetString("Notification_Recipient_NotificationKindEnum_SyncPrivate_Support_SendDBLogs", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_Local_AlterOwnerAvailable {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_Local_AlterOwnerAvailable", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_Local_LocalClockTimeOff {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_Local_LocalClockTimeOff", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_SyncPrivate_Accountant_SendBackup {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_SyncPrivate_Accountant_SendBackup", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_SyncPrivate_Accountant_SendDBLogs {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_SyncPrivate_Accountant_SendDBLogs", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_SyncPrivate_Owner_DeactivateSendBackup {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_SyncPrivate_Owner_DeactivateSendBackup", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_SyncPrivate_Owner_ResetPassword {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_SyncPrivate_Owner_ResetPassword", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_SyncPrivate_Support_NotifyForDataMigration {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_SyncPrivate_Support_NotifyForDataMigration", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_SyncPrivate_Support_NotifyForError {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_SyncPrivate_Support_NotifyForError", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_SyncPrivate_Support_SendDBLogs {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_SyncPrivate_Support_SendDBLogs", resourceCulture);
            }
        }
        
        public static string Notification_Title_NotificationKindEnum_SyncPrivate_Task {
            get {
                return ResourceManager.GetString("Notification_Title_NotificationKindEnum_SyncPrivate_Task", resourceCulture);
            }
        }
        
        public static string Notifications_EmailMergeNotes {
            get {
                return ResourceManager.GetString("Notifications_EmailMergeNotes", resourceCulture);
            }
        }
        
        public static string NotifySendMethod_Archive {
            get {
                return ResourceManager.GetString("NotifySendMethod_Archive", resourceCulture);
            }
        }
        
        public static string NotifySendMethod_Default {
            get {
                return ResourceManager.GetString("NotifySendMethod_Default", resourceCulture);
            }
        }
        
        public static string NotifySendMethod_Default_Application {
            get {
                return ResourceManager.GetString("NotifySendMethod_Default_Application", resourceCulture);
            }
        }
        
        public static string NotifySendMethod_Email {
            get {
                return ResourceManager.GetString("NotifySendMethod_Email", resourceCulture);
            }
        }
        
        public static string NotifySendMethod_Email_ERP {
            get {
                return ResourceManager.GetString("NotifySendMethod_Email_ERP", resourceCulture);
            }
        }
        
        public static string NotifySendMethod_Hybrid {
            get {
                return ResourceManager.GetString("NotifySendMethod_Hybrid", resourceCulture);
            }
        }
        
        public static string NotifySendMethod_Snailmail {
            get {
                return ResourceManager.GetString("NotifySendMethod_Snailmail", resourceCulture);
            }
        }
        
        public static string OpenExportItems_Confirm {
            get {
                return ResourceManager.GetString("OpenExportItems_Confirm", resourceCulture);
            }
        }
        
        public static string OwnerData_RemoveOwner {
            get {
                return ResourceManager.GetString("OwnerData_RemoveOwner", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_ACCOUNT_DOMESTIC {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_ACCOUNT_DOMESTIC", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_ACCOUNT_FOREIGN {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_ACCOUNT_FOREIGN", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_ALL {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_ALL", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_CASH {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_CASH", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_CHECK {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_CHECK", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_CHECK_PAYABLE {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_CHECK_PAYABLE", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_CHECK_RECEIVABLE {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_CHECK_RECEIVABLE", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_CREDITCARD {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_CREDITCARD", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_IRIS {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_IRIS", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_MONEYORDER {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_MONEYORDER", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_ONCREDIT {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_ONCREDIT", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_POS {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_POS", resourceCulture);
            }
        }
        
        public static string PAYMENT_TYPE_WEBBANKING {
            get {
                return ResourceManager.GetString("PAYMENT_TYPE_WEBBANKING", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_ACCOUNT_DOMESTIC {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_ACCOUNT_DOMESTIC", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_ACCOUNT_FOREIGN {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_ACCOUNT_FOREIGN", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_ALL {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_ALL", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_CASH {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_CASH", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_CHECK {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_CHECK", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_CREDITCARD {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_CREDITCARD", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_MONEYORDER {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_MONEYORDER", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_ONCREDIT {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_ONCREDIT", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_POS {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_POS", resourceCulture);
            }
        }
        
        public static string PAYMENTMETHOD_WEBBANKING {
            get {
                return ResourceManager.GetString("PAYMENTMETHOD_WEBBANKING", resourceCulture);
            }
        }
        
        public static string PaymentPosStatusEnum_Approved {
            get {
                return ResourceManager.GetString("PaymentPosStatusEnum_Approved", resourceCulture);
            }
        }
        
        public static string PaymentPosStatusEnum_None {
            get {
                return ResourceManager.GetString("PaymentPosStatusEnum_None", resourceCulture);
            }
        }
        
        public static string PosBox_CannotConnect {
            get {
                return ResourceManager.GetString("PosBox_CannotConnect", resourceCulture);
            }
        }
        
        public static string PosBox_POSIsBusy {
            get {
                return ResourceManager.GetString("PosBox_POSIsBusy", resourceCulture);
            }
        }
        
        public static string PosBox_ResponseWithAnError {
            get {
                return ResourceManager.GetString("PosBox_ResponseWithAnError", resourceCulture);
            }
        }
        
        public static string PosBox_UnknownError {
            get {
                return ResourceManager.GetString("PosBox_UnknownError", resourceCulture);
            }
        }
        
        public static string PosBox_WrongRequestedAmount {
            get {
                return ResourceManager.GetString("PosBox_WrongRequestedAmount", resourceCulture);
            }
        }
        
        public static string ProductKeyActivation_DeactivateAct {
            get {
                return ResourceManager.GetString("ProductKeyActivation_DeactivateAct", resourceCulture);
            }
        }
        
        public static string Provider_Any_SendMethodEmail_Missing {
            get {
                return ResourceManager.GetString("Provider_Any_SendMethodEmail_Missing", resourceCulture);
            }
        }
        
        public static string Provider_Common_Results_Title {
            get {
                return ResourceManager.GetString("Provider_Common_Results_Title", resourceCulture);
            }
        }
        
        public static string Provider_Ecos_MarkAlreadyExists {
            get {
                return ResourceManager.GetString("Provider_Ecos_MarkAlreadyExists", resourceCulture);
            }
        }
        
        public static string Provider_EcosElise_Caption {
            get {
                return ResourceManager.GetString("Provider_EcosElise_Caption", resourceCulture);
            }
        }
        
        public static string Provider_IAPR_Caption {
            get {
                return ResourceManager.GetString("Provider_IAPR_Caption", resourceCulture);
            }
        }
        
        public static string Provider_tornevo_Caption {
            get {
                return ResourceManager.GetString("Provider_tornevo_Caption", resourceCulture);
            }
        }
        
        public static string Provider_None_Caption {
            get {
                return ResourceManager.GetString("Provider_None_Caption", resourceCulture);
            }
        }
        
        public static string Provider_ParochosOnline_Caption {
            get {
                return ResourceManager.GetString("Provider_ParochosOnline_Caption", resourceCulture);
            }
        }
        
        public static string Provider_Service_Caption {
            get {
                return ResourceManager.GetString("Provider_Service_Caption", resourceCulture);
            }
        }
        
        public static string Provider_TransmissionCaueses__Results_Title {
            get {
                return ResourceManager.GetString("Provider_TransmissionCaueses _Results_Title", resourceCulture);
            }
        }
        
        public static string RelationInvoiceEnum_TIMALS_Aplopoiimeno {
            get {
                return ResourceManager.GetString("RelationInvoiceEnum_TIMALS_Aplopoiimeno", resourceCulture);
            }
        }
        
        public static string Report_ContentIsOutOfBοunds {
            get {
                return ResourceManager.GetString("Report_ContentIsOutOfBοunds", resourceCulture);
            }
        }
        
        public static string Report_Insertedsuccessfully {
            get {
                return ResourceManager.GetString("Report_Insertedsuccessfully", resourceCulture);
            }
        }
        
        public static string Report_NameIsAlreadyUsed {
            get {
                return ResourceManager.GetString("Report_NameIsAlreadyUsed", resourceCulture);
            }
        }
        
        public static string Restore_BackupFileFormatProblem {
            get {
                return ResourceManager.GetString("Restore_BackupFileFormatProblem", resourceCulture);
            }
        }
        
        public static string Restore_DBFilenameNotFound {
            get {
                return ResourceManager.GetString("Restore_DBFilenameNotFound", resourceCulture);
            }
        }
        
        public static string Restore_ProblemDownloadingRemoteFile {
            get {
                return ResourceManager.GetString("Restore_ProblemDownloadingRemoteFile", resourceCulture);
            }
        }
        
        public static string SerialBoxKey_Description {
            get {
                return ResourceManager.GetString("SerialBoxKey_Description", resourceCulture);
            }
        }
        
        public static string SerialBoxKey_Title {
            get {
                return ResourceManager.GetString("SerialBoxKey_Title", resourceCulture);
            }
        }
        
        public static string SignBox_AlgoBox_UploadError {
            get {
                return ResourceManager.GetString("SignBox_AlgoBox_UploadError", resourceCulture);
            }
        }
        
        public static string SignBox_ATTEMPT_TO_CONNECT_SIGNBOX {
            get {
                return ResourceManager.GetString("SignBox_ATTEMPT_TO_CONNECT_SIGNBOX", resourceCulture);
            }
        }
        
        public static string SignBox_Common_UploadSuccess {
            get {
                return ResourceManager.GetString("SignBox_Common_UploadSuccess", resourceCulture);
            }
        }
        
        public static string SIGNBOX_DLL_INSTALLATION_PROBLEM {
            get {
                return ResourceManager.GetString("SIGNBOX_DLL_INSTALLATION_PROBLEM", resourceCulture);
            }
        }
        
        public static string SIGNBOX_ETHERNET_IP_EMPTY {
            get {
                return ResourceManager.GetString("SIGNBOX_ETHERNET_IP_EMPTY", resourceCulture);
            }
        }
        
        public static string SignBox_PLEASE_TRY_AGAIN_OR_DISABLE_SIGNING {
            get {
                return ResourceManager.GetString("SignBox_PLEASE_TRY_AGAIN_OR_DISABLE_SIGNING", resourceCulture);
            }
        }
        
        public static string SignBox_Status_Connected {
            get {
                return ResourceManager.GetString("SignBox_Status_Connected", resourceCulture);
            }
        }
        
        public static string SignBox_Status_ConnectionAttempting {
            get {
                return ResourceManager.GetString("SignBox_Status_ConnectionAttempting", resourceCulture);
            }
        }
        
        public static string SignBox_Status_NotConnected {
            get {
                return ResourceManager.GetString("SignBox_Status_NotConnected", resourceCulture);
            }
        }
        
        public static string SignBox_THE_ERROR_MESSAGE_IS {
            get {
                return ResourceManager.GetString("SignBox_THE_ERROR_MESSAGE_IS", resourceCulture);
            }
        }
        
        public static string SignBox_THERE_IS_A_PROBLEM_WITH_THE_SIGNBOX {
            get {
                return ResourceManager.GetString("SignBox_THERE_IS_A_PROBLEM_WITH_THE_SIGNBOX", resourceCulture);
            }
        }
        
        public static string SignBox_Title_UploadError {
            get {
                return ResourceManager.GetString("SignBox_Title_UploadError", resourceCulture);
            }
        }
        
        public static string SignBox_Update_DllVersion {
            get {
                return ResourceManager.GetString("SignBox_Update_DllVersion", resourceCulture);
            }
        }
        
        public static string SIGNBOX_WARNING_EMPTYCOMPANYDETAILS {
            get {
                return ResourceManager.GetString("SIGNBOX_WARNING_EMPTYCOMPANYDETAILS", resourceCulture);
            }
        }
        
        public static string SignBox_Wrong_Model {
            get {
                return ResourceManager.GetString("SignBox_Wrong_Model", resourceCulture);
            }
        }
        
        public static string SignBox_ZReportCompleted {
            get {
                return ResourceManager.GetString("SignBox_ZReportCompleted", resourceCulture);
            }
        }
        
        public static string SignBox_ZReportTerminatedError {
            get {
                return ResourceManager.GetString("SignBox_ZReportTerminatedError", resourceCulture);
            }
        }
        
        public static string SnapshotDatesCaption_LettersIndex {
            get {
                return ResourceManager.GetString("SnapshotDatesCaption_LettersIndex", resourceCulture);
            }
        }
        
        public static string SnapshotDatesCaption_Resolution_Annually {
            get {
                return ResourceManager.GetString("SnapshotDatesCaption_Resolution_Annually", resourceCulture);
            }
        }
        
        public static string SnapshotDatesCaption_Resolution_Quarterly {
            get {
                return ResourceManager.GetString("SnapshotDatesCaption_Resolution_Quarterly", resourceCulture);
            }
        }
        
        public static string SnapshotDatesCaption_Resolution_Semiannually {
            get {
                return ResourceManager.GetString("SnapshotDatesCaption_Resolution_Semiannually", resourceCulture);
            }
        }
        
        public static string spec1 {
            get {
                return ResourceManager.GetString("spec1", resourceCulture);
            }
        }
        
        public static string spec10 {
            get {
                return ResourceManager.GetString("spec10", resourceCulture);
            }
        }
        
        public static string spec11 {
            get {
                return ResourceManager.GetString("spec11", resourceCulture);
            }
        }
        
        public static string spec12 {
            get {
                return ResourceManager.GetString("spec12", resourceCulture);
            }
        }
        
        public static string spec13 {
            get {
                return ResourceManager.GetString("spec13", resourceCulture);
            }
        }
        
        public static string spec14 {
            get {
                return ResourceManager.GetString("spec14", resourceCulture);
            }
        }
        
        public static string spec15 {
            get {
                return ResourceManager.GetString("spec15", resourceCulture);
            }
        }
        
        public static string spec16 {
            get {
                return ResourceManager.GetString("spec16", resourceCulture);
            }
        }
        
        public static string spec17 {
            get {
                return ResourceManager.GetString("spec17", resourceCulture);
            }
        }
        
        public static string spec18 {
            get {
                return ResourceManager.GetString("spec18", resourceCulture);
            }
        }
        
        public static string spec19 {
            get {
                return ResourceManager.GetString("spec19", resourceCulture);
            }
        }
        
        public static string spec2 {
            get {
                return ResourceManager.GetString("spec2", resourceCulture);
            }
        }
        
        public static string spec20 {
            get {
                return ResourceManager.GetString("spec20", resourceCulture);
            }
        }
        
        public static string spec21 {
            get {
                return ResourceManager.GetString("spec21", resourceCulture);
            }
        }
        
        public static string spec22 {
            get {
                return ResourceManager.GetString("spec22", resourceCulture);
            }
        }
        
        public static string spec3 {
            get {
                return ResourceManager.GetString("spec3", resourceCulture);
            }
        }
        
        public static string spec4 {
            get {
                return ResourceManager.GetString("spec4", resourceCulture);
            }
        }
        
        public static string spec5 {
            get {
                return ResourceManager.GetString("spec5", resourceCulture);
            }
        }
        
        public static string spec6 {
            get {
                return ResourceManager.GetString("spec6", resourceCulture);
            }
        }
        
        public static string spec7 {
            get {
                return ResourceManager.GetString("spec7", resourceCulture);
            }
        }
        
        public static string spec8 {
            get {
                return ResourceManager.GetString("spec8", resourceCulture);
            }
        }
        
        public static string spec9 {
            get {
                return ResourceManager.GetString("spec9", resourceCulture);
            }
        }
        
        public static string STEP_ACCOUNTANT_SENDDATA_INITIALCHECK {
            get {
                return ResourceManager.GetString("STEP_ACCOUNTANT_SENDDATA_INITIALCHECK", resourceCulture);
            }
        }
        
        public static string STEP_ACCOUNTANT_SENDDATA_NOTIFY {
            get {
                return ResourceManager.GetString("STEP_ACCOUNTANT_SENDDATA_NOTIFY", resourceCulture);
            }
        }
        
        public static string STEP_ACCOUNTANT_SENDDATA_PREPAREFILES {
            get {
                return ResourceManager.GetString("STEP_ACCOUNTANT_SENDDATA_PREPAREFILES", resourceCulture);
            }
        }
        
        public static string STEP_ACCOUNTANT_SENDDATA_UPLOADFILES {
            get {
                return ResourceManager.GetString("STEP_ACCOUNTANT_SENDDATA_UPLOADFILES", resourceCulture);
            }
        }
        
        public static string STEP_SELF_DEACTIVATEMOVE_DEACTIVATE {
            get {
                return ResourceManager.GetString("STEP_SELF_DEACTIVATEMOVE_DEACTIVATE", resourceCulture);
            }
        }
        
        public static string STEP_SELF_DEACTIVATEMOVE_PREPAREFILES {
            get {
                return ResourceManager.GetString("STEP_SELF_DEACTIVATEMOVE_PREPAREFILES", resourceCulture);
            }
        }
        
        public static string STEP_SELF_DEACTIVATEMOVE_UPLOADFILES {
            get {
                return ResourceManager.GetString("STEP_SELF_DEACTIVATEMOVE_UPLOADFILES", resourceCulture);
            }
        }
        
        public static string Support_ACCOUNTANT_SENDDATA_AuthRecipients_NA {
            get {
                return ResourceManager.GetString("Support_ACCOUNTANT_SENDDATA_AuthRecipients_NA", resourceCulture);
            }
        }
        
        public static string Support_AttachOwnerData_FLOW_ACCOUNTANT_SENDDATA {
            get {
                return ResourceManager.GetString("Support_AttachOwnerData_FLOW_ACCOUNTANT_SENDDATA", resourceCulture);
            }
        }
        
        public static string Support_AttachOwnerData_FLOW_SELF_DEACTIVATEMOVE {
            get {
                return ResourceManager.GetString("Support_AttachOwnerData_FLOW_SELF_DEACTIVATEMOVE", resourceCulture);
            }
        }
        
        public static string Support_CannotLoadRegistrationData {
            get {
                return ResourceManager.GetString("Support_CannotLoadRegistrationData", resourceCulture);
            }
        }
        
        public static string Support_ConfirmDetails_CommonHeader {
            get {
                return ResourceManager.GetString("Support_ConfirmDetails_CommonHeader", resourceCulture);
            }
        }
        
        public static string Support_ConfirmDetails_FLOW_ACCOUNTANT_SENDDATA {
            get {
                return ResourceManager.GetString("Support_ConfirmDetails_FLOW_ACCOUNTANT_SENDDATA", resourceCulture);
            }
        }
        
        public static string Support_ConfirmDetails_FLOW_SELF_DEACTIVATEMOVE {
            get {
                return ResourceManager.GetString("Support_ConfirmDetails_FLOW_SELF_DEACTIVATEMOVE", resourceCulture);
            }
        }
        
        public static string Support_ContactUsAndReportIssueNo {
            get {
                return ResourceManager.GetString("Support_ContactUsAndReportIssueNo", resourceCulture);
            }
        }
        
        public static string Support_ContactUsForModuleUpgrade {
            get {
                return ResourceManager.GetString("Support_ContactUsForModuleUpgrade", resourceCulture);
            }
        }
        
        public static string Support_DB_PASSWORD_IS_NOT_FROM_OWNER {
            get {
                return ResourceManager.GetString("Support_DB_PASSWORD_IS_NOT_FROM_OWNER", resourceCulture);
            }
        }
        
        public static string Support_DBCompressedSuccesfully {
            get {
                return ResourceManager.GetString("Support_DBCompressedSuccesfully", resourceCulture);
            }
        }
        
        public static string Support_DBNewerVersion {
            get {
                return ResourceManager.GetString("Support_DBNewerVersion", resourceCulture);
            }
        }
        
        public static string Support_EnterNewDBPass {
            get {
                return ResourceManager.GetString("Support_EnterNewDBPass", resourceCulture);
            }
        }
        
        public static string Support_FLOW_ACCOUNTANT_SENDDATA_NOTIFY_Completed {
            get {
                return ResourceManager.GetString("Support_FLOW_ACCOUNTANT_SENDDATA_NOTIFY_Completed", resourceCulture);
            }
        }
        
        public static string Support_FLOW_ACCOUNTANT_SENDDATA_UPLOAD_Error {
            get {
                return ResourceManager.GetString("Support_FLOW_ACCOUNTANT_SENDDATA_UPLOAD_Error", resourceCulture);
            }
        }
        
        public static string Support_Flow_Common_TempFolder {
            get {
                return ResourceManager.GetString("Support_Flow_Common_TempFolder", resourceCulture);
            }
        }
        
        public static string Support_Flow_FLOW_ACCOUNTANT_SENDDATA {
            get {
                return ResourceManager.GetString("Support_Flow_FLOW_ACCOUNTANT_SENDDATA", resourceCulture);
            }
        }
        
        public static string Support_Flow_FLOW_SELF_DEACTIVATEMOVE {
            get {
                return ResourceManager.GetString("Support_Flow_FLOW_SELF_DEACTIVATEMOVE", resourceCulture);
            }
        }
        
        public static string Support_Flow_FLOW_SELF_DEACTIVATEMOVE_Completed {
            get {
                return ResourceManager.GetString("Support_Flow_FLOW_SELF_DEACTIVATEMOVE_Completed", resourceCulture);
            }
        }
        
        public static string Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATE_Confirm {
            get {
                return ResourceManager.GetString("Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATE_Confirm", resourceCulture);
            }
        }
        
        public static string Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATED_Completed {
            get {
                return ResourceManager.GetString("Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATED_Completed", resourceCulture);
            }
        }
        
        public static string Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATED_NotCompleted {
            get {
                return ResourceManager.GetString("Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATED_NotCompleted", resourceCulture);
            }
        }
        
        public static string Support_Internet_is_required_for_task {
            get {
                return ResourceManager.GetString("Support_Internet_is_required_for_task", resourceCulture);
            }
        }
        
        public static string Support_OnlyPrimaryOwner {
            get {
                return ResourceManager.GetString("Support_OnlyPrimaryOwner", resourceCulture);
            }
        }
        
        public static string Support_OwnerFolderInfo_IsPrimary {
            get {
                return ResourceManager.GetString("Support_OwnerFolderInfo_IsPrimary", resourceCulture);
            }
        }
        
        public static string Support_PasswordChange {
            get {
                return ResourceManager.GetString("Support_PasswordChange", resourceCulture);
            }
        }
        
        public static string Support_PrepareMove_OnlyPrimaryOwner {
            get {
                return ResourceManager.GetString("Support_PrepareMove_OnlyPrimaryOwner", resourceCulture);
            }
        }
        
        public static string Support_PrepareMove_Success {
            get {
                return ResourceManager.GetString("Support_PrepareMove_Success", resourceCulture);
            }
        }
        
        public static string Support_RegistrationInfoIsNotAvailable {
            get {
                return ResourceManager.GetString("Support_RegistrationInfoIsNotAvailable", resourceCulture);
            }
        }
        
        public static string Support_Unable_to_connect_to_remote_service {
            get {
                return ResourceManager.GetString("Support_Unable_to_connect_to_remote_service", resourceCulture);
            }
        }
        
        public static string Support_UpgradeToLatestVersion {
            get {
                return ResourceManager.GetString("Support_UpgradeToLatestVersion", resourceCulture);
            }
        }
        
        public static string Support_UserPasswordResetSuccessfully {
            get {
                return ResourceManager.GetString("Support_UserPasswordResetSuccessfully", resourceCulture);
            }
        }
        
        public static string Support_WRONG_CREDENTIALS_FOR_REMOTE {
            get {
                return ResourceManager.GetString("Support_WRONG_CREDENTIALS_FOR_REMOTE", resourceCulture);
            }
        }
        
        public static string System_OutlookNotInstalled {
            get {
                return ResourceManager.GetString("System_OutlookNotInstalled", resourceCulture);
            }
        }

        public static string System_OutlookNotAvailableWhenRunAsAdmin {
            get {
                return ResourceManager.GetString("System_OutlookNotAvailableWhenRunAsAdmin", resourceCulture);
            }
        }

        public static string TaxAuthority_ObsoleteTaxAuthority {
            get {
                return ResourceManager.GetString("TaxAuthority_ObsoleteTaxAuthority", resourceCulture);
            }
        }
        
        public static string TaxTypeEnum_Basic {
            get {
                return ResourceManager.GetString("TaxTypeEnum_Basic", resourceCulture);
            }
        }
        
        public static string TaxTypeEnum_None {
            get {
                return ResourceManager.GetString("TaxTypeEnum_None", resourceCulture);
            }
        }
        
        public static string TaxTypeEnum_Reduced {
            get {
                return ResourceManager.GetString("TaxTypeEnum_Reduced", resourceCulture);
            }
        }
        
        public static string TaxTypeEnum_TaxTypeWithout {
            get {
                return ResourceManager.GetString("TaxTypeEnum_TaxTypeWithout", resourceCulture);
            }
        }
        
        public static string TaxTypeEnum_Without {
            get {
                return ResourceManager.GetString("TaxTypeEnum_Without", resourceCulture);
            }
        }
        
        public static string TestInvoiceWatermark {
            get {
                return ResourceManager.GetString("TestInvoiceWatermark", resourceCulture);
            }
        }
        
        public static string The_Invoicing_Provider__0__not_allowed_for_this_operation_ {
            get {
                return ResourceManager.GetString("The_Invoicing_Provider_{0}_not_allowed_for_this_operation.", resourceCulture);
            }
        }
        
        public static string The_Invoicing_Provider_is_not_enabled_ {
            get {
                return ResourceManager.GetString("The_Invoicing_Provider_is_not_enabled.", resourceCulture);
            }
        }
        
        public static string The_Invoicing_Provider_The_Invoicing_Provider_is_not_enabled_ {
            get {
                return ResourceManager.GetString("The_Invoicing Provider_The_Invoicing_Provider_is_not_enabled.", resourceCulture);
            }
        }
        
        public static string Title_WebServicePublicRegistration {
            get {
                return ResourceManager.GetString("Title_WebServicePublicRegistration", resourceCulture);
            }
        }
        
        public static string tooltip_BasicBackColor {
            get {
                return ResourceManager.GetString("tooltip_BasicBackColor", resourceCulture);
            }
        }
        
        public static string tooltip_BasicFontBold {
            get {
                return ResourceManager.GetString("tooltip_BasicFontBold", resourceCulture);
            }
        }
        
        public static string tooltip_BasicFontSize {
            get {
                return ResourceManager.GetString("tooltip_BasicFontSize", resourceCulture);
            }
        }
        
        public static string tooltip_BasicForeColor {
            get {
                return ResourceManager.GetString("tooltip_BasicForeColor", resourceCulture);
            }
        }
        
        public static string tooltip_BoundBackColor {
            get {
                return ResourceManager.GetString("tooltip_BoundBackColor", resourceCulture);
            }
        }
        
        public static string tooltip_BoundFontBold {
            get {
                return ResourceManager.GetString("tooltip_BoundFontBold", resourceCulture);
            }
        }
        
        public static string tooltip_BoundFontSize {
            get {
                return ResourceManager.GetString("tooltip_BoundFontSize", resourceCulture);
            }
        }
        
        public static string tooltip_BoundForeColor {
            get {
                return ResourceManager.GetString("tooltip_BoundForeColor", resourceCulture);
            }
        }
        
        public static string tooltip_LabelBackColor {
            get {
                return ResourceManager.GetString("tooltip_LabelBackColor", resourceCulture);
            }
        }
        
        public static string tooltip_LabelFontBold {
            get {
                return ResourceManager.GetString("tooltip_LabelFontBold", resourceCulture);
            }
        }
        
        public static string tooltip_LabelFontSize {
            get {
                return ResourceManager.GetString("tooltip_LabelFontSize", resourceCulture);
            }
        }
        
        public static string tooltip_LabelForeColor {
            get {
                return ResourceManager.GetString("tooltip_LabelForeColor", resourceCulture);
            }
        }
        
        public static string tooltip_Style_1BackColor {
            get {
                return ResourceManager.GetString("tooltip_Style_1BackColor", resourceCulture);
            }
        }
        
        public static string tooltip_Style_1FontBold {
            get {
                return ResourceManager.GetString("tooltip_Style_1FontBold", resourceCulture);
            }
        }
        
        public static string tooltip_Style_1FontSize {
            get {
                return ResourceManager.GetString("tooltip_Style_1FontSize", resourceCulture);
            }
        }
        
        public static string tooltip_Style_1ForeColor {
            get {
                return ResourceManager.GetString("tooltip_Style_1ForeColor", resourceCulture);
            }
        }
        
        public static string tooltip_Style_2BackColor {
            get {
                return ResourceManager.GetString("tooltip_Style_2BackColor", resourceCulture);
            }
        }
        
        public static string tooltip_Style_2FontBold {
            get {
                return ResourceManager.GetString("tooltip_Style_2FontBold", resourceCulture);
            }
        }
        
        public static string tooltip_Style_2FontSize {
            get {
                return ResourceManager.GetString("tooltip_Style_2FontSize", resourceCulture);
            }
        }
        
        public static string tooltip_Style_2ForeColor {
            get {
                return ResourceManager.GetString("tooltip_Style_2ForeColor", resourceCulture);
            }
        }
        
        public static string TotalNumberOfRecordsEverReached {
            get {
                return ResourceManager.GetString("TotalNumberOfRecordsEverReached", resourceCulture);
            }
        }
        
        public static string TransmittedByRecipient_Deviation_SelfPricing_TransmissionByRecipient {
            get {
                return ResourceManager.GetString("TransmittedByRecipient_Deviation_SelfPricing_TransmissionByRecipient", resourceCulture);
            }
        }
        
        public static string TransmittedByRecipient_Deviation_TransmissionByIssuer {
            get {
                return ResourceManager.GetString("TransmittedByRecipient_Deviation_TransmissionByIssuer", resourceCulture);
            }
        }
        
        public static string TransmittedByRecipient_Deviation_TransmissionByRecipient {
            get {
                return ResourceManager.GetString("TransmittedByRecipient_Deviation_TransmissionByRecipient", resourceCulture);
            }
        }
        
        public static string TransmittedByRecipient_Omission_SelfPricing_TransmissionByRecipient {
            get {
                return ResourceManager.GetString("TransmittedByRecipient_Omission_SelfPricing_TransmissionByRecipient", resourceCulture);
            }
        }
        
        public static string TransmittedByRecipient_Omission_TransmissionByIssuer {
            get {
                return ResourceManager.GetString("TransmittedByRecipient_Omission_TransmissionByIssuer", resourceCulture);
            }
        }
        
        public static string TransmittedByRecipient_Omission_TransmissionByRecipient {
            get {
                return ResourceManager.GetString("TransmittedByRecipient_Omission_TransmissionByRecipient", resourceCulture);
            }
        }
        
        public static string Upload_MaxFileSize {
            get {
                return ResourceManager.GetString("Upload_MaxFileSize", resourceCulture);
            }
        }
        
        public static string VoucherTypes_SeriesAvailableOnlyForMachineTypes {
            get {
                return ResourceManager.GetString("VoucherTypes_SeriesAvailableOnlyForMachineTypes", resourceCulture);
            }
        }
        
        public static string VoucherTypes_SeriesCannotBeDeleted {
            get {
                return ResourceManager.GetString("VoucherTypes_SeriesCannotBeDeleted", resourceCulture);
            }
        }
        
        public static string VoucherTypes_SeriesNameCannotBeChanged {
            get {
                return ResourceManager.GetString("VoucherTypes_SeriesNameCannotBeChanged", resourceCulture);
            }
        }
        
        public static string VoucherTypes_SeriesNameExists {
            get {
                return ResourceManager.GetString("VoucherTypes_SeriesNameExists", resourceCulture);
            }
        }
        
        public static string VoucherTypes_SeriesNameLength {
            get {
                return ResourceManager.GetString("VoucherTypes_SeriesNameLength", resourceCulture);
            }
        }
        
        public static string VoucherTypes_SeriesStartNumberFormat {
            get {
                return ResourceManager.GetString("VoucherTypes_SeriesStartNumberFormat", resourceCulture);
            }
        }
        
        public static string VoucherTypeSeriesNoneIsDefault {
            get {
                return ResourceManager.GetString("VoucherTypeSeriesNoneIsDefault", resourceCulture);
            }
        }
        
        public static string VoucherTypeSeriesNoneName {
            get {
                return ResourceManager.GetString("VoucherTypeSeriesNoneName", resourceCulture);
            }
        }
        
        public static string VoucherTypeSeriesNoneStartNumber {
            get {
                return ResourceManager.GetString("VoucherTypeSeriesNoneStartNumber", resourceCulture);
            }
        }
        
        public static string VoucherTypeSeriesNoneStartNumberCancel {
            get {
                return ResourceManager.GetString("VoucherTypeSeriesNoneStartNumberCancel", resourceCulture);
            }
        }
        
        public static string VoucherTypeSeriesNoneStartNumberCredit {
            get {
                return ResourceManager.GetString("VoucherTypeSeriesNoneStartNumberCredit", resourceCulture);
            }
        }
        
        public static string VoucherTypeSeriesNoneVoucherTypeName {
            get {
                return ResourceManager.GetString("VoucherTypeSeriesNoneVoucherTypeName", resourceCulture);
            }
        }
    }
}
