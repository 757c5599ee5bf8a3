namespace tornevo.Core.ORM.Model.myDATA
{
    public partial class InvoiceRowTypeObject
    {
        /// <summary>
        /// The caption of a line property shown in the myDATA document views, with the name of the
        /// property it belongs to.
        /// </summary>
        [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
        public class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
            public DescriptionAttribute(string description, string name = null) : base(description)
            {
                Name = name;
            }

            public DescriptionAttribute(int descriptionId, string name = null) : this(descriptionId.ToString(), name)
            {
            }

            public string Name { get; }
        }
    }
}
