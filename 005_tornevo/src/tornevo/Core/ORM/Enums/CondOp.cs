/*
 * Joins conditions: And is 1 (written in hex), Or is 10 and NoOp is 20.
 */
namespace tornevo.Core.ORM.Enums;

public enum CondOp
{
    And = 0x0001,
    Or = 10,
    NoOp = 20
}
