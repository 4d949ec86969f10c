/*
 * Declares a success callback that receives the JSON data together with one extra integer
 * argument.
 */
using Newtonsoft.Json.Linq;

namespace TALRAREL.Network
{
	public delegate void OnResponseSuccessT1(JToken nData, int parameter);
}
