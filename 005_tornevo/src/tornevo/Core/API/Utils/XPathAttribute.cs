/*
 * An attribute carrying an XPath name and an optional control type, which XPathFormat reads from
 * the XNode and XAttr enum members.
 */
using System;

namespace tornevo.Core.API.Utils
{
    public class XPathAttribute: Attribute
    {
        public XPathAttribute() { }
        public XPathAttribute(string name) : this() { Name = name; }
        public XPathAttribute(string name, string controltype) : this(name)
        {
            Controltype = controltype;
        }
        public string Name { get; }
        public string Controltype { get; }
    }
}
