/*
 * Base class attribute that records where a model's data lives: source, name, kind, readiness and
 * serialization options. Database, API and file attributes derive from it. It extends
 * DescriptionAttribute so GetDescription can fall back to the description value.
 */
using System;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ClassDatasourceAttribute : System.ComponentModel.DescriptionAttribute
    {
        public ClassDatasourceAttribute(string dataSource, string name, DataSourceKind dataSourceKind, bool isready, SerializationOptions? options = null)
        {
            DataSourceKind = dataSourceKind;
            DataSource = dataSource;
            Name = name;
            IsApiProviderReady = isready;
            // Null options become SerializationOptions.None, so Options is never left unset.
            Options = options ?? SerializationOptions.None;
        }

        /// <summary>
        /// Api request targets, ex: AUTH | EXTENDS_OBJECT_MTM | EXTENDS_OBJECT_ASSOCIATION
        /// </summary>
        public SerializationOptions Options { get; set; }
        public string DataSource { get; set; }
        public string Name { get; set; }
        public bool IsApiProviderReady { get; set; }
        /// <summary>
        /// Fixed by the constructor; it has no setter.
        /// </summary>
        public DataSourceKind DataSourceKind { get; }

        /// <summary>
        /// No setter here, so it is null unless a subclass overrides it.
        /// </summary>
        public virtual string Title { get; }
        public string ShortDescription { get; protected set; }

        /// <summary>
        /// Prefers ShortDescription and falls back to DescriptionAttribute's DescriptionValue when
        /// it is null.
        /// </summary>
        public string GetDescription() => ShortDescription ?? DescriptionValue;
    }
}
