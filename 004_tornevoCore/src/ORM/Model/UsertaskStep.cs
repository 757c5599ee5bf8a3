using System.Data;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    ///     Ενέργεια στην σειρά εκτέλεσης μίας κίνησης εργασίας.
    ///     Οι ενέργειες που ανήκουν σε κάθε είδος εργασίας ορίζονται στο
    ///     πρότυπο: <see cref="FlowStep" />.
    /// </summary>
    [ClassAttributes(TableName = "UsertaskSteps", IsApiProviderReady = false)]
    public class UsertaskStep : ORMObject
    {
        /// <summary>
        ///     Δημιουργεί μία νέα κίνηση εργασίας
        /// </summary>
        public UsertaskStep()
        {
            // A new step starts with code -1 so that it reads as not yet stored; rows loaded from
            // the database get their code through the base constructor instead.
            Code = -1;
        }

        /// <summary>
        ///     Δημιουργεί μία κίνηση εργασίας από το ομώνυμο dictionary, γραμμή της βάσης
        ///     δεδομένων.
        /// </summary>
        /// <param name="row">Δεδομένα της βάσης διαμορφωμένα ως dictionary</param>
        public UsertaskStep(Dict row)
            : base(row)
        {
        }

        /// <summary>
        ///     Δημιουργεί μία κίνηση εργασίας από την ομώνυμη γραμμή της βάσης δεδομένων.
        /// </summary>
        /// <param name="row">Δεδομένα της βάσης</param>
        public UsertaskStep(DataRow row)
            : base(row)
        {
        }

        /// <summary>
        ///     Φορτώνει τις ξένες τιμές της κίνησης εργασίας.
        ///     Για περισσότερες πληροφορίες <see cref="ORMObject.LoadForeignKeyObjects" />.
        /// </summary>
        /// <param name="ondemand">Αν είναι <c>false</c>, δεν φορτώνεται καμία ξένη τιμή</param>
        public override void LoadForeignKeyObjects(bool ondemand)
        {
            // With ondemand false nothing is loaded and both foreign objects keep whatever they
            // held before. A code of zero or below is read as "no link" and skips the lookup. Only
            // the task and the flow step are fetched here, so the assignee objects stay as they
            // are even when their codes are set.
            if (ondemand)
            {
                // Φόρτωμα της εργασίας στην οποία ανήκει
                if (UserTaskCode > 0)
                    UserTaskFK = Configuration.conn.ORMObject<Usertask>(UserTaskCode);
                // Φόρτωμα της ενέργειας
                if (FlowStepCode > 0)
                    FlowstepFK = Configuration.conn.ORMObject<Flowstep>(FlowStepCode);
            }
        }

        /// <summary>
        ///     Kωδικός κίνησης
        /// </summary>
        [ModelAttributes(Field = "tsks_code")]
        public override int Code { get; set; }

        /// <summary>
        ///     Η ορατότητα της κίνησης
        /// </summary>
        public override bool Visible { get; set; }

        /// <summary>
        ///     Κωδικός εργασίας
        /// </summary>
        [ModelAttributes(Field = "task_code")]
        public int UserTaskCode { get; set; }

        /// <summary>
        ///     <see cref="Usertask" /> στο οποίο ανήκει η κίνηση.
        /// </summary>
        public Usertask UserTaskFK { get; set; }

        /// <summary>
        ///     Κωδικός ενέργειας.
        /// </summary>
        [ModelAttributes(Field = "flst_code")]
        public int FlowStepCode { get; set; }

        /// <summary>
        ///     <see cref="Flowstep" /> που εκτελείται.
        /// </summary>
        public Flowstep FlowstepFK { get; set; }

        /// <summary>
        ///     Κωδικός συνεργάτη ως υπεύθυνου.
        /// </summary>
        [ModelAttributes(Field = "tsks_assignee_sale_code")]
        public int? AssigneeAssociateCode { get; set; }

        /// <summary>
        ///     <see cref="Associate" /> ο οποίος είναι υπεύθυνος για την συγκεκριμένη κίνηση.
        /// </summary>
        public Associate AssigneeAssociateFK { get; set; }

        /// <summary>
        ///     Κωδικός πελάτη ως υπεύθυνου.
        /// </summary>
        [ModelAttributes(Field = "tsks_assignee_cust_code")]
        public int? AssigneeCustomerCode { get; set; }

        /// <summary>
        ///     <see cref="Individual" /> που είναι υπεύθυνος για την συγκεκριμένη κίνηση.
        /// </summary>
        public Individual AssigneeCustomerFK { get; set; }

        /// <summary>
        ///     Όνομα άλλου υπευθύνου για την κίνηση
        /// </summary>
        [ModelAttributes(Field = "tsks_assignee_other")]
        public string AssigneeOther { get; set; }

        /// <summary>
        ///     Διεκπεραίωση, παρατηρήσεις
        /// </summary>
        [ModelAttributes(Field = "tsks_notes")]
        public string Notes { get; set; }
    }
}
