/*
 * Defines attributes that attach descriptive text to classes, enums, properties and fields: a long
 * description, a short description, other text, a symbol, a URL, an order and a visibility.
 * CommonAttribute is the base for most of them. It extends DescriptionAttribute, so the long text
 * is Description. Its constructors chain into the single-text constructor and fill the remaining
 * slots with fallbacks. GetCaption, Describe and GetOneDescription choose or join those texts.
 * Derived attributes reuse the base slots under other names: a file extension, a translated
 * message and an icon are stored as short description, short description and URL.
 * CommonKeySelectionsAttribute turns enum members tagged with console keys into a key-selection
 * dictionary.
 */
using System;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes;
using System.Collections.Generic;
using System.ComponentModel;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using tornevo.Core.Output;

// ReSharper disable once CheckNamespace
namespace tornevo.Core.ORM.Model.Attributes;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
public class CommonAttribute<T>: CommonAttribute
{
    /// <summary>
    /// Passing three strings to base selects the (desc, shortdesc, symbol) constructor, so a null
    /// symbol stays null instead of falling back to the short description.
    /// </summary>
    public CommonAttribute(string desc, string shortdesc, T commonObject, string symbol)
        : base(desc, shortdesc, symbol)
    {
        this.CommonObject = commonObject;
    }

    public T CommonObject { get; set; }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
public class CommonKeySelectionsAttribute: CommonAttribute
{
    /// <summary>
    /// base(desc, shortdesc) sets ShortDescription to desc when shortdesc is null, which is what
    /// the two-argument overload below relies on.
    /// </summary>
    public CommonKeySelectionsAttribute(string desc, string shortdesc, ConsoleKey key)
        : base(desc, shortdesc)
    {
        // The |= adds the IgnoreEnumIntValue flag and keeps any other flags already set.
        this.DescriptionStyle |= DescriptionStyles.IgnoreEnumIntValue;
        this.ConsoleKey = key;
    }

    public CommonKeySelectionsAttribute(string desc, ConsoleKey key) : this(desc, null, key) { }

    public ConsoleKey ConsoleKey { get; }

    /// <summary>
    /// Builds key info with no Shift, Alt or Control modifiers, but only when KeysUtils maps the
    /// key to a character. Otherwise the result carries an error and Object is not assigned here.
    /// </summary>
    public Result<ConsoleKeyInfo> GetConsoleKeyInfo()
    {
        Result<ConsoleKeyInfo> results = new ();
        
        if (KeysUtils.ConsoleKeyToChar(this.ConsoleKey) is char character )
            results.Object = new ConsoleKeyInfo(character, this.ConsoleKey, false, false, false);
        else
            results.AddError($"Invalid ConsoleKey. Cannot convert {this.ConsoleKey} to char.");
        
        return results;
    }

    /// <summary>
    /// Maps each enum member that carries this attribute to a one-element sequence holding its key
    /// info. The value read is the result's Object, whatever GetConsoleKeyInfo put there.
    /// </summary>
    public static Dict<T, IEnumerable<ConsoleKeyInfo>> ToSelections<T>()
        where T : Enum
    {
        var results = EnumUtils.GetAllEnumAttrs<T, CommonKeySelectionsAttribute>();
        
        var selections = new Dict<T, IEnumerable<ConsoleKeyInfo>>(results.ToDictionary(x => x.Item1,
                                                                                       x => new List<ConsoleKeyInfo> { x.Item2.GetConsoleKeyInfo().Object }.Cast<ConsoleKeyInfo>()));
        return selections;
    }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
public class InternalCommonAttribute: CommonAttribute
{
    /// <summary>
    /// The base constructor first sets Visibility to User, then this body overrides it to Internal.
    /// </summary>
    public InternalCommonAttribute(string desc, string shortdesc) : base(desc, shortdesc) => Visibility = MessageVisibility.Internal;
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
public class CommonAttribute: DescriptionAttribute, IGroupAttributeA
{
    public string? ShortDescription { get; protected set; }
    public string? OtherDescription { get; protected set; }

