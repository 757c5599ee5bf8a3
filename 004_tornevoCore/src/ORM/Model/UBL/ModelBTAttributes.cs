/*
 * Attribute that tags fields, properties, classes or parameters with a mandatory flag, a
 * description and BT values; both BT constructors chain through the two-argument one.
 */
using System;

namespace tornevo.Core.ORM.Model.UBL
{

    /// <summary>
    /// UBL Element Documentation Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Parameter, Inherited = true)]
    public class ModelBTAttributes : ModelAttributesAPI
    {
        /// <summary>
        /// Used alone, this constructor leaves Bt null.
        /// </summary>
        public ModelBTAttributes(bool mandatory, string description)
            : base(null)
        {
            DescriptionValue = description;
            Mandatory = mandatory;
        }
        public ModelBTAttributes(bool mandatory, BT[] multiple, string description)
            : this(mandatory, description)
        {
            Bt = multiple;
        }

       
        public ModelBTAttributes(bool mandatory, BT ubl, string description)
            : this(mandatory, description)
        {
            // A single BT becomes a one-element array, so readers handle Bt one way.
            Bt = new BT[] { ubl };
        }
        public bool Mandatory { get; }
        public BT[] Bt { get; }
    }
}
