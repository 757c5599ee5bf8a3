/*
 * Attribute that attaches a short description string to the code element it marks.
 */
using System;

namespace tornevo.Core
{
    public class ShortDescriptionAttribute : Attribute
    {
        public ShortDescriptionAttribute(string shortdescription)
        {
            this.ShortDescription = shortdescription;
        }
        public string ShortDescription { get; set; }
    }
}
