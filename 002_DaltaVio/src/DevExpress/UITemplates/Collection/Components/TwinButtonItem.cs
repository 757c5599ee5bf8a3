/*
 * Defines the "twin-button-item" HTML element for DevExpress HTML templates. When attached, it
 * fills itself from a named template and tags its parent's class with a size suffix. A click
 * becomes a non-bubbling "item-click" event. The parent's class as first seen is kept, so each
 * size change rebuilds the class from it instead of stacking suffixes.
 */
using DevExpress.Utils;
using DevExpress.Utils.Html;
using System;
using tornevo.Core.ORM.Model.myDATA.UBL;

namespace DevExpress.UITemplates.Collection.Components
{
    public sealed class TwinButtonItem : DxHtmlComponent
    {
        public enum Size {
            Small = -1,
            Default = 0,
            Large = 1,
        }
        string originalParentClassName;
        public static void Register() {
            DxHtmlDocument.Define<TwinButtonItem>("twin-button-item");
        }
        /// <summary>
        /// Walks up from the element's parent to the nearest twin-button-item ancestor and reports
        /// whether that ancestor is buttonElement; with no such ancestor the result is false.
        /// </summary>
        public static bool IsButtonElement(DxHtmlElementBase element, DxHtmlElementBase buttonElement) {
            DxHtmlElement itemElement = element.ParentElement;
            while(itemElement != null) {
                if(itemElement.TagName == "twin-button-item")
                    return buttonElement == itemElement;
                itemElement = itemElement.ParentElement;
            }
            return false;
        }
        public string Template { get { return GetAttribute("Template") as string ?? string.Empty; } }
        /// <summary>
        /// Accepts an int (cast directly), a case-insensitive name such as "large", or a Size
        /// value; anything else, including a missing attribute, yields null.
        /// </summary>
        public Size? ItemSize {
            get {
                object itemSizeAttributeValue = GetAttribute("ItemSize");
                if(itemSizeAttributeValue is int)
                    return (Size)(int)itemSizeAttributeValue;
                if(itemSizeAttributeValue is string) {
                    if(string.Equals((string)itemSizeAttributeValue, nameof(Size.Small), StringComparison.OrdinalIgnoreCase))
                        return Size.Small;
                    if(string.Equals((string)itemSizeAttributeValue, nameof(Size.Default), StringComparison.OrdinalIgnoreCase))
                        return Size.Default;
                    if(string.Equals((string)itemSizeAttributeValue, nameof(Size.Large), StringComparison.OrdinalIgnoreCase))
                        return Size.Large;
                  }
                return itemSizeAttributeValue is Size ? (Size?)itemSizeAttributeValue : null;
            }
        }
        /// <summary>
        /// A Template change rebuilds the children; an ItemSize change only recomputes the parent's
        /// class.
        /// </summary>
        public override void AttributeChangedCallback(string attributeName) {
            base.AttributeChangedCallback(attributeName);
            if(string.Equals(attributeName, "Template", StringComparison.OrdinalIgnoreCase))
                Reset();
            else if(string.Equals(attributeName, "ItemSize", StringComparison.OrdinalIgnoreCase))
                EnsureItemSize(originalParentClassName);
        }
        public override void ConnectedCallback() {
            base.ConnectedCallback();
            AddEventListener("mouseup", OnItemMouseUp);
            SetAttribute("self", this);
            EnsureTemplate();
            // The parent's class is captured before it is first changed, so later size updates
            // start from the unmodified value.
            EnsureItemSize(originalParentClassName = Element.ParentElement.ClassName);
        }
        public override void DisconnectedCallback() {
            RemoveEventListener("mouseup", OnItemMouseUp);
            base.DisconnectedCallback();
        }
        public void Reset() {
            ClearChildren();
            EnsureTemplate();
            EnsureItemSize(originalParentClassName);
        }
        void EnsureTemplate() {
            string template = GetAttribute("Template") as string;
            if(!string.IsNullOrEmpty(template)) {
                // The named template is looked up from the root element and deep-cloned, so each
                // item gets its own copy of the nodes.
                DxHtmlDocumentFragment fragment = Element.RootElement.FindTemplate(template);
                if(fragment != null)
                    AppendChild(fragment.CloneNode(true));
            }
            if (string.IsNullOrEmpty(Element.ClassName))
                Element.ClassName = "twin-button-item";
        }
        void EnsureItemSize(string parentClassName) {
            Element.ParentElement.ClassName = CalcClassName(parentClassName, ItemSize);
        }
        static string CalcClassName(string className, Size? size) {
            // A null size counts as Default; for example, parent class "bar" with ItemSize "Small"
            // becomes "bar small", and with no size it becomes "bar default".
            return className + " " + size.GetValueOrDefault().ToString().ToLowerInvariant();
        }
        void OnItemMouseUp(DxHtmlElementEventArgs args) {
            DxHtmlElementMouseEventArgs mouseEventArgs = args as DxHtmlElementMouseEventArgs;
            // Only clicks count, and a click whose mouse arguments are already marked handled is
            // ignored.
            if(mouseEventArgs != null && mouseEventArgs.IsClick) {
                DXMouseEventArgs dxMouseEventArgs = mouseEventArgs.MouseArgs as DXMouseEventArgs;
                if(dxMouseEventArgs != null && dxMouseEventArgs.Handled)
                    return;
                OnItemClick(args);
            }
        }
        void OnItemClick(DxHtmlElementEventArgs args) {
            DispatchEvent("item-click", args);
            // Stops the click from bubbling further and from raising the owner control's own
            // event.
            args.CancelBubble = true;
            args.SuppressOwnerEvent = true;
        }
    }
}
