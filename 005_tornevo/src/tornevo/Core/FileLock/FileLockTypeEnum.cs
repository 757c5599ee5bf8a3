/*
 * Kinds of file lock. Global is 0 and Owner is 1, then implicit numbering makes CheckSqlServer 2
 * and Login 3.
 */
namespace tornevo.Core.FileLock;

public enum FileLockTypeEnum
{
    Global = 0,
    Owner = 1,
    CheckSqlServer,
    Login,
}
