/*
 * Describes a named data source with its kind, connection string, extra properties and last-update
 * stamp. InMemory and FileStore build a new instance on every access.
 */
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;

namespace Tlk.API.Licensing
{
    public class StoreDatasource
    {
        public static StoreDatasource InMemory => new StoreDatasource("In Memory", DataSourceKind.InMemory);
        public static StoreDatasource FileStore => new StoreDatasource("In Filesystem", DataSourceKind.File);

        public string Name { get; set; }
        public string ConnectionString { get; set; }
        public DataSourceKind Type { get; set; }
        public Dictionary<string, string> AdditionalProperties { get; set; }
        public DateTime LastUpdated { get; set; }
        public string LastUpdatedBy { get; set; }
        
        // Parameterless constructor for serialization
        public StoreDatasource()
        {
            AdditionalProperties = new Dictionary<string, string>();
            LastUpdated = DateTime.Now;
        }
        
        /// <summary>
        /// Unlike the parameterless constructor, this one leaves AdditionalProperties null and
        /// LastUpdated at its default; a null type becomes the enum's default value.
        /// </summary>
        public StoreDatasource(string name, DataSourceKind? type = null)
        {
            Name = name;
            Type = type.GetValueOrDefault();
        }

        /// <summary>
        /// Both a name and a connection string are required, so the InMemory and FileStore presets
        /// report invalid until a connection string is set.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(ConnectionString);
        }
    }
}
