/*
 * Holds an invoice list, an integer type and a caption as event data. The constructor takes
 * untyped objects and casts them, so callers must pass a List<Invoice> and a boxed int.
 */
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;

namespace DevExpress.MailClient.Win
{
    public class DataSourceChangedEventArgs : EventArgs
    {
        List<Invoice> list;
        int type;
        string caption;
        public DataSourceChangedEventArgs(object caption, object list, object type)
        {
            this.list = (List<Invoice>)list;
            this.type = (int)type;
            // string.Format turns a null caption into an empty string instead of null.
            this.caption = string.Format("{0}", caption);
        }
        public List<Invoice> List
        {
            get { return this.list; }
        }
        public int Type
        {
            get { return type; }
        }
        public string Caption
        {
            get { return caption; }
        }
    }
}
