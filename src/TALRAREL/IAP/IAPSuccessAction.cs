/*
 * Declares the callback for a successful purchase, which receives the purchase's JSON data as a
 * token.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace TALRAREL.IAP
{
	public delegate void IAPSuccessAction(JToken data);
}
