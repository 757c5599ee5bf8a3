/*
 * Holds status details for an action: short description, mark with optional date, status, numeric
 * code, attached data and a B2G flag.
 */
using tornevo.Core.API.Utils.Extensions;
using System;

namespace tornevo.Core.API
{
    public struct ActionStatusDetails
    {
        public string shortdesc { get; set; }
        public string mark { get; set; }
        public DateTime? markdate { get; set; }
        public ORM.Model.myDATA.MyDataActionRequired status { get; set; }
        public int code { get; set; }
        public object data { get; internal set; }
        public bool isb2g { get; set; }
    }
}
