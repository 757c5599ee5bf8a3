/*
 * A record that can be a user favourite, with code, favourite and enabled fields and an
 * AllowUserFavourite check.
 */
namespace tornevo.Core.ORM.Model;
using API;

public interface IUserFavourite
{
	int Code            { get; set; }
	int UserFavourite   { get; set; }
	bool Enabled         { get; set; }

	Result AllowUserFavourite();
}