    public string? Example { get; set; }
    public MessageVisibility Visibility { get; set; }
    public string? Symbol { get; set; }
    /// <summary>
    /// Filled from the order or priority constructor arguments, otherwise it is 0.
    /// </summary>
    public int Order { get; protected set; }

    public string? Url { get; }

    /// <summary>
    /// Fallbacks chain as follows: a null shortdesc becomes Description, and then a null symbol
    /// becomes that short text. For example, ("Invoice", url: "x") ends with Description,
    /// ShortDescription and Symbol all equal to "Invoice".
    /// </summary>
    public CommonAttribute(string desc, string? shortdesc = null, string? symbol = null,string? url = null, int order = 0)
        : this(desc)
    {
        this.ShortDescription = shortdesc ?? this.Description;
        this.Symbol = symbol ?? this.ShortDescription;
        this.Url = url;
        this.Order = order;
    }

    /// <summary>
    /// Every other constructor here reaches this one, so Visibility starts as User unless a
    /// subclass changes it.
    /// </summary>
    public CommonAttribute(string desc) : base(desc) => this.Visibility = MessageVisibility.User;

    public CommonAttribute(string desc, string shortdesc)
        : this(desc) => this.ShortDescription = shortdesc ?? this.Description;

    /// <summary>
    /// this(desc, shortdesc, order) resolves to the int overload below, which stores order as
    /// Order.
    /// </summary>
    public CommonAttribute(string desc, string shortdesc, DescriptionStyles styles, int order)
        : this(desc, shortdesc, order) => this.DescriptionStyle = styles;

    public CommonAttribute(string desc, string shortdesc, int priority)
        : this(desc)
    {
        this.ShortDescription = shortdesc ?? this.Description;
        this.Order = priority;
    }

    /// <summary>
    /// Unlike the optional-parameter constructor, Symbol is stored exactly as given, including
    /// null.
    /// </summary>
    public CommonAttribute(string desc, string shortdesc, string symbol) : this(desc)
    {
        this.ShortDescription = shortdesc ?? this.Description;
        this.Symbol = symbol;
    }

    /// <summary>
    /// Chains to the (desc, shortdesc, symbol) overload, so the symbol keeps no fallback here
    /// either.
    /// </summary>
    public CommonAttribute(string desc, string shortdesc, string other, string? symbol = null)
        : this(desc, shortdesc, symbol) => this.OtherDescription = other;

    public DescriptionStyles DescriptionStyle { get; set; }

    public override string ToString() => this.Description;

    /// <summary>
    ///     A caption is a "human readable" identifiier that can be displayed in a UI.
    ///     The key difference that a caption is NOT unambiguous (e.g. key) BUT a description can be.
    /// </summary>
    public virtual string GetCaption(LangEnum lang = LangEnum.el)
    {
        // The single-text constructor leaves ShortDescription null, so the Greek caption can be
        // null. Any language other than el or en gets Description through ToString.
        if (lang == LangEnum.el) return this.ShortDescription;
        if (lang == LangEnum.en) return this.Description;
        return this.ToString();
    }

    /// <summary>
    /// Each text that IsEmpty reports as empty becomes null before the list is joined with the
    /// separator.
    /// </summary>
    public virtual string Describe(string separator = " / ")
        => new List<string>
        {
            !this.Description.IsEmpty() ? this.Description : null
            , !this.ShortDescription.IsEmpty() ? this.ShortDescription : null
            , !this.OtherDescription.IsEmpty() ? this.OtherDescription : null
            , !this.Symbol.IsEmpty() ? this.Symbol : null
            , !this.Url.IsEmpty() ? this.Url : null
        }.ToText(separator, true);

    internal DescriptionWithVisibility GetOneDescriptionWithVisibility()
    {
        var description = this.GetOneDescription();
        return new DescriptionWithVisibility(description, this.Visibility, this.Example);
    }

