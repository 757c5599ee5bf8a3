/*
 * Identifies payment terminal models by sparse values, grouped in tens per model family; Other is
 * -1 and Unspecified, the default, is 0.
 */
namespace tornevo.Core.ORM.Enums;

public enum POSTerminalModel
{
  Other = -1,
  Unspecified = 0,
  ICT_220 = 10,
  ICT_250 = 11,
  DESK_2600 = 20,
  DESK_3200 = 21,
  DESK_3500 = 22,
  LANE_3000 = 30,
  IWL_220 = 40,
  IWL_250 = 41,
  MOVE_2500 = 50,
  MOVE_2600 = 51,
  AXIUM_DX4000 = 60,
  AXIUM_DX8000 = 61,
  VX675 = 70,
  TAP_ON_MOBILE = 100,
  SOFTPOS_GENERIC = 200,
}
