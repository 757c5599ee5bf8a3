/*
 * Pairs a sales item with a purchases item for inventory, and creates the missing half if there is
 * none. Edit checks module access and runs Validate. Validate finds the item in the cached item
 * list, rejects internal items and items outside the products/goods categories, and reports any
 * existing partner. With no partner, Edit builds one for the opposite side, saves it through
 * Items.Edit, writes the new code back onto the original item and resets both cache entries. The
 * two items point at each other through item_code_sales and item_code_purchases.
 */
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System;
using System.Diagnostics.Contracts;
using System.Linq;

namespace tornevo.Core.API
{
    public class InventoryItemPairs : APIClass
    {
        /// <summary>
        /// A missing option gives an empty prefix, so the pair's code name then equals the
        /// original's.
        /// </summary>
        public static string GetCodeNamePrefix(bool issales) => Configuration.options.GetItemValue(issales ? OptItems.InventoryItemsCodeName_SalesPrefix : OptItems.InventoryItemsCodeName_PurchasesPrefix) ?? "";

        /// <summary>
        /// The first entry of each array is also the default category for newly created pair items.
        /// </summary>
        public static int[] InventoryAllowedCategoryBooksSales = new int[] { 224, 245, 208 };
        public static int[] InventoryAllowedCategoryBooksPurchases = new int[] { 201, 251, 200 };

        public static DataChanges<Item> Edit(int item_code_one)
        {
            var result = new DataChanges<Item>();

            if (!result.Check(ItemsInventoryEdit.ValidateModuleAccess())) return result;

            //Validate item is valid for inventory
            var validres = Validate(item_code_one);
            if (!validres.Finished)
            {
                result.MergeItems(validres);
                return result;
            }

            // Validate sets Object only when the item already points at a partner, so a non-null
            // Object means the pair exists and nothing is created.
            if (validres.Object != null) //item
            {
                result.AddError("There is already a pair item.");
                return result;
            }

            var item_one = PersistentData.ObjectLists.Items.FirstOrDefault(x => x.Code == item_code_one);


            //Create pair item
            bool pair_is_sales = !item_one.IsSales;
            string pair_codename = GetNewPairItemCodeName(pair_is_sales, item_one.CodeName);

            // Code -1 marks an unsaved item. Its partner slot points back at item_one, its own
            // side's slot stays null, and it takes the other side's default category.
            var item_other = new Item
            {

                Visible = true,
                Code = -1,

                IsSales = pair_is_sales,
                item_code_sales = pair_is_sales ? new int?() : item_one.Code, 
                item_code_purchases = pair_is_sales ? item_one.Code : new int?(),

                CodeName = pair_codename,
                IgnoreAutoCodeName = true,
                Description = item_one.Description,


                CategoryBooks = item_one.IsSales ? InventoryDefaultCategoryBooksPurchases : InventoryDefaultCategoryBooksSales,
                Unitvalue = 0,
                FPA = item_one.FPA,
                UseDefaultFPA = item_one.UseDefaultFPA,
                UnitMeasurementCode = item_one.UnitMeasurementCode,

            };
            
            item_other.SetIncludeinInvoices( pair_is_sales ? Items.DefaultVoucherTypesForSales_ProductsGoods : Items.DefaultVoucherTypesForPurchases_ProductsGoods);

            var prv_item_other = new Provider<Item>(item_other);
            // item_other.Code is read after this save to link the original item, so the link
            // depends on the save leaving the stored code on this object.
            var editres = Items.Edit(prv_item_other, false);

            if (editres.Finished)
            {
                // item_one is reloaded through the ORM connection instead of reused from the
                // cached list, so SaveChanges works on a database-backed instance.
                item_one = Configuration.conn.ORMObject<Item>(item_code_one);
                //Update item one
                if (item_one.IsSales)
                    item_one.item_code_purchases = item_other.Code;
                else
                    item_one.item_code_sales = item_other.Code;

                item_one.SaveChanges();
                result.Object = item_other;
            }
            else
            {
                result.MergeItems(editres);
                return result;
            }

            // Both items changed, so their cached copies are reset; without this,
            // ObjectLists.Items would still show the old links.
            PersistentData.ObjectLists.ResetItem(item_one.Code);
            PersistentData.ObjectLists.ResetItem(item_other.Code);

            return result;
        }

