/*
 * Holds captions for one culture, keyed by uid. GetCaption returns the matching caption, or null
 * when the uid is absent.
 */
using System.Collections.Generic;

namespace tornevo.Core.ORM.Model
{
    public class ReportResource
    {
        public CultureNamesEnum CultureName { get; set; }
        public Dictionary<string, string> Captions { get; set; }

        public string GetCaption(string uid)
        {
            if (Captions.ContainsKey(uid)) return Captions[uid];
            else return null;
        }
    }
}
