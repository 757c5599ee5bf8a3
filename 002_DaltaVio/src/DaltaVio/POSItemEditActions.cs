/*
 * Carries the outcome of editing a POS item: each constructor sets only one of a delete request or
 * a new cash register id.
 */
namespace DaltaVio
{
    internal class POSItemEditActions
    {
        internal POSItemEditActions(bool deleteRequested)
        {
            DeleteRequested = deleteRequested;
        }
        internal POSItemEditActions(string newCashRegisterId)
        {
            NewCashRegisterId = newCashRegisterId;
        }
        public bool DeleteRequested { get; set; }

        public string NewCashRegisterId { get; set; }
    }
}