    internal string GetOneDescription()
    {
        // The UseDescription flag forces the long text. Without it, the short text wins and the
        // long text is used only when the short one is null.
        if (this.DescriptionStyle.HasFlag(DescriptionStyles.UseDescription))
            return this.Description;

        return this.ShortDescription ?? this.Description;
    }
}

/// <summary>
/// Each of these field attributes fixes an English description and a Greek short description
/// through the two-string constructor, so Symbol stays null.
/// </summary>
public class CommonFieldCreatedAttribute: CommonAttribute
{
    public CommonFieldCreatedAttribute() : base("Created at", "Ημερομηνία δημιουργίας") { }
}

public class CommonFieldUpdatedAttribute: CommonAttribute
{
    public CommonFieldUpdatedAttribute() : base("Updated at", "Ημερομηνία ενημέρωσης") { }
}

public class CommonFieldUserIdAttribute: CommonAttribute
{
    public CommonFieldUserIdAttribute() : base("User ID", "Κωδικός χρήστη") { }
}

public class CommonFieldCodeAttribute: CommonAttribute
{
    public CommonFieldCodeAttribute() : base("Record code", "Κωδικός εγγραφής") { }
}

public class CommonFieldVisibleAttribute: CommonAttribute
{
    public CommonFieldVisibleAttribute() : base("Visible record", "Ενεργή εγγραφή") { }
}

public class ImageFileAttribute: FileAttribute
{
    public ImageFileAttribute(string desc, string extension, string mediatype)
        : base(desc, extension, mediatype) { this.IsImage = true; }
}

public class FileAttribute: CommonAttribute
{
    /// <summary>
    /// The extension lives in the short-description slot. A null extension therefore reads back as
    /// the description.
    /// </summary>
    public string Extension => this.ShortDescription;

    public FileAttribute(string desc, string extension, string mediatype) : base(desc, extension) =>
        this.Mediatype = mediatype;

    public bool IsImage { get; set; }
    public string? Mediatype { get; }
}

public class ErrorMessagesAttribute: CommonAttribute
{
    /// <summary>
    /// The translated message is stored as the short description and the symbol is kept as given.
    /// </summary>
    public ErrorMessagesAttribute(string message, string messageTranslated, string errorCategory
                                  , string errorCode, string symbol) :
        base(message, messageTranslated, symbol)
    {
        this.ErrorCategory = errorCategory;
        this.ErrorCode = errorCode;
    }

    public string Message => this.Description;
    public string MessageTranslated => this.ShortDescription;
    public string ErrorCategory { get; }
    public string ErrorCode { get; }
}

/// <summary>
/// Derives from ShortDescriptionAttribute rather than CommonAttribute. The content type is stored
/// as its ShortDescription.
/// </summary>
public class DataFormatAttribute: ShortDescriptionAttribute
{
    public DataFormatAttribute(string formattype, string contenttype)
        : base(contenttype) => this.FormatType = formattype;

    public string ContentType => this.ShortDescription;

    public string FormatType { get; }
}

public class LogStatusAttribute: CommonAttribute
{
    /// <summary>
    /// The named url argument selects the optional-parameter constructor, so the icon is kept as
    /// Url and Symbol falls back to the short description.
    /// </summary>
    public LogStatusAttribute(string desc, string? shortdesc = null, DialogType dialogType = tornevo.Core.DialogType.None, string? icon = null) 
        : base(desc, shortdesc, url: icon)
    {
        DialogType = dialogType;
    }

    public string? Icon => this.Url;
    public DialogType? DialogType { get; }
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class SerializeEnumAttribute: DescriptionAttribute
{
    public SerializeEnumAttribute(string text) : base(text) { }
}

public class ShortDescriptionAttribute: Attribute
{
    public ShortDescriptionAttribute(string shortdescription) => this.ShortDescription = shortdescription;

    public string ShortDescription { get; set; }
}
