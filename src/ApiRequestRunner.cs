/*
 * Coroutines that build POST requests for the server that Global_Data returns for ServerType.API,
 * putting integer arguments into form fields named by StringTable keys. Callers must run them, for
 * example with StartCoroutine. Each method yields NetworkClient.Send, which receives the success
 * callback.
 */
using TALRAREL.Network;
using System.Collections;
using TALRAREL;
using UnityEngine;
using TALRAREL.Data;
using App.Resources;

public class ApiRequestRunner:MonoBehaviour
{
    public static IEnumerator FetchWithIntPair(int firstValueP, int secondValueP, OnResponseSuccess onSuccessP)
    {
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetIntPairPath()))
            .AddIntField(StringTable.GetFirstKey(), firstValueP)
            .AddIntField(StringTable.GetSecondKey(), secondValueP)
            .AsPost();

        // The coroutine does not resume until the enumerator or yield instruction returned by Send
        // has finished, so callers can chain work after it.
        yield return NetworkClient.Send(request, onSuccessP);
    }

    public static IEnumerator FetchWithInt(int valueP, OnResponseSuccess onSuccessP)
    {
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetIntPath()))
            .AddIntField(StringTable.GetFirstKey(), valueP)
            .AsPost();

        yield return NetworkClient.Send(request, onSuccessP);
    }
}
