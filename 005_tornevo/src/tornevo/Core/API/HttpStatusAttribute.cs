/*
 * Declares an attribute holding a description and the HTTP methods it applies to, all methods by
 * default, plus a string-keyed dictionary of object values.
 */
namespace tornevo.Core.API
{
    using tornevo.Core.ORM.Model.Attributes;
    using System.Collections.Generic;

    public partial class HttpStatusAttribute : CommonAttribute
    {
        public HttpMethods Methods { get; }
        public HttpStatusAttribute(string description = null, HttpMethods methods = HttpMethods.ALL) : base(description)
        {
            this.Methods = methods;
        }
    }

    public class ArgumentsAsString : Dictionary<string, object>
    {
    }
}
