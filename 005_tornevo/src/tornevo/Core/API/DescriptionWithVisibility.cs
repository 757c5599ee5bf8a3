using tornevo.Core.API.Utils;

namespace tornevo.Core.API
{
    /// <summary>
    /// Value type; its default is User visibility with no description, and a string converts to it
    /// as User.
    /// </summary>
    public struct DescriptionWithVisibility
    {
        public string Description { get; set; }
        public string Example { get; set; }
        public MessageVisibility Visibility { get; set; }

        public DescriptionWithVisibility() => 
            (Description, Visibility, Example) = (null, MessageVisibility.User, null);

        public DescriptionWithVisibility(string description, MessageVisibility visibility, string example = null) => 
            (Description, Visibility, Example) = (description, visibility, example);

        /// <summary>
        /// A default-constructed instance has a null Description, so this relies on IsEmpty
        /// accepting null.
        /// </summary>
        public bool IsEmpty() => Description.IsEmpty();

        public override string ToString() => Description;

        public static implicit operator string(DescriptionWithVisibility descVis) => descVis.Description;

        public static implicit operator DescriptionWithVisibility(string description) => 
            new DescriptionWithVisibility(description, MessageVisibility.User);

        /// <summary>
        /// Returns true o expected message visibility matches this message visibility.
        /// example: if expectedVisibility is MessageVisibility.User, it returns true
        /// only if the message visibility is MessageVisibility.User.
        /// If expectedVisibility is MessageVisibility.UserNotReady, it returns true
        /// only if the message visibility is MessageVisibility.User or MessageVisibility.UserNotReady.
        /// Otherwise, it will always return true.
        /// </summary>
        public bool ShouldShow(MessageVisibility expectedVisibility) 
        {
            // A stricter expected level shows fewer messages; any level other than these two shows
            // everything.
            if (expectedVisibility == MessageVisibility.User)
                return Visibility == MessageVisibility.User;
            else if (expectedVisibility == MessageVisibility.UserNotReady)
                return Visibility == MessageVisibility.User || Visibility == MessageVisibility.UserNotReady;
            else return true;
        }
    }

}
