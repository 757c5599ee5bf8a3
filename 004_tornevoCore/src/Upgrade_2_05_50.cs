/*
 * Holds replacement English texts for two VAT exemption messages, keyed by number, and a step that
 * writes them into the Messages table. The master step runs the per-database step, which does no
 * schema work. It then calls UpdateMasterTable<Message> and resets ObjectLists, in that order.
 * UpgradeStepCommon loops over fpaChanges, updates the matching message rows through the supplied
 * upgrade step, and raises any collected error as an exception.
 */
using System.Collections.Generic;
using tornevo.Core.API;
using tornevo.Core.DBTasks;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using Result = tornevo.Core.API.Result;

namespace tornevo.Core
{
    public class Upgrade_2_05_50 : Upgrade
    {
        /// <summary>
        /// Each key is the number appended to 'vatexemption_mydata_' to form a message name. Each
        /// tuple holds a Greek text and two English texts, and UpgradeStepCommon writes only the
        /// two English ones.
        /// </summary>
        private static Dictionary<int, (string GREEKDESCR, string ENGLISHDESCR, string ENGLISHDESCRPT2)> fpaChanges = new()
        {
            [35] = ("Ο κατασκευαστικός κλάδος που υπάγεται στην ειδική ρύθμιση εδαφίου ιέ της παρ. 1 του άρθρου 31 του Συντάγματος, υπάγεται στο  καθεστώς ΦΠΑ που ορίζεται στο άρθρο 105 του ΚΦΑΣ (άρθρο 38 ν. 5144/2024, Α’ 163).",
                       "The construction sector, which falls under the special regime of article 31 (1) (IE) of the Constitution, comes under the VAT regime set out in Article 105 of the VAT Code (article 38 of Law no 5144/2024, A'163).",
                       "The construction sector, which falls under the special regime of article 31 (1) (IE) of the Constitution, comes under the VAT regime set out in Article 105 of the VAT Code (article 38 of Law no 5144/2024, A'163)."
        ),
            [36] = ("Ενδοκοινοτικές παραδόσεις προς οποιονδήποτε προορισμό (αγαθά και υπηρεσίες, άρθρο 39 ν. 5144/2024, Α’ 163)",
                       "Intra-Community deliveries to any destination (goods and services, article 39 of Law no 5144/2024, A'163)",
                       "Intra-Community deliveries to any destination (goods and services, article 39 of Law no 5144/2024, A'163)"),
        };

        static UpgradeTask GlobalData_2_05_50;

        [UpgradeMasterSingleDb("2.05.50")]
        public static void Upgrade_Master_2_05_50(string cs)
        {
            Upgrade_OncePerDb_2_05_50(cs);
            Configuration.conn.UpdateMasterTable<Message>(cs);
            // The reset comes last, after the Messages master table update has run.
            ObjectLists.ResetItems();
        }

        [UpgradeOncePerDb("2.05.50")]
        public static void Upgrade_OncePerDb_2_05_50(string cstring)
        {
            Result res = new();
        }



        [UpgradeGlobalData("2.05.50")]
        public static void Upgrade_Source_2_05_50(string cs)
        {
            Result res = new Result();
            if (GlobalData_2_05_50 is UpgradeDataGlobalData step)
            {
                step.StopOnCheckError = true;
                step.Start();
                step.ExecuteAll(cs);
                step.ValidateResultBase(res);
            }
        }


        private static Result UpgradeStepCommon(ConnBase conn, UpgradeStepBase upgstep)
        {
            Result res = new Result();
            string cs = conn.GetCS();
            Db db = conn.Db;

            ResultExceptionHandler.Run("Rename vat exemption description after ν. 5144/2024", res, delegate
            {
                foreach (var item in fpaChanges)
                {
                    // For key 35, this targets rows where mess_name = 'vatexemption_mydata_35' and
                    // mess_lang is NULL, and sets mess_descr to ENGLISHDESCR. The next line
                    // targets the same name with mess_lang = 'en' and sets ENGLISHDESCRPT2. IS
                    // NULL is required because an equality test against NULL matches no row in
                    // SQL.
                    upgstep.UpdateRecords("Messages", $"mess_name = 'vatexemption_mydata_{item.Key}' and mess_lang is NULL", db.SetParameters().With("mess_descr", item.Value.ENGLISHDESCR), cstring: cs);
                    upgstep.UpdateRecords("Messages", $"mess_name = 'vatexemption_mydata_{item.Key}' and mess_lang = 'en'", db.SetParameters().With("mess_descr", item.Value.ENGLISHDESCRPT2), cstring: cs);
                }

            });

            // Any error that the Run wrapper recorded in res is raised here, so a failed update
            // stops the step instead of only being returned.
            res.IfErrorThrowExc();

            return res;
        }

    }
}
