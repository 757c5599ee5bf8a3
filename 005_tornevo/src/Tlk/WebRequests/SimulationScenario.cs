/*
 * Names the simulated web request outcomes: none, connectivity failure or server error.
 */
namespace Tlk.WebRequests;

public enum SimulationScenario
{
	None,

	ConnectivityFailure,

	// 2. Server error
	ServerError
}
