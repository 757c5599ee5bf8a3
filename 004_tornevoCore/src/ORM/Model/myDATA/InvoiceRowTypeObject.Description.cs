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
            public DescriptionAttribute(string description, string name = null, bool isVisible = true) : base(description)
            {
                Name = name;
                IsVisible = isVisible;
            }

            public DescriptionAttribute(int descriptionId, string name = null, bool isVisible = true) : this(descriptionId.ToString(), name, isVisible)
            {
            }

            public string Name { get; }

            /// <summary>
            /// False for helper columns that are not shown by default.
            /// </summary>
            public bool IsVisible { get; }
        }
    }
}
