/*
 * Direction of a parameter: OUT is 0, IN is 1 and INOUT is 2.
 */
namespace tornevo.Core.ORM.Model;

public enum ParameterModeEnum
{
    OUT = 0,
    IN = 1,
    INOUT = 2
}
