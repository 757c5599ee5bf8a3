/*
 * Holds the sales item and the purchases item that are linked to each other through
 * item_code_other, either given directly or found from one of them. FindOtherItem fills both slots
 * from one item plus a lookup in PersistentData.ObjectLists. ReloadItemsForUpdates loads both
 * again through Configuration.conn.
 */
namespace tornevo.Core.ORM.Model
{
    public class InventoryPair
    {

        public InventoryPair(Item itemsales, Item itempurchases)
        {
            this.ItemSales = itemsales;
            this.ItemPurchases = itempurchases;

        }
        public InventoryPair(int item_code)
        {
            var item = PersistentData.ObjectLists.GetItem(item_code);

            FindOtherItem(item);
        }
        public InventoryPair(Item item)
        {
            FindOtherItem(item);
        }

        /// <summary>
        /// Puts item in the slot matching its IsSales flag. Without item_code_other the other slot
        /// is set to null; otherwise the linked item is looked up and placed by its own IsSales
        /// flag. Returns the linked item, or null when there is no link or the lookup finds
        /// nothing. In that last case a log line is written and the other slot is left unchanged.
        /// </summary>
        public Item FindOtherItem(Item item)
        {
            Item otheritem = null;
            if (!item.item_code_other.HasValue)
            {
                this.ItemSales = item.IsSales ? item : null;
                this.ItemPurchases = !item.IsSales ? item : null;

            }
            else
            {
                otheritem = PersistentData.ObjectLists.GetItem(item.item_code_other.Value);

                if (item.IsSales)
                    this.ItemSales = item;
                else if (!item.IsSales)
                    this.ItemPurchases = item;

                if (otheritem == null)
                    Log.WriteLine("InventotyPair: an item object cannot be found for a item_code_sales/purchases; possibly the item has been deleted without updating the item_code_* value", true);
                else
                {
                    if (!otheritem.IsSales)
                        this.ItemPurchases = otheritem;
                    else if (otheritem.IsSales)
                        this.ItemSales = otheritem;
                }

            }

            return otheritem;
        }


        public Item ItemSales { get; set; }
        public Item ItemPurchases { get; set; }

        public string PairCodename
        {
            // A missing side gives an empty part, so a sales-only pair with code A1 reads A1-.
            get { return ItemSales?.Code + "-" + ItemPurchases?.Code; }
        }

        public bool BothExist
        {
            get => ItemSales != null && ItemPurchases != null;
           
        }

        /// <summary>
        /// Replaces each non-null item with a new ORMObject load by its Code; a null side stays
        /// null.
        /// </summary>
        public void ReloadItemsForUpdates()
        {
            if( ItemSales != null)
                ItemSales = Configuration.conn.ORMObject<Item>(ItemSales.Code, null, false);

            if (ItemPurchases != null)
                ItemPurchases = Configuration.conn.ORMObject<Item>(ItemPurchases.Code, null, false);

        }

    }
}
