using tornevo.Core.ORM.Model;

namespace DaltaVio
{
    /// <summary>
    /// Binds the generic base to the owner's Options, for the options form.
    /// </summary>
    public class MyUserControlOwner : MyUserControl<Options>
    {
        public MyUserControlOwner() : base()
        {
        }
    }
}
