/*
 * Marks a class as file-backed and always ready; the name defaults to dataSource when omitted.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils;
using System;

namespace tornevo.Core.ORM.Model
{
    [AttributeUsage(AttributeTargets.Class)]
    public class FileClassAtrribute : ClassDatasourceAttribute
    {
        public FileClassAtrribute(string dataSource = null, string name = null) : base(dataSource, name ?? dataSource, DataSourceKind.File, true)
        {
        }
    }
}
