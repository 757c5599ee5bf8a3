/*
 * Publishing target None (0, the default), B2B (1) or B2G (2).
 */
namespace tornevo.Core.API.mydata.Providers;
public enum PublishTypeEnum
{
    None,
    B2B,
    B2G
}
