/*
 * Combinable data source flags with one bit per kind. All ORs the five bits: 1 + 2 + 4 + 8 + 16 =
 * 31.
 */
namespace tornevo.Core.ORM.Model;

[Flags]
public enum DataSourceKind
{
    Unknown = 0,
    Database = 1 << 0,
    File = 1 << 1,
    API = 1 << 2,
    InMemory = 1 << 3,
    Environment = 1 << 4,
    All = Database | File | API | InMemory | Environment
}
