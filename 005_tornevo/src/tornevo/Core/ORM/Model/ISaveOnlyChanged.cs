/*
 * Saves changes and returns a DataChange. All four parameters are optional, with false or null
 * defaults.
 */
namespace tornevo.Core.ORM.Model;
using API;

public interface ISaveOnlyChanged {
	DataChange SaveChanges(bool customfieldsonly = false, bool donttouch = false, bool forceInsert = false, String cstring = null);
}
