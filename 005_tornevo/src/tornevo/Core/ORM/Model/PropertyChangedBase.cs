/*
 * Provides a PropertyChanged event for subclasses to raise from their property setters.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace tornevo.Core.ORM.Model
{
    public class PropertyChangedBase
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name. With no subscribers, nothing is
        /// raised.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }
}
