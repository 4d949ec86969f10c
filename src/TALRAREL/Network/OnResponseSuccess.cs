/*
 * Declares the callback that receives a successful network response's JSON data as a token.
 */
using Newtonsoft.Json.Linq;

namespace TALRAREL.Network
{
	public delegate void OnResponseSuccess(JToken nData);
}
