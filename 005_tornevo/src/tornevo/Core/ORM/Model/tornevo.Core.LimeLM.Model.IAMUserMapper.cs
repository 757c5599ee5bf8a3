/*
 * Loads a list of IAMUser objects from a JSON file through the inherited ORMListObject, passing
 * this instance as the mapper.
 */
namespace tornevo.Core.ORM.Model
{
    using System.Collections.Generic;
    using tornevo.Core.API;

    public class IAMUserMapper : JsonMapper
    {
        public Dictionary<int, ProductKey> ProductKeys { get; set; }
        public Result<IEnumerable<IAMUser>> GetIAMUsers(string jsonfilename)
        {
            var _res = ORMListObject<IAMUser, JsonMapper>(jsonfilename, this);
            return _res;
        }
    }
}
