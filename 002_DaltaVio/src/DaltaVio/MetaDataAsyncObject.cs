/*
 * Plain property bag for opening a screen: the control type, target container, prefilled values
 * and constructor arguments, plus the created control, its host, tab type and a timestamp.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DaltaVio
{
    class MetaDataAsyncObject
    {
        public Type uc { get; set; }
        public UserContainer container { get; set; }
        public Dictionary<string, object> prefilled { get; set; }
        public object[] args { get; set; }
        public MyUserControl form { get; set; }

        public Control userControlContainer { get; set; }
        public DateTime time1 { get; set; }
        public TabTypeEnum tabtype { get; set; }
    }
}
