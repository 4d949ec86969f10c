/*
 * Sends form POST requests to game servers as Unity coroutines, handing each parsed JSON response
 * to a success callback and keeping shared state in Global_Data. Startup runs in order:
 * InitializeRoutine clears the stored servers and fetches a server list from a domain picked by
 * Global_Data.SavedIndex, and ApplyServerList turns that list into endpoints. CheckApiRoutine then
 * needs the API entry to fetch version data, which HandleVersionCheck turns into dialogs or a
 * VersionLoadSuccess event. Most other routines only add form fields and pass the caller's
 * callbacks through, and results reach the rest of the program as GlobalEventSystem events.
 */
using System;
using System.Collections;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Intro;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Stateless holder of static request coroutines and the private handlers they pass to
/// NetworkClient.
/// </summary>
public class NetworkRoutines{
	
	/// <summary>
	/// The URL is built from the API entry that ApplyServerList stores, so this and the other API
	/// routines belong after InitializeRoutine has finished; the callbacks go straight to
	/// NetworkClient and this routine never reads the response itself.
	/// </summary>
	public static IEnumerator SendTokenLookupRoutine(string token, OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mka()))
			.AddStringField(StringTable.mkb(), token).AsPost();
			
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	public static IEnumerator ExchangeTokenRoutine(string memberID, OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mkc()))
			.AddStringField(StringTable.lpj(), memberID).AsPost();
		
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	/// <summary>
	/// chipCount goes under the same key (mke) that SendConsentRoutine uses for age and the sign-up
	/// routines use for social.
	/// </summary>
	public static IEnumerator SendIdAndTokenRoutine(string memberID, int chipCount, OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mkd()))
			.AddIntField(StringTable.mke(), chipCount)
			.AddStringField(StringTable.mkf(), memberID).AsPost();
		
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	public static IEnumerator SendTokenRoutine(string memberID, OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mkg()))
			.AddStringField(StringTable.mkh(), memberID).AsPost();
		
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	public static IEnumerator SendTokenFieldRoutine(string token, OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mki()))
			.AddStringField(StringTable.mfl(), token).AsPost();
		
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	/// <summary>
	/// Same field key as SendTokenRoutine but a different endpoint (mld rather than mkg);
	/// RequestVerification calls this with Global_Data.ServerInfo.Tag.
	/// </summary>
	public static IEnumerator SendTokenOnlyRoutine(string memberID, OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mld()))
			.AddStringField(StringTable.mkh(), memberID).AsPost();
		
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	/// <summary>
	/// Each bool is sent as an int, e.g. push true and latePush false give miz=1 and mja=0; there
	/// is no error callback, so null is passed for it.
	/// </summary>
	public static IEnumerator SendConsentRoutine(string memberID, int age, bool push, bool latePush, OnResponseSuccess cb = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mle()))
			.AddStringField(StringTable.mkf(), memberID)
			.AddIntField(StringTable.mke(), age)
			.AddIntField(StringTable.miz(), push ? 1 : 0)
			.AddIntField(StringTable.mja(), latePush ? 1 : 0).AsPost();
		
		yield return NetworkClient.Send(cReq, cb, null);
	}
	
	
	/// <summary>
	/// cnt is the only field, sent under key mfn.
	/// </summary>
	public static IEnumerator SendIdRoutine(int cnt, OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mlf()))
			.AddIntField(StringTable.mfn(), cnt).AsPost();
		
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	/// <summary>
	/// The first six fields here match the first six of SignUpWithDetailsRoutine under the same
	/// keys.
	/// </summary>
	public static IEnumerator SignUpRoutine(string id, string pw, int social, string tel, bool push, bool latePush,
		OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mks()))
			.AddStringField(StringTable.mkf(), id)
			.AddStringField(StringTable.mkt(), pw)
			.AddIntField(StringTable.mke(), social)
			.AddStringField(StringTable.mku(), tel)
			.AddIntField(StringTable.miz(), push ? 1 : 0)
			.AddIntField(StringTable.mja(), latePush ? 1 : 0)
			.AsPost();
		
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	/// <summary>
	/// referrer goes under mfl, the key SendTokenFieldRoutine uses for its token.
	/// </summary>
	public static IEnumerator SignUpWithDetailsRoutine(string id, string pw, int social, string tel, bool push, bool latePush,
		string referrer, string nickname, string country, string language, string gender, string city,
		string address, int age, OnResponseSuccess cb = null, OnResponseError cbError = null){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mkv()))
			.AddStringField(StringTable.mkf(), id)
			.AddStringField(StringTable.mkt(), pw)
			.AddIntField(StringTable.mke(), social)
			.AddStringField(StringTable.mku(), tel)
			.AddStringField(StringTable.mkw(), nickname)
			.AddStringField(StringTable.mkx(), country)
			.AddStringField(StringTable.mky(), language)
			.AddStringField(StringTable.mfl(), referrer)
			.AddIntField(StringTable.miz(), push ? 1 : 0)
			.AddIntField(StringTable.mja(), latePush ? 1 : 0)
			.AddStringField(StringTable.mkz(), gender)
			.AddStringField(StringTable.mla(), city)
			.AddStringField(StringTable.mlb(), address)
			.AddIntField(StringTable.mlc(), age)
			.AsPost();
		
		yield return NetworkClient.Send(cReq, cb, cbError);
	}
	
	
	/// <summary>
	/// Sends no fields; HandlePingResponse copies the returned token into Global_Data.rak.
	/// </summary>
	public static IEnumerator PingRoutine(){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mkp()))
			.AsPost();

		yield return NetworkClient.Send(cReq, HandlePingResponse, null);
	}
	
	
	public static IEnumerator MaintenanceRoutine(){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mko()))
			.AsPost();

		yield return NetworkClient.Send(cReq, HandleMaintenanceResponse, null);
	}
	
	
	/// <summary>
	/// Sends Global_Data.rbe and discards whatever comes back through IgnoreResponse.
	/// </summary>
	public static IEnumerator LobbyLoginRoutine(){
		RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mkq()))
			.AddStringField(StringTable.mkr(), Global_Data.rbe).AsPost();

		yield return NetworkClient.Send(cReq, IgnoreResponse, null);
	}
	
	
	/// <summary>
	/// Makes no request; as with any C# iterator, the event fires only when the runner first
	/// advances the enumerator, not when the method is called.
	/// </summary>
	public static IEnumerator LobbyLoginSuccessRoutine(){
		GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Login_Success);
		yield break;
	}
	
	
	/// <summary>
	/// Fires and forgets the check: HandleVerificationResult acts only on success, and
	/// HandleRequestError is empty, so failures are dropped.
	/// </summary>
	public static void RequestVerification(){
		NetworkClient.Run(SendTokenOnlyRoutine(Global_Data.ServerInfo.Tag, HandleVerificationResult, HandleRequestError));
	}
	
	public static IEnumerator InitializeRoutine(Action onComplete){
		// From here until ApplyServerList has run, FindServerByType has no API entry, so the
		// routines above cannot build a URL.
		Global_Data.ClearServers();
		string domain = StringTable.mkk();
		// SavedIndex 1 builds the domain from GetString641, qza and GetString278, 2 uses mkl, and
		// any other value, e.g. 0 or 3, keeps mkk.
		switch(Global_Data.SavedIndex){
			case 1:
				domain = StringTable.GetString641() + Global_Data.qza + StringTable.GetString278();
				break;
			case 2:
				domain = StringTable.mkl();
				break;
		}

		// The running app version is sent under mkn to the mkm path on the chosen domain.
		RequestBuilder request = new RequestBuilder(domain + StringTable.mkm())
			.AddStringField(StringTable.mkn(), Application.version)
			.AsPost();

		yield return NetworkClient.Send(request, ApplyServerList, null);
		
		// These run once the yielded send ends and do not check whether ApplyServerList stored
		// anything.
		GlobalEventSystem.Instance.Dispatch(eEventType.InAppInit);
		if(onComplete != null)
			onComplete();
	}
	
	/// <summary>
	/// Stops with a dialog instead of sending when no API entry exists, e.g. when the server list
	/// failed to parse.
	/// </summary>
	public static IEnumerator CheckApiRoutine(){
		if(Global_Data.FindServerByType(ServerType.API) == null){
			GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1,
				new DialogOptions(PopupMessages.NoApiServer, null, null, null));
			
			// Hides the loading indicator because no later callback will do it on this path.
			Master_Login.Instance.loginContent.SetLoadingVisible(false);
			yield break;
		}
		
		RequestBuilder request = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.mkj()))
			.AsPost();

		yield return NetworkClient.Send(request, HandleVersionCheck, null);
	}
	
	/// <summary>
	/// A null parse result returns before any change, so neither QA event nor Lobby_Login_Try is
	/// dispatched in that case.
	/// </summary>
	private static void ApplyServerList(JToken arg){
		ServerData[] mms = Global_Data.Function.ToObjectOrDefault<ServerData[]>(arg);
		if(mms == null) return;
		for (int i = 0; i < mms.Length; i++){
			// Each entry is in its own try, so a bad one, e.g. a Name that is not a ServerType
			// member and makes Enum.Parse throw, is logged and skipped while the rest still load.
			try {
				// Entries whose Domain starts with mjp get a rebuilt domain; the three named ones
				// also record their port in qze, qzd or qzc, the first two using qzb and the rest
				// qza.
				if(mms[i].Domain.StartsWith(StringTable.mjp())){
					if(mms[i].Name == StringTable.mjq()){
						Global_Data.qze = mms[i].Port;
						mms[i].Domain = StringTable.GetString641() + Global_Data.qzb;
					}
					else if(mms[i].Name == StringTable.mjr()){
						Global_Data.qzd = mms[i].Port;
						mms[i].Domain = StringTable.GetString641() + Global_Data.qzb;
					}
					else if(mms[i].Name == StringTable.mjs()){
						Global_Data.qzc = mms[i].Port;
						mms[i].Domain = StringTable.GetString641() + Global_Data.qza;
					}
					else{
						mms[i].Domain = StringTable.GetString641() + Global_Data.qza;
					}
				}
				
				// Enum.Parse here is case-sensitive, so Name must match a ServerType member
				// exactly; UpsertServer then stores the endpoint.
				Global_Data.UpsertServer(new ServerEndpoint((ServerType)Enum.Parse(typeof(ServerType), mms[i].Name), mms[i].Port, mms[i].Domain, true));
			}
			catch (Exception ex){
				Debug.Log(StringTable.mjt() + ex.Message);
			}
		}
		
		// SavedIndex 2, the same value that chose the mkl domain, points 23 entries (Lobby,
		// Holdem, SitAndGo and the twenty tournaments) at the mju address, reading GameKind from
		// the entries the loop above stored.
		if(Global_Data.SavedIndex == 2){
			string qaIP = StringTable.mju();
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Lobby, Global_Data.FindServerByType(ServerType.Lobby).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Holdem, Global_Data.FindServerByType(ServerType.Holdem).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.SitAndGo, Global_Data.FindServerByType(ServerType.SitAndGo).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament1, Global_Data.FindServerByType(ServerType.Tournament1).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament2, Global_Data.FindServerByType(ServerType.Tournament2).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament3, Global_Data.FindServerByType(ServerType.Tournament3).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament4, Global_Data.FindServerByType(ServerType.Tournament4).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament5, Global_Data.FindServerByType(ServerType.Tournament5).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament6, Global_Data.FindServerByType(ServerType.Tournament6).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament7, Global_Data.FindServerByType(ServerType.Tournament7).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament8, Global_Data.FindServerByType(ServerType.Tournament8).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament9, Global_Data.FindServerByType(ServerType.Tournament9).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.Tournament10, Global_Data.FindServerByType(ServerType.Tournament10).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament1, Global_Data.FindServerByType(ServerType.GoldTournament1).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament2, Global_Data.FindServerByType(ServerType.GoldTournament2).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament3, Global_Data.FindServerByType(ServerType.GoldTournament3).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament4, Global_Data.FindServerByType(ServerType.GoldTournament4).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament5, Global_Data.FindServerByType(ServerType.GoldTournament5).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament6, Global_Data.FindServerByType(ServerType.GoldTournament6).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament7, Global_Data.FindServerByType(ServerType.GoldTournament7).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament8, Global_Data.FindServerByType(ServerType.GoldTournament8).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament9, Global_Data.FindServerByType(ServerType.GoldTournament9).GameKind, qaIP, true));
			Global_Data.UpsertServer(new ServerEndpoint(ServerType.GoldTournament10, Global_Data.FindServerByType(ServerType.GoldTournament10).GameKind, qaIP, true));
			
			GlobalEventSystem.Instance.Dispatch(eEventType.QA_ON);
		}
		else
			GlobalEventSystem.Instance.Dispatch(eEventType.QA_OFF);

		// Auto-login is raised only after the server entries exist, since the lobby login request
		// builds its URL from them.
		if (Global_Data.AutoLogin){
			GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Login_Try);
		}
	}
	
	/// <summary>
	/// A null parse result only hides the loading indicator and raises no event, leaving the login
	/// screen where it is.
	/// </summary>
	private static void HandleVersionCheck(JToken arg){
		VersionData vd = Global_Data.Function.ToObjectOrDefault<VersionData>(arg);
		if(vd == null){
			Master_Login.Instance.loginContent.SetLoadingVisible(false);
			return;
		}
		
		// Versions are compared as decimal numbers, so "1.10" equals 1.1 and ranks below "1.9".
		decimal localVersion = decimal.Parse(Application.version);
		decimal minVersion = decimal.Parse(vd.minver);
		decimal maxVersion = decimal.Parse(vd.ver);
		
		// Checks run in a fixed order: maintenance, then below minver, then below ver; e.g. minver
		// 1.2, ver 1.5 and local 1.3 reach the third branch.
		if (vd.ismaintenance == 1)
		{
			GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1,
				new DialogOptions(StringTable.mjv(), null, null, null));
			
			Master_Login.Instance.loginContent.SetLoadingVisible(false);
			
			// Login can still go on during maintenance if the verification response reports 1 in
			// HandleVerificationResult.
			RequestVerification();
			return;
		}
		else if (localVersion < minVersion)
		{
			// No callback in this dialog raises VersionLoadSuccess, so a client below minver
			// cannot continue from here.
			GlobalEventSystem.Instance.Dispatch(eEventType.TwoButtonT1,
				new DialogOptions(StringTable.mjw(), null, null, null));
			
			Master_Login.Instance.loginContent.SetLoadingVisible(false);
			return;
		}
		else if (localVersion < maxVersion)
		{
			// A supported but older client is offered the update; its second button goes on to log in.
			GlobalEventSystem.Instance.Dispatch(eEventType.TwoButtonT1,
				new DialogOptions(StringTable.mjw(), null, () => GlobalEventSystem.Instance.Dispatch(eEventType.VersionLoadSuccess), null));
			
			Master_Login.Instance.loginContent.SetLoadingVisible(false);
			return;
		}

		// The join message is shown only on the path that reaches VersionLoadSuccess directly.
		if (!string.IsNullOrEmpty(vd.joinmsg))
		{
			GlobalEventSystem.Instance.Dispatch(eEventType.ToastT1, vd.joinmsg);
		}
		
		GlobalEventSystem.Instance.Dispatch(eEventType.VersionLoadSuccess);
		return;
	}
	
	/// <summary>
	/// A null parse leaves the earlier value of Global_Data.rak unchanged.
	/// </summary>
	private static void HandlePingResponse(JToken arg){
		PingData mm = Global_Data.Function.ToObjectOrDefault<PingData>(arg);
		if(mm == null) return;
		
		Global_Data.rak = mm.token;
	}
	
	/// <summary>
	/// Passed to NetworkClient.Send where a success callback is needed but the response body has no
	/// use.
	/// </summary>
	private static void IgnoreResponse(JToken arg){
		
	}
	
	/// <summary>
	/// Only a parsed MaintenanceData raises the event; its msg is the event payload.
	/// </summary>
	private static void HandleMaintenanceResponse(JToken arg){
		MaintenanceData mm = Global_Data.Function.ToObjectOrDefault<MaintenanceData>(arg);
		if(mm == null) return;
		
		GlobalEventSystem.Instance.Dispatch(eEventType.MaintenanceT1, mm.msg);
	}
	
	/// <summary>
	/// The token is printed and parsed again as an object, and the mjz field is read as an int; any
	/// value other than 1 does nothing.
	/// </summary>
	private static void HandleVerificationResult(JToken arg){
		if(arg == null) return;

		int result = int.Parse(JObject.Parse(arg.ToString())[StringTable.mjz()].ToString());

		if(result == 1)
			GlobalEventSystem.Instance.Dispatch(eEventType.VersionLoadSuccess);
	}
	
	/// <summary>
	/// Empty handler for RequestVerification, so request errors there cause no visible effect.
	/// </summary>
	private static void HandleRequestError(eErrorSymbol code){
		
	}
}
