using System.Collections;
using System.Collections.Generic;
using System.IO;
using App.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.Networking;

namespace TALRAREL.Network
{
	/// <summary>
	/// Runs the web request coroutines of the game. The boot creates one and keeps it with
	/// DontDestroyOnLoad; Awake makes it <see cref="sa"/>, so every routine started here outlives
	/// scene changes. The start methods (Run and the names its callers use) run a routine on it,
	/// the send methods (Send and its names) are the routines that carry one request, and the error
	/// methods (ShowWebErrorMsg and its names) show the shared web error dialog.
	/// <para>
	/// Reply envelope. Every API reply body is one JSON object:
	/// <c>{"code": &lt;int eErrorSymbol, 0 = SUCCESS&gt;, "data": &lt;payload, any JSON, may be null&gt;}</c>.
	/// code 0 calls the success callback with the "data" token (C# null when "data" is absent or
	/// JSON null); any other code calls the error callback with (eErrorSymbol)code. Local codes:
	/// no answer → NETWORKERROR (-2), HTTP status of 400 or more → HTTPERROR (-1), a body that is
	/// not such an object or has no integer "code" → JSONPARSEERROR (-3). A null error callback
	/// means the default display (<see cref="ShowWebErrorMsg"/>) runs.
	/// </para>
	/// </summary>
	public class NetworkClient : MonoBehaviour
	{
		/// <summary>
		/// Field names of the reply envelope. They are the wire contract with the web server, not
		/// texts of the game.
		/// </summary>
		public const string ReplyCodeKey = "code";
		public const string ReplyDataKey = "data";

		public static NetworkClient sa;

		/// <summary>
		/// Same instance as sa, under the name the lobby panels use.
		/// </summary>
		public static NetworkClient Events
		{
			get { return sa; }
		}

		// Handlers of the server-driven UI events, cleared on every scene change.
		private readonly Dictionary<eTREvent, OnResponseSuccess> handlers = new Dictionary<eTREvent, OnResponseSuccess>();

		private void Awake()
		{
			sa = this;
		}

		private void OnDestroy()
		{
			if (sa == this)
				sa = null;
		}

		#region Server-driven UI events
		/// <summary>
		/// Adds a handler for one event; several handlers of one event all run.
		/// </summary>
		public void HandleEvent(eTREvent evt, OnResponseSuccess handler)
		{
			OnResponseSuccess current;
			handlers.TryGetValue(evt, out current);
			handlers[evt] = current + handler;
		}

		/// <summary>
		/// Drops every handler. SceneLoader calls it before each scene change, so the handlers of
		/// the old scene's panels do not outlive them.
		/// </summary>
		public void ClearHandlers()
		{
			handlers.Clear();
		}
		#endregion

		#region Start a routine
		/// <summary>
		/// Starts a request routine (RequestFactory, NetworkRoutines, TextRequestRunner, ImageCache...)
		/// on the runner, fire and forget.
		/// </summary>
		public static Coroutine Run(IEnumerator routine)
		{
			return sa.StartCoroutine(routine);
		}

		public static Coroutine Send(IEnumerator routine) { return Run(routine); }
		public static Coroutine SendHttpT2(IEnumerator routine) { return Run(routine); }
		public static Coroutine SendRequest(IEnumerator routine) { return Run(routine); }
		public static Coroutine SendPost(IEnumerator routine) { return Run(routine); }
		public static Coroutine SetRequest(IEnumerator routine) { return Run(routine); }
		public static Coroutine HttpMsgQueue(IEnumerator routine) { return Run(routine); }
		public static Coroutine HasReq(IEnumerator routine) { return Run(routine); }
		public static Coroutine setData(IEnumerator routine) { return Run(routine); }
		public static Coroutine SendPostRequest(IEnumerator routine) { return Run(routine); }
		public static Coroutine RunRoutine(IEnumerator routine) { return Run(routine); }
		// Its one caller hands it a request routine that has never run (a fresh RequestFactory
		// enumerator), so there is nothing to stop: it is sent like the others.
		public static Coroutine StopResumeCoroutine(IEnumerator routine) { return Run(routine); }
		#endregion

		#region Send one request
		/// <summary>
		/// Sends the request that cReq builds, waits for the reply and hands it on: the "data"
		/// token to cb on code 0, the error code to cbError otherwise (see the class comment for
		/// the envelope and the local codes). Yielded by the routine that built the request.
		/// </summary>
		public static IEnumerator Send(RequestBuilder cReq, OnResponseSuccess cb, OnResponseError cbError = null)
		{
			eErrorSymbol code;
			JToken data = null;

			using (UnityWebRequest www = cReq.BuildRequest())
			{
				yield return www.SendWebRequest();

				if (www.result == UnityWebRequest.Result.ConnectionError)
				{
					code = eErrorSymbol.NETWORKERROR;
				}
				else if (www.result == UnityWebRequest.Result.ProtocolError)
				{
					code = eErrorSymbol.HTTPERROR;
				}
				else
				{
					code = ReadReply(www.downloadHandler.text, out data);
				}
			}

			if (code != eErrorSymbol.SUCCESS)
			{
				if (cbError != null)
					cbError(code);
				else
					ShowWebErrorMsg(code);
				yield break;
			}

			if (cb != null)
				cb(data);
		}

		/// <summary>
		/// Reads the envelope. Returns its code, or JSONPARSEERROR when the body is not an object
		/// with an integer code; data gets the payload of a successful reply.
		/// </summary>
		private static eErrorSymbol ReadReply(string body, out JToken data)
		{
			data = null;
			JObject reply;
			try
			{
				// Date-like strings stay strings, so the payload reaches ToObject exactly as the
				// server wrote it (StartTime and the like are parsed by their readers).
				using (JsonTextReader reader = new JsonTextReader(new StringReader(body ?? string.Empty)))
				{
					reader.DateParseHandling = DateParseHandling.None;
					reply = JToken.ReadFrom(reader) as JObject;
				}
			}
			catch (JsonException)
			{
				return eErrorSymbol.JSONPARSEERROR;
			}
			if (reply == null)
				return eErrorSymbol.JSONPARSEERROR;

			JToken codeToken = reply[ReplyCodeKey];
			if (codeToken == null || codeToken.Type != JTokenType.Integer)
				return eErrorSymbol.JSONPARSEERROR;

			eErrorSymbol code = (eErrorSymbol)codeToken.Value<int>();
			if (code != eErrorSymbol.SUCCESS)
				return code;

			JToken payload = reply[ReplyDataKey];
			data = (payload == null || payload.Type == JTokenType.Null) ? null : payload;
			return code;
		}
		#endregion

		#region Show a web error
		/// <summary>
		/// The default error display: a one-button dialog with the web error text and the code.
		/// </summary>
		public static void ShowWebErrorMsg(eErrorSymbol code)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1,
				new DialogOptions(StringTable.GetWebErrorMessage() + ((int)code).ToString(), null, null, null));
		}

		public static void HandleError(eErrorSymbol code) { ShowWebErrorMsg(code); }
		public static void ShowError(eErrorSymbol code) { ShowWebErrorMsg(code); }
		public static void CallMG_ErrorWindow(eErrorSymbol code) { ShowWebErrorMsg(code); }
		#endregion
	}
}
