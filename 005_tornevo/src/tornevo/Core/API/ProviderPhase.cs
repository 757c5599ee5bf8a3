/*
 * Ordered phases: negative values come before Normal at zero, spaced in steps of ten.
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.API;
public enum ProviderPhase
{
	Validations = -20,
	InitialPhase = -10,
	Normal = 0,
	FinalPhase = 10
}
