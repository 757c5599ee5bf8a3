/*
 * UI automation element kinds and attributes, each tagged with XPath names for queries over an XML
 * tree of controls. Node members add a second, spaced lower-case form, and Any maps to the "*"
 * wildcard.
 */
namespace tornevo.Core.API.Utils
{
    public enum XNode
    {
        [XPath("*")]
        Any,
        [XPath("Window", "window")]
        Window,
        [XPath("Pane", "pane")]
        Pane,
        [XPath("Text", "text")]
        Text,
        [XPath("Button", "button")]
        Button,
        [XPath("ListItem", "list item")]
        ListItem,
        [XPath("Edit", "edit")]
        Edit,
        [XPath("ComboBox", "combo box")]
        ComboBox
    }

    public enum XAttr
    {
        [XPath("RuntimeId")]
        RuntimeId,
        [XPath("LocalizedControlType")]
        LocalizedControlType,
        [XPath("AutomationId")]
        AutomationId,
        [XPath("Name")]
        Name,
        [XPath("HelpText")]
        HelpText
    }

}
