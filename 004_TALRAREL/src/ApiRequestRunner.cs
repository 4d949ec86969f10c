using TALRAREL.Network;
using System.Collections;
using TALRAREL;
using UnityEngine;
using TALRAREL.Data;
using App.Resources;

/// <summary>
/// Static coroutine helpers that post form requests to the API server; callers must run them with
/// StartCoroutine, since nothing is sent until iteration starts.
/// </summary>
public class ApiRequestRunner:MonoBehaviour
{
    public static IEnumerator FetchWithIntPair(int firstValueP, int secondValueP, OnResponseSuccess onSuccessP)
    {
        // The server and path are looked up on each call, so a changed API server entry applies to
        // the next request.
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).GetPath(StringTable.GetIntPairPath()))
            .AddFormParam(StringTable.GetFirstKey(), firstValueP)
            .AddFormParam(StringTable.GetSecondKey(), secondValueP)
            .Complete();

        // Yielding the send keeps this coroutine alive until the reply has been handed to
        // onSuccessP.
        yield return NetworkClient.Send(request, onSuccessP);
    }

    public static IEnumerator FetchWithInt(int valueP, OnResponseSuccess onSuccessP)
    {
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).GetPath(StringTable.GetIntPath()))
            .AddFormParam(StringTable.GetFirstKey(), valueP)
            .Complete();

        yield return NetworkClient.Send(request, onSuccessP);
    }
}
