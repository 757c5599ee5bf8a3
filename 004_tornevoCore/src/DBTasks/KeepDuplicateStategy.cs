/*
 * Duplicate-keeping rule: None (0, the default) or Oldest (1).
 */
namespace tornevo.Core.DBTasks;
 
public enum KeepDuplicateStategy
{
    None,
    Oldest
}
