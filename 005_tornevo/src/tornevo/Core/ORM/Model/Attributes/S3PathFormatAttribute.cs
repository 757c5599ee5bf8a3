/*
 * Holds two format strings for a field, a named form and a numbered form, both set once in the
 * constructor. Format returns the numbered form.
 */
using System;

namespace tornevo.Core.ORM.Model.Attributes;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public sealed class S3PathFormatAttribute: Attribute
{
    public string FormatNamed { get; }   
    public string FormatNumbered { get; }   
    public string Format => this.FormatNumbered;

    public S3PathFormatAttribute(string formatNamed, string formatNumbered)
    {
        this.FormatNamed = formatNamed;
        this.FormatNumbered = formatNumbered;
    }
}
