/*
 * User account contract built on IDescription: contact details, names, a numeric id, an active
 * flag, and whether a secret is set.
 */
namespace tornevo.Core.DataTypes.Entities.Interfaces
{
    using tornevo.Core.ORM.Model;

    public interface IUserAccount : IDescription
    {
        bool UserHasSecret { get; set; }
        string UserEmail { get; set; }
        string UserPhoneNumber { get; set; }

        string UserFirstName { get; set; }
        string UserLastName { get; set; }
        int User_Id { get; set; }
        bool IsActive { get; set; }
    }
}