        public static string GetNewPairItemCodeName(bool issales, string item_one_codename)
        {
            var prefix = GetCodeNamePrefix(issales);
            // A prefix ending in '*' replaces the whole name. Prefix 'S*' gives 'S*', while prefix
            // 'S-' with code name 'A100' gives 'S-A100'.
            var rest = prefix.EndsWith("*") ? "" : item_one_codename;
            return prefix + rest;
        }

        /// <summary>
        /// Stops at the first error, checking existence, then the internal flag, then the category.
        /// An existing partner is reported as a warning with the pair in Object, not as an error.
        /// </summary>
        public static Result<InventoryPair> Validate(int item_code_one)
        {
            var r = new Result<InventoryPair>();

            // Retrieve the item from the list
            var item_one = PersistentData.ObjectLists.Items.FirstOrDefault(x => x.Code == item_code_one);
            if (item_one is null)
            {
                r.AddError("The item does not exist.");
                return r;
            }

            //Item is internal
            var res_internal = CheckInternal(item_one);
            if (!res_internal.Finished)
            {
                r.MergeItems(res_internal);
                return r;
            }


            if (!r.Check(CheckAllowedCategories(item_one))) return r;

            int? item_code_other = null;
            Item item_other = null;

            // A partner code that is null, zero or negative counts as no partner.
            if ((item_one.IsSales) && (item_one.item_code_purchases is not null && item_one.item_code_purchases > 0))
            {
                item_code_other = item_one.item_code_purchases.Value;

            }else if ((!item_one.IsSales) && (item_one.item_code_sales is not null && item_one.item_code_sales > 0))
            {
                item_code_other = item_one.item_code_sales.Value;
            }

            
            if (item_code_other is not null)
            {
                item_other = PersistentData.ObjectLists.Items.FirstOrDefault(x => x.Code == item_code_other);

                if(item_one is not null)
                {
                    var item_sales = item_one.IsSales ? item_one : item_other;
                    var item_purchases = !item_one.IsSales ? item_one : item_other;

                    r.Object = new InventoryPair(item_sales, item_purchases);

                    r.AddWarning("There is already a pair item.");
                }
            }


            return r;
        }

        public static Result CheckInternal(Item item_one)
        {
            var r = new Result();
            if (item_one.Internal)
            {
                r.AddError("Internal items are not allowed for inventory.");
                return r;
            }
            return r;
        }
        /// <summary>
        /// Returns null when the category fits the item's side, so Check receives no message.
        /// </summary>
        public static ResultItem CheckAllowedCategories(Item item_one)
        {
            if((item_one.IsSales && !item_one.IsSalesProductsGoods)
                || (!item_one.IsSales && !item_one.IsPurchasesProductsGoods))
            {
                var ritem = new ResultItem("The item category is not allowed for inventory.")
                    .WithLogStrategy(LogStrategies.Ignore);
                return ritem;
            }

            return null;
        }


        /// <summary>
        /// Static initializers run in textual order, so these must stay below the arrays they read.
        /// If they were moved above, FirstOrDefault would get null and the type initializer would
        /// throw. With the arrays shown, the defaults are 224 and 201.
        /// </summary>
        public static int InventoryDefaultCategoryBooksSales = InventoryAllowedCategoryBooksSales.FirstOrDefault();
        public static int InventoryDefaultCategoryBooksPurchases = InventoryAllowedCategoryBooksPurchases.FirstOrDefault();


    }
}
