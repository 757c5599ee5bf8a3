/*
 * Builds a global product key report from data fetched at load time. GetData blocks on an async
 * step that asks the user for an API key, creates a LimeLMMapper with it, and returns the mapper's
 * dicts. The framework turns each dict into a ProductKey through CreateDataObject, which passes
 * the same mapper along. CreateBindingList then returns the cached keys when no data arrived, or
 * builds the list (optionally one row per secondary owner) and caches it on the mapper. The
 * limelmmapper field is the state these methods share, and it stays null until a key has been
 * entered.
 */
namespace DaltaVio.DX.Modules.Reports
{
    using tornevo.Core;
    using tornevo.Core.ORM;
    using tornevo.Core.ORM.ListViews;
    using tornevo.Core.ORM.Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    internal class ProductKeysReport : ListView_UI<ProductKey>
    {
        internal ProductKeysReport() : base()
        {
            // Starts without a mapper, and with per-secondary-owner expansion switched off.
            limelmmapper = null;
            foreachsecondaryowner = false;

            DefaultGridType = GridTypeEnum.Grid;
            DataEntity = DataEntityEnum.Reports;
            GridEnabled = true;
            PivotEnabled = true;
            Name = nameof(ProductKeysReport);
            IsGlobal = true;
            // The SecondaryOwnersFirst_ columns are filled per row only when expansion is on.
            Columns = new string[] { 
                nameof(ProductKey.Key), 
                nameof(ProductKey.Acts),
                nameof(ProductKey.ActsUsed),
                nameof(ProductKey.Email),
                nameof(ProductKey.Expires),
                nameof(ProductKey.Modules),
                nameof(ProductKey.SecondaryOwnersFlat),
                nameof(ProductKey.Owner),
                nameof(ProductKey.Notes),
                nameof(ProductKey.Payment),
                nameof(ProductKey.VerifiedEmail),
                nameof(ProductKey.AuthorizedRecipients),
                nameof(ProductKey.Remote),
                nameof(ProductKey.SecondaryOwnersFirst_Owner),
                nameof(ProductKey.SecondaryOwnersFirst_Expires),
                nameof(ProductKey.SecondaryOwnersFirst_Readonly),
                nameof(ProductKey.SecondaryOwnersFirst_Email),
                nameof(ProductKey.SecondaryOwnersFirst_Mods)
            };
            this.DisableGridFiltering = false;
            this.DisableGridSorting = false;
            
            Fields = new Dictionary<string, FieldView>();
            DefaultProperties = new Tuple<string, bool>[0];
            base.RibbonGroups = new string[0];
            base.HideTotalsRibbonGroups = true;
            base.UserConfirm = UserConfirmEnum.UpdateFooter;
            this.ShowGroupedColumns = true;
        }

        tornevo.Core.ORM.LimeLMMapper limelmmapper;
        MetaData metadata { get; set; }
        bool foreachsecondaryowner;

        public override void Init(MetaData metadata, DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
        {
            // The base call stores the grid and pivot controls; the metadata is then kept and its
            // bar items prepared.
            base.Init(metadata, gc, pc);
            this.metadata = metadata;
            metadata.PrepareBarItems();
        }

        public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict)
        {
            // Each key object gets the current mapper, which is null if no API key has been
            // entered yet.
            var orm = new ProductKey(dict, limelmmapper);
            return orm;
        }

        public override object CreateBindingList(IEnumerable<tornevo.Core.ORM.Model.ITimeValue> data)
        {
            // If a load returns no data while the mapper still holds keys from an earlier load,
            // the cached list is returned unchanged.
            if (data.Count() == 0 && limelmmapper != null && limelmmapper.ProductKeys != null)
                return limelmmapper.ProductKeys;

            var list = data.Cast<ProductKey>().ToList();

            if (foreachsecondaryowner)
            {
                List<ProductKey> secondaryowners = new List<ProductKey>();
                // Expansion emits one copy of a key for each of its secondary owners, and keys
                // without secondary owners are dropped. For example, key A with two owners and key
                // B with none give two rows, both copies of A.
                list.Where(x => x.SecondaryOwnersData != null && x.SecondaryOwnersData.Any())
                    .ToList()
                    .ForEach(x => x.SecondaryOwnersData
                        .ToList()
                        .ForEach(i =>
                        {
                            var sec = x.Copy<ProductKey>();
                            sec.SecondaryOwnersFirst_Owner = i.owner;
                            // A null expiry becomes an empty string; otherwise it is formatted as
                            // year-month-day hours:minutes:seconds.
                            sec.SecondaryOwnersFirst_Expires = i.expires?.ToString("yyyy-MM-dd HH:mm:ss") ?? "";
                            sec.SecondaryOwnersFirst_Readonly = i.isreadonly.ToString();
                            sec.SecondaryOwnersFirst_Email = i.email ?? "";
                            sec.SecondaryOwnersFirst_Mods = i.mods ?? "";
                            secondaryowners.Add(sec);
                        })
                    );
                list = secondaryowners.Cast<ProductKey>().ToList();

            }

            var theList = list;
            // The result is cached on the mapper so a later empty load can reuse it.
            if (limelmmapper != null)
                limelmmapper.ProductKeys = theList;
            return theList;
        }

        protected virtual bool CreateReport()
        {
            return true;
        }

        public override dynamic GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
        {
            // The caller is blocked until the prompt and the fetch complete.
            return tornevo.Core.API.Utils.AsyncHelper.BlockUntilCompletion(() => GetDataAsync(from, to, activity));
        }

        async Task<object> GetDataAsync(DateTime? from, DateTime? to, ActivityEnum? activity)
        {
            from ??= DateTime.MinValue;
            to ??= DateTime.MaxValue;
            string apikey = await tornevo.Core.Configuration.Out.ShowInputBox("Enter web api key:", "Warning"
                            , inputKind: InputKindEnum.SingleLine
                            , choices: OutChoices.OKCancel);

            // A blank or cancelled input returns an empty dict array and leaves any earlier mapper
            // in place.
            if (!string.IsNullOrWhiteSpace(apikey))
            {
                // The trimmed key replaces any previous mapper, so later CreateDataObject and
                // CreateBindingList calls use this new one.
                this.limelmmapper = new tornevo.Core.ORM.LimeLMMapper("https://wyday.com/limelm/api/rest/", apikey.Trim(), 316, 376);
                return this.limelmmapper.GetDict().Object;
            }
            else
                return new tornevo.Core.Dict[] { };
        }
    }
}
