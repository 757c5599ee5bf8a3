/*
 * Rewrites the Greek and English descriptions of VAT exemption messages for 2.06.19 and resets
 * cached object lists. The master entry point runs the once-per-database method, which only
 * creates a Result, then updates the Message master table and resets ObjectLists. The rename
 * itself lives in UpgradeStepCommon, which walks the fpaChanges dictionary and updates two
 * Messages rows per entry. The global data entry point runs GlobalData_2_06_19 in the usual Start,
 * ExecuteAll, ValidateResultBase order.
 */
using System.Collections.Generic;

using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using tornevo.Core.API;
using tornevo.Core.PersistentData;

namespace tornevo.Core;

public class Upgrade_2_06_19 : Upgrade
{
    [UpgradeMasterSingleDb("2.06.19")]
    public static void Upgrade_Master_2_06_19(string cs)
    {
        Upgrade_OncePerDb_2_06_19(cs);
        Configuration.conn.UpdateMasterTable<ORM.Model.Message>(cs);

        // The reset comes after the Message master table update. So the items are cleared only
        // once the new message data is in place.
        ObjectLists.ResetItems();
    }

    [UpgradeOncePerDb("2.06.19")]
    public static void Upgrade_OncePerDb_2_06_19(string cstring)
    {
        var res = new API.Result();
    }

    [UpgradeGlobalDataAttribute("2.06.19")]
    public static void Upgrade_Source_2_06_19(string cs)
    {
        var res = new API.Result();

        if (GlobalData_2_06_19 is UpgradeDataGlobalData checkDataDefs)
        {
            checkDataDefs.StopOnCheckError = true;
            checkDataDefs.Start();
            checkDataDefs.ExecuteAll(cs);
            checkDataDefs.ValidateResultBase(res);
        }
    }

    // ν. 5144/2024: Σύμφωνα με το άρθρο 1 της εγκυκλίου Ε9415/12/2024 αναφορικά με "Αποποιητικές Δηλώσεις" (BitCmw81-C79E15-4E-SB), 
    // τα παρακάτω απαλλακτικά περιγραφόνται όχι ως "ειδικά καθεστώτα" (όπως προέβλεπε το άρθρο 65Α του ν.4308/2014), αλλά ως "παραδόσεις", "παροχές υπηρεσιών" ή "συναλλαγές"  
    static private Dictionary<int, (string code, string newGR, string newEN)> fpaChanges = new Dictionary<int, (string code, string newGR, string newEN)>
        {
            { 3, ("003", "Παραδόσεις που υπόκεινται στο ειδικό φορολογικό καθεστώς των αποθετών και διανομέων δικαιωμάτων", "Supplies subject to the special tax regime of duty-free shops and suppliers") },
            { 5, ("005", "Παραδόσεις που υπόκεινται στο ειδικό φορολογικό καθεστώς των αποθετών και διανομέων δικαιωμάτων (ελληνικής σημαίας)", "Supplies subject to the special tax regime of duty-free shops and suppliers (Greek flag)") },
            { 20, ("020", "Παροχή στο εσωτερικό που απαλλάσσεται του φόρου προστιθέμενης αξίας σύμφωνα με το άρθρο 47 του ν.4971/2022", "Domestic service exempt from value added tax pursuant to article 47 of Law 4971/2022") },
            { 21, ("021", "Παροχή στο εσωτερικό που απαλλάσσεται του φόρου προστιθέμενης αξίας σύμφωνα με το άρθρο 48 του ν.4971/2022", "Internal service exempt from value added tax pursuant to article 48 of Law 4971/2022") },
            { 22, ("022", "Παροχή στο εσωτερικό που απαλλάσσεται του φόρου προστιθέμενης αξίας σύμφωνα με το άρθρο 49 του ν.4971/2022", "Domestic service exempt from value added tax pursuant to article 49 of Law 4971/2022") },
            { 25, ("025", "Παραδόσεις που πραγματοποιούνται από τους παρόχους ηλεκτρονικών βάσεων δεδομένων καθώς και ηλεκτρονικών εντύπων και εφημερίδων άλλων από εκείνες που παρέχουν ηλεκτρονικές υπηρεσίες", "Supplies carried out by providers of electronic databases as well as electronic forms and newspapers other than those that provide electronic services") },            
            { 29, ("029", "Δουλείες που συστήνονται ή εκχωρούνται προς τα:", "Easements that are established or transferred to:") },
            { 10001, ("10.1", "Συμβατικό παρακάτιο", "Penalties") },
            { 10002, ("10.2", "Απώλεια εγγυήσεων", "Loss of guarantees") },
            { 10003, ("10.3", "Απομειώσεις αποθεμάτων", "Inventory impairments") },
            { 10004, ("10.4", "Απομειώσεις ενσώματων και άυλων παγίων περιουσιακών στοιχείων", "Impairments of tangible and intangible fixed assets") },
            { 10005, ("10.5", "Αποσβέσεις ενσώματων και άυλων παγίων περιουσιακών στοιχείων", "Depreciation of tangible and intangible fixed assets") },
            { 10006, ("10.6", "Επισφάλειες εμπορικών απαιτήσεων", "Uncertainties of trade receivables") },
            { 10007, ("10.7", "Λοιπές επισφάλειες απαιτήσεων", "Other uncertainties of claims") },
            { 10008, ("10.8", "Λειτουργικές προβλέψεις υποχρεώσεων", "Operational provisions for obligations") },
            { 10009, ("10.9", "Λειτουργικές απομειώσεις χρηματοοικονομικών περιουσιακών στοιχείων", "Operational impairments of financial assets") },
        };    

    private static UpgradeTask GlobalData_2_06_19;

    /// <summary>
    /// Takes the connection and the running upgrade step. All updates go through
    /// upgstep.UpdateRecords, using the connection string from conn.GetCS and parameter sets built
    /// with conn.Db.
    /// </summary>
    private static tornevo.Core.API.Result UpgradeStepCommon(alneria.Connectivity.ConnBase conn, alneria.API.DBTasks.Upgrade.UpgradeStepBase upgstep)
    {
        var res = new API.Result();
        var cs = conn.GetCS();

        var db = conn.Db;

        // The loop runs under a handler labelled with the rename text, which reports into res.
        // IfErrorThrowExc afterwards raises any recorded error. A failure therefore surfaces as an
        // exception as well as in the returned Result.
        ResultExceptionHandler.Run("Rename vat exemption description after ν. 5144/2024", res, () =>
        {
            // Two rows change for each key: the row with mess_lang NULL gets newGR, and the row
            // with mess_lang 'en' gets newEN. For key 20 the filter is mess_name =
            // 'vatexemption_mydata_20'; for key 10001 it is 'vatexemption_mydata_10001'. The
            // dictionary has 16 entries, so the loop makes 32 UpdateRecords calls.
            foreach (var change in fpaChanges)
            {
                upgstep.UpdateRecords("Messages", $"mess_name = 'vatexemption_mydata_{change.Key}' and mess_lang is NULL", db.SetParameters().With("mess_descr", change.Value.newGR), cs);
                upgstep.UpdateRecords("Messages", $"mess_name = 'vatexemption_mydata_{change.Key}' and mess_lang = 'en'", db.SetParameters().With("mess_descr", change.Value.newEN), cs);
            }
        });
        res.IfErrorThrowExc();

        return res;
    }
}
