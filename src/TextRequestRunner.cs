/*
 * Coroutines that post a text value and a boolean to different API paths and hand the reply to
 * NetworkClient.Send. Every method builds the same form: the text under the first StringTable key
 * and the flag under the second. Only the target path and the callbacks differ, so keep the field
 * layout in step across methods when the server contract changes. Callers start the returned
 * enumerator as a coroutine.
 */
using System.Collections;
using TALRAREL.Data;
using TALRAREL.Network;
using UnityEngine.Events;
using App.Resources;

public class TextRequestRunner
{
    /// <summary>
    /// onCompleteP is optional and defaults to null, so callers that need no completion step can
    /// omit it.
    /// </summary>
    public static IEnumerator FetchWithCallback(string textP, bool flagP, OnResponseSuccess onSuccessP, UnityAction onCompleteP=null)
    {
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetCallbackPath()))
            .AddIntField(StringTable.GetSecondKey(), flagP?1:0)
            .AddStringField(StringTable.GetFirstKey(), textP)
            .AsPost();

        yield return NetworkClient.Send(request, onSuccessP);
        // This runs only after the yielded Send has finished. The null-conditional call makes the
        // completion step a no-op when no callback was passed.
        onCompleteP?.Invoke();
    }

    public static IEnumerator FetchTextFlag(string textP, bool flagP, OnResponseSuccess onSuccessP)
    {
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetTextFlagPath()))
            .AddIntField(StringTable.GetSecondKey(), flagP?1:0)
            .AddStringField(StringTable.GetFirstKey(), textP)
            .AsPost();

        yield return NetworkClient.Send(request, onSuccessP);
    }

    public static IEnumerator FetchFlagText(string textP, bool flagP, OnResponseSuccess onSuccessP)
    {
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetFlagTextPath()))
            .AddIntField(StringTable.GetSecondKey(), flagP?1:0)
            .AddStringField(StringTable.GetFirstKey(), textP)
            .AsPost();

        yield return NetworkClient.Send(request, onSuccessP);
    }

    public static IEnumerator FetchWithError(string textP, bool flagP, OnResponseSuccess onSuccessP,OnResponseError onErrorp)
    {
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetErrorPath()))
            .AddIntField(StringTable.GetSecondKey(), flagP?1:0)
            .AddStringField(StringTable.GetFirstKey(), textP)
            .AsPost();

        // This is the only method in the file that passes an error callback to Send.
        yield return NetworkClient.Send(request, onSuccessP, onErrorp);
    }

    public static IEnumerator FetchStringFlag(string textP, bool flagP, OnResponseSuccess onSuccessP)
    {
        var request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetStringFlagPath()))
            .AddIntField(StringTable.GetSecondKey(), flagP?1:0)
            .AddStringField(StringTable.GetFirstKey(), textP)
            .AsPost();

        yield return NetworkClient.Send(request, onSuccessP);
    }
}
