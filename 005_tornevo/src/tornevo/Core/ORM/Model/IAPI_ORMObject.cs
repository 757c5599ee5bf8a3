/*
 * An ORM object that loads its children through the API, with a flag for on-demand loading.
 */
namespace tornevo.Core.ORM.Model;

public interface IAPI_ORMObject
{
	void LoadChildren_API(bool ondemand);
}
