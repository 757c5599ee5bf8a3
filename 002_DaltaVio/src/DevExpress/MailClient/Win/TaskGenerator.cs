/*
 * Generates random demo data. A cached set of sample customers is built lazily from sales contacts
 * that have photos. Tasks are given a creation time in the past 96 hours, and their status, dates
 * and priority are derived from that age and a random value from 0 to 9. LayoutOption holds two
 * static collapse flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaltaVio;
using DaltaVio.Model;
using tornevo.Core;
using tornevo.Core.ORM.Model;

namespace DevExpress.MailClient.Win {
    public class TaskGenerator {
        public static int CustomerCount = 10;
        static Random rndGenerator = new Random();
        static List<Customer> customers;

        /// <summary>
        /// Built once, on first read. If there are no more than CustomerCount contacts, the list
        /// stays empty. Next(Count - 1) never picks the last contact.
        /// </summary>
        public static List<Customer> Customers {
            get {
                if (customers == null) {
                    customers = new List<Customer>();
                    var contacts = DataHelper.GetCustomers(ActivityEnum.Sales);
                    if (contacts.Count > CustomerCount) {
                        while (customers.Count < CustomerCount) {
                            Customer contact = GetCustomer(rndGenerator.Next(contacts.Count - 1), customers, contacts);
                            if (contact != null)
                                customers.Add(contact);
                        }
                    }
                }
                return customers;
            }
        }

        /// <summary>
        /// Returns null for a contact without a photo or one already chosen (matched by reference),
        /// so the caller draws again.
        /// </summary>
        private static Customer GetCustomer(int index, List<Customer> customers, List<Customer> contacts) {
            var result = contacts[index];
            if (!result.HasPhoto) return null;
            foreach (var contact in customers)
                if (object.ReferenceEquals(contact, result)) return null;
            return result;
        }

        /// <summary>
        /// Tasks older than 80 hours are Completed. Tasks from 12 to 80 hours old are InProgress at
        /// 0–80% in steps of 10, and both get a start date within 12 hours of creation. The due
        /// date is 114 − 9×completeness hours after creation, so completeness 2 gives 96 hours;
        /// completeness 5 gets no due date.
        /// </summary>
        public static Task CreateTask(string subject, TaskCategory category) {
            var result = new Task(subject, category, DateTime.Now.AddHours(-rndGenerator.Next(96)));
            int completeness = rndGenerator.Next(10);
            if (result.TimeDiff.TotalHours > 12) {
                if (result.TimeDiff.TotalHours > 80) {
                    result.Status = TaskStatus.Completed;
                } else {
                    result.Status = TaskStatus.InProgress;
                    result.PercentComplete = rndGenerator.Next(9) * 10;
                }
                result.StartDate = result.CreatedDate.AddMinutes(rndGenerator.Next(720)).Date;
            }
            if (completeness != 5)
                result.DueDate = result.CreatedDate.AddHours(90 - completeness * 9 + 24).Date;

            if (completeness > 8)
                result.Priority = 2;
            if (completeness < 3)
                result.Priority = 0;
            if (completeness == 6 && result.Status == TaskStatus.InProgress)
                result.Status = TaskStatus.Deferred;
            if (completeness == 4 && result.Status == TaskStatus.InProgress && result.PercentComplete < 40)
                result.Status = TaskStatus.WaitingOnSomeoneElse;
            if (result.Category == TaskCategory.Office && completeness != 7 && Customers.Count > 0) {
            }
            // StartDate is always set here, because Completed is only assigned in the branch that
            // sets it. Completion falls 24 to 71 hours after the start.
            if (result.Status == TaskStatus.Completed)
                result.CompletedDate = result.StartDate.Value.AddHours(rndGenerator.Next(48) + 24);
            return result;
        }
    }
    public class LayoutOption {
        public static bool TaskCollapsed = false;
        public static bool MailCollapsed = false;

    }
}
