/*
 * Declares the callback that receives the error symbol of a failed network response.
 */
using TALRAREL.Data;

namespace TALRAREL.Network
{
	public delegate void OnResponseError(eErrorSymbol errorSymbol);
}
