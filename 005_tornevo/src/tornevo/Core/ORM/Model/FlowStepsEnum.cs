/*
 * Step identifiers for the flows listed in FlowsEnum, grouped into regions whose headings name a
 * flow and a number. From 50 on, that number equals the owning FlowsEnum value, for example 153
 * for data migration. Step values are separate from flow values; the data migration steps are 405
 * to 415, not 153. No two steps share a value, so a step can be identified by its number alone,
 * without knowing its flow.
 */
using System.ComponentModel;
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Model;

public enum FlowStepsEnum
{
    #region [ STEPS - 10 flow invoices ] *********************************************************

    /// <summary>
    /// These two invoice steps are the only members with a Description attribute, each holding a
    /// short English label.
    /// </summary>
    [Description("Draft")] STEP_INVOICES_DRAFT = 1,
    [Description("Final")] STEP_INVOICES_FINAL = 2,

    #endregion

    #region [ STEPS - 20 flow deactivate move ] **************************************************

    /// <summary>
    /// In most groups the values step by 5, leaving gaps between steps. This group runs 5, 10, 15
    /// and 20.
    /// </summary>
    STEP_SELF_DEACTIVATEMOVE_PREPAREFILES = 5,
    STEP_SELF_DEACTIVATEMOVE_UPLOADFILES  = 10,
    STEP_SELF_DEACTIVATEMOVE_DEACTIVATE   = 15,
    STEP_SELF_DEACTIVATEMOVE_DEACTIVATED  = 20,

    #endregion

    #region [ STEPS - 50 flow accountant data submission ] ***************************************

    STEP_ACCOUNTANT_SENDDATA_INITIALCHECK = 70,
    STEP_ACCOUNTANT_SENDDATA_PREPAREFILES = 55,
    STEP_ACCOUNTANT_SENDDATA_UPLOADFILES  = 60,
    STEP_ACCOUNTANT_SENDDATA_NOTIFY       = 65,

    #endregion

    #region [ STEPS - 100 flow support issue ] ***************************************************

    STEP_SUPPORT_ISSUE_PREPAREFILES = 105,
    STEP_SUPPORT_ISSUE_UPLOADFILES  = 114,
    STEP_SUPPORT_ISSUE_NOTIFY       = 115,

    #endregion

    #region [ STEPS - 150 flow master restore ] ***************************************************

    /// <summary>
    /// The restore steps run from 160 to 190 in steps of 5, in declaration order.
    /// </summary>
    STEP_FLOWMICRO_RESTORE_DownloadRemote = 160,
    STEP_FLOWMICRO_RESTORE_ValidateBackup = 165,
    STEP_FLOWMICRO_RESTORE_TempBackupForRestorePoint = 170,
    STEP_FLOWMICRO_RESTORE_ApplyVersionScriptsOnTempDB = 175,
    STEP_FLOWMICRO_RESTORE_CopyUpdatedDB = 180,
    STEP_FLOWMICRO_RESTORE_RestoreTempBackup = 185,
    STEP_FLOWMICRO_RESTORE_Restart = 190,

    #endregion

    #region [ STEPS - 151 flow upload files ] *****************************************************

    STEP_FLOWMICRO_UPLOADFILES_PREPAREFILES = 205,
    STEP_FLOWMICRO_UPLOADFILES_UPLOAD       = 210,
    STEP_FLOWMICRO_UPLOADFILES_NOTIFY       = 215,

    #endregion

    #region [ STEPS - 152 flow download files ] ***************************************************

    /// <summary>
    /// The download steps are consecutive, 255 to 257, unlike the groups spaced by 5.
    /// </summary>
    STEP_FLOWMICRO_DOWNLOADFILES_DOWNLOAD      = 255,
    STEP_FLOWMICRO_DOWNLOADFILES_EXTRACTTOTEMP = 256,
    STEP_FLOWMICRO_DOWNLOADFILES_COPYTOAPPDIR  = 257,

    #endregion

    #region [ STEPS - 120 flow service provider (payment terminals) ] ****************************

    /// <summary>
    /// These values (300 to 340) sit above the 150s groups even though the owning flow is 120, so
    /// the order of step values does not follow flow numbers.
    /// </summary>
    STEP_SERVICEPROVIDER_SEND_INITIALCHECK = 300,
    STEP_SERVICEPROVIDER_SEND_MYDATA       = 310,
    STEP_SERVICEPROVIDER_SEND_UPLOADINVOICE = 320,
    STEP_SERVICEPROVIDER_SEND_NOTIFY       = 340,

    #endregion

    #region [ STEPS - 153 flow data migration ] **************************************************

    /// <summary>
    /// Only the data migration steps carry Common attributes, each with a longer and a shorter
    /// Greek caption.
    /// </summary>
    [Common(@"Εξαγωγή SQL script για τη μεταφορά δεδομένων", @"Εξαγωγή δεδομένων")]
    STEP_FLOWMICRO_DATAMIGRATE_EXPORTSQL = 405,

    [Common(@"Αποστολή αρχείων SQL script για τη μεταφορά δεδομένων", @"Αποστολή αρχείων")]
    STEP_FLOWMICRO_DATAMIGRATE_UPLOADPACKAGE = 410,

    [Common(@"Αποστολή αιτήματος για τη μεταφορά δεδομένων", @"Αποστολή αιτήματος")]
    STEP_FLOWMICRO_DATAMIGRATE_NOTIFY = 415,

    #endregion

    /// <summary>
    /// Sign box: check of the driver version against the expected one.
    /// </summary>
    SignBoxDllVersion = 500,
}
