/*
 * Maps a stored report row to an ORM entity, with each property tied to a column and an API
 * provider by attributes. Per-culture caption sets are kept as a JSON list in the Resources
 * string. That JSON is parsed lazily into a cached list by LoadChildren or GetResources.
 * SetResourcesForCulture edits the cached list and serialises it back into Resources. Other
 * helpers build a display description, turn the thumbnail bytes into an image and compare paper
 * kinds.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Reports")]
    public class Report : ORMObjectSave
    {
        public Report()
            : base()
        {
            // A new report starts with Code -1 instead of the default 0.
            Code = -1;
        }

        public Report(Dict row)
            : base(row, null, true)
        {
        }

        public Report(System.Data.DataRow row)
              : base(row, null, true)
        {
        }

        public override void LoadChildren(bool ondemand)
        {
            // Parses only when JSON is present and nothing is cached yet, so repeated calls reuse
            // the cache; ondemand is not consulted.
            if (!String.IsNullOrWhiteSpace(Resources) && _resources == null)
                _resources = GetResources();
        }

        #region Entitiy Fields

        [ModelAttributes(Field = "repo_code", ApiProvider = APIProviderEnum.torneVoCloudAPI)]
        public override int Code { get; set; }

        [ModelAttributes(Field = "repo_visible", ApiProvider = APIProviderEnum.Local)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "repo_type", ApiProvider = APIProviderEnum.torneVoHubAPI)]
        public ReportTypeEnum Type { get; set; }

        [ModelAttributes(Field = "repo_paperkind", ApiProvider = APIProviderEnum.torneVoHubAPI)]
        public ReportPaperKindEnum PaperKind { get; set; }

        [ModelAttributes(Field = "repo_name", ApiProvider = APIProviderEnum.torneVoHubAPI)]
        public string Name { get; set; }

        [ModelAttributes(Field = "repo_guid", ApiProvider = APIProviderEnum.torneVoERPAPI)]
        public Guid Guid { get; set; }

        [ModelAttributes(Field = "repo_thumbnail", ApiProvider = APIProviderEnum.torneVoERPAPI)]
        public Byte[] Thumbnail { get; set; }

        [ModelAttributes(Field = "repo_data", ApiProvider = APIProviderEnum.torneVoERPAPI)]
        public Byte[] Data { get; set; }

        [ModelAttributes(Field = "repo_data_head", ApiProvider = APIProviderEnum.torneVoERPAPI)]
        public Byte[] HeadData { get; set; }

        [ModelAttributes(Field = "repo_data_footer", ApiProvider = APIProviderEnum.torneVoERPAPI)]
        public Byte[] FooterData { get; protected set; }
        
        [ModelAttributes(Field = "repo_lang", ApiProvider = APIProviderEnum.torneVoERPAPI)]
        public CultureNamesEnum Language { get; protected set; }

        [ModelAttributes(Field = "repo_resources", ApiProvider = APIProviderEnum.Local)]
        public string Resources { get; protected set; }

        [ModelAttributes(Field = "repo_selected", ApiProvider = APIProviderEnum.torneVoERPAPI)]
        public bool Selected { get; set; }

        #endregion

        public string GetDescription()
        {
            // Only invoices show the paper kind, e.g. Name "Sales" gives "Sales / " followed by
            // the enum name, while other types give just "Sales".
            if (Type == ReportTypeEnum.Invoice)
                return String.Format("{0} / {1}", Name, PaperKind.ToString());
            else
                return String.Format("{0}", Name);
        }

        public System.Drawing.Image GetThumbnailImage()
        {
            // A missing thumbnail yields null instead of an exception.
            if (Thumbnail != null)
            {
                using (var ms = new MemoryStream(Thumbnail))
                {
                    return System.Drawing.Image.FromStream(ms);
                }
            }
            else
                return null;
        }
        #region ReportResources

        /// <summary>
        /// Parsed form of Resources; null means not parsed yet or nothing stored.
        /// </summary>
        List<ReportResource> _resources { get; set; }

        public ReportResource GetResourcesForCulture(string culturename)
        {
            // GetResources falls back to the whole list when the culture has no entry, so this can
            // return another culture's entry.
            var rs = GetResources(culturename);
            if (rs != null)
                return rs.FirstOrDefault();
            else
                return null;
        }

        /// <summary>
        /// With no culture name it returns every entry. With a recognised name it returns a
        /// one-item list for that culture, or the whole list if that culture has no entry. An
        /// unrecognised name returns null.
        /// </summary>
        public List<ReportResource> GetResources(string culturename = null)
        {
            CultureNamesEnum? cname = null;
            if (culturename != null)
            {
                cname = GetCultureName(culturename);
                if (cname == null)
                    return null;
            }

            // Checked before the cache, so empty Resources gives null even if a list was cached
            // earlier.
            if (String.IsNullOrWhiteSpace(Resources))
                return null;

            // Deserialised once; later calls reuse the list without re-reading Resources.
            if (_resources == null)
                _resources = JsonConvert.DeserializeObject<List<ReportResource>>(Resources);

            if (_resources != null && cname != null)
            {
                var ri = _resources.FirstOrDefault(p => p.CultureName == cname);
                if (ri != null)
                    return new List<ReportResource>() { ri };
            }
            return  _resources;

        }

        public bool IsSimilar(ReportPaperKindEnum other)
        {
            if (PaperKind == other) return true;

            // Any mismatch involving a receipt kind is dissimilar, e.g. Receipt80mm against
            // Receipt40mm gives false; all other unequal kinds count as similar.
            if (new[]{PaperKind,other}.Contains(ReportPaperKindEnum.Receipt80mm))
            {
                return false;
            }

            if(new[]{PaperKind,other}.Contains(ReportPaperKindEnum.Receipt40mm))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false only for an unrecognised culture name; otherwise it replaces or adds that
        /// culture's captions.
        /// </summary>
        public bool SetResourcesForCulture(string culturename, Dictionary<string, string> new_captions)
        {
            CultureNamesEnum? cname = GetCultureName(culturename);
            if (cname == null)
                return false;

            // Loads existing entries first so captions of other cultures survive the rewrite.
            if (_resources == null)
                _resources = GetResources();

            if (_resources == null)
                _resources = new List<ReportResource>();

            var ri = _resources.FirstOrDefault(p => p.CultureName == cname);

            // Removing the old entry keeps at most one entry per culture.
            if (ri != null)
                _resources.Remove(ri);

            var rfc = new ReportResource()
            {
                CultureName = cname.Value,
                Captions = new_captions
            };
            _resources.Add(rfc);

            // Writes the list back so the change reaches the persisted Resources field.
            this.Resources = JsonConvert.SerializeObject(_resources);

            return true;
        }

        internal void DeleteResources()
        {
            this.Resources = null;
        }

        internal IEnumerable<string> GetAvailableCultureNames()
        {
            // Reassigns the cache, so an empty Resources leaves it null and the method returns
            // null; otherwise it yields the enum names of the stored cultures.
            _resources = GetResources();

            if (_resources != null)
                return _resources.Select(p=>p.CultureName.ToString());
            else
                return null;
        }


        #endregion
    }
}
