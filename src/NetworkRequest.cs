/*
 * Holds one request's url, response status, body and content type, plus its success and error
 * callbacks.
 */
using UnityEngine;
public class NetworkRequest
{
    public string Url;
    public int StatusCode;
    public string Body;
    public string ContentType;
    public TALRAREL.Network.OnResponseSuccess SuccessHandler;
    public TALRAREL.Network.OnResponseError ErrorHandler;

}
