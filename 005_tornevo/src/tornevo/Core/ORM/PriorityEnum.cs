/*
 * Priority markers: Default is 0, DisabledForUse is -10 and None is -99, none of them positive.
 */
namespace tornevo.Core.ORM;

public enum PriorityEnum
{
    Default        = 0,
    DisabledForUse = -10,
    None           = -99
}
