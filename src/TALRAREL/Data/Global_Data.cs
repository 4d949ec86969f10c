/*
 * Holds the client's shared static state (configuration values, network and session fields, table
 * state and user settings) plus a nested class of poker and UI helpers. Each setting property
 * keeps a private backing field and persists it to PlayerPrefs under a key from StringTable; most
 * setters also raise a GlobalEventSystem event or send a ServerMessages message. LoadSettings
 * fills those backing fields from PlayerPrefs and needs ServerInfo to be set first, because it
 * writes ServerInfo.Tag. ServerList is kept by UpsertServer and searched by ServerType or
 * GameKind. Function works on card values 1 to 52, where (v-1)%13+1 is the rank (1 is the ace) and
 * (v-1)/13 is the suit; GenerateHand, HasPair and ReplaceRiverCard treat positions 2i and 2i+1 of
 * a dealt list as seat i's hole cards and 18 to 22 as the board.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Debug = UnityEngine.Debug;
using System.Text.RegularExpressions;
using App.Resources;
using TALRAREL.Event;

namespace TALRAREL.Data
{
	/// <summary>
	/// Static, so each field below is a single app-wide copy, and every script that reads or writes
	/// it shares the same state.
	/// </summary>
	public static class Global_Data
	{
		public static string ConfigText01;
		public static string ConfigText02;
		public static string ConfigText03;
		public static string ConfigText04;
		public static string ConfigText05;
		public static string ConfigText06;
		public static string ConfigText07;
		public static string ConfigText08;
		public static string ConfigText09;
		public static string ConfigText10;
		public static string ConfigText11;
		public static string ConfigText12;
		public static string ConfigText13;
		public static string ConfigText14;
		public static string ConfigText15;
		public static string ConfigText16;
		public static string ConfigText17;
		public static string ConfigText18;
		public static string ConfigText19;
		public static string ConfigText20;
		public static string ConfigText21;
		public static string ConfigText22;
		public static string ConfigText23;
		public static string ConfigText24;
		public static string ConfigText25;
		public const int DefaultPort = 5000;
		public const int SecondaryPort = 5001;
		public static string ConfigText26;
		public static string ConfigText27;
		public static int ConfigNumber1;
		public static int ConfigNumber2;
		public static int ConfigNumber3;
		public static int ConfigNumber4;
		public static int ConfigNumber5;
		public static int ConfigNumber6;
		public static string ConfigText28;
		/// <summary>
		/// Ordered list of hand labels. GetCardNameIndex returns a label's position here, and
		/// IsValidHandRank treats that position as a band (0–6, 6–27, 28–70), so the order of this
		/// list decides which hole cards satisfy each band.
		/// </summary>
		public static List<string> CardNames = new List<string>();
		public static gd.struct_oddspart[] OddsParts;
		/// <summary>
		/// First board slot in a dealt card list. With two hole cards per seat, 18 leaves room for
		/// nine seats; the board loops stop before 23, so slots 18 to 22 hold the five board cards
		/// and 22 is the last one.
		/// </summary>
		public const int BoardStartIndex = 18;
		/// <summary>
		/// Used as the exclusive upper bound of percentage rolls: Random.Range(0, 100) yields 0 to
		/// 99, and Random.Range(1, 100) yields 1 to 99.
		/// </summary>
		public const int PercentRange = 100;
		public const int LimitValue1 = 8;
		public const int LimitValue2 = 20;
		public const int LimitValue3 = 400;
		public const int LimitValue4 = 15;
		public const int LimitValue5 = 7;
		public const int TenThousand = 10000;
		public const int HundredMillion = 100000000;
		public static string ConfigText29;
		/// <summary>
		/// HighHandInterval, HighHandCounter and the six chance fields drive AllowStrongHand. The
		/// counter counts strong hands turned down since the last reset. Once it reaches the
		/// interval, each chance, compared against a 0–99 roll, decides whether a hand of that
		/// class is let through.
		/// </summary>
		public static int HighHandInterval;
		public static int HighHandCounter;
		public static int StraightChance;
		public static int FlushChance;
		public static int FullHouseChance;
		public static int FourOfAKindChance;
		public static int StraightFlushChance;
		public static int RoyalFlushChance;
		public static string ConfigText30;
		public static bool Flag1;
		public static List<string> TextList;
		public static bool Flag2;
		public static bool Flag3;
		public static string version;
		public static string ConfigText31;
		public static SocialType LoginSocialType;
		public static long Amount1;
		public static long Amount2;
		public static int Count1;
		public const int CountLimit = 3;
		public static bool Flag4;
		public static Data_ClientSetting ClientSetting;
		public static CultureInfo Culture;
		public static bool Flag5;
		public static bool AutoLoginValue;
		/// <summary>
		/// Private backing fields of the setting properties below. LoadSettings writes them
		/// directly, so loading raises no events or server messages. AutoLogin and CardBackColor
		/// are the exceptions, because LoadSettings assigns them through their properties.
		/// </summary>
		private static CardBackColorType cardBackColor;
		public static string ConfigText32;
		private static int savedIndex;
		public static string ConfigText33;
		private static bool soundEffectsOn;
		private static bool backgroundMusicOn;
		private static bool voiceOn;
		private static bool vibrationOn;
		private static bool showHints;
		private static CardType cardType;
		private static TableColor tableColor;
		private static bool showAutoFold;
		private static MoneyUnit moneyUnit;
		private static PreflopRaiseSlider[] preflopSliderSettings;
		private static AfterPreflopRaiseSlider[] postflopSliderSettings;
		private static bool showHandRank;
		public static bool Flag6;
		public static bool Flag7;
		public static int Number1;
		public static int Number2;
		public static int Number3;
		public static int Number4;
		public static int Number5;
		public static DateTime Time1;
		public static DateTime Time2;
		public static DateTime Time3;
		public static bool Flag8;
		public static int Number6;
		public static int Number7;
		public static int Number8;

		/// <summary>
		/// Both matchers test value against a pattern from StringTable. The static Regex.IsMatch
		/// uses Regex's internal cache, while the second builds a new Regex on every call; the
		/// match result is the same. A null value throws ArgumentNullException.
		/// </summary>
		public static bool MatchesPattern(string value)
		{
			return Regex.IsMatch(value, StringTable.myd());
		}

		public static bool MatchesRegexPattern(string value)
		{
			return new Regex(StringTable.mye()).IsMatch(value);
		}

		/// <summary>
		/// Scans UTF-16 code units and returns at the first one in any of the three Hangul ranges;
		/// null or empty input gives false. Example: if the third character is U+AC00, it returns
		/// true there without reading the rest.
		/// </summary>
		public static bool ContainsHangul(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}
			foreach (char ch in value)
			{
				// Hangul syllables
				if (ch >= 0xAC00 && ch <= 0xD7A3)
				{
					return true;
				}
				// Hangul compatibility jamo
				if (ch >= 0x3131 && ch <= 0x318E)
				{
					return true;
				}
				// Hangul jamo
				if (ch >= 0x1100 && ch <= 0x11FF)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True only for text that int.TryParse accepts in the current culture. Values beyond
		/// Int32, such as 3000000000, give false, and so does null.
		/// </summary>
		public static bool IsNumeric(string value)
		{
			return int.TryParse(value, out _);
		}

		/// <summary>
		/// Counts processes whose name equals Application.productName. The calling process is
		/// included, so a single running copy gives 1.
		/// </summary>
		public static int CountRunningInstances()
		{
			return Process.GetProcessesByName(Application.productName).Length;
		}

		public static string FormatNumber(int value)
		{
			return value.ToString(StringTable.lrg());
		}

		/// <summary>
		/// Both port helpers cast the socket's endpoint to IPEndPoint. A non-IP or missing endpoint
		/// turns the cast into null and the Port read throws, so call them only on a connected TCP
		/// client.
		/// </summary>
		public static int GetRemotePort(TcpClient client)
		{
			return (client.Client.RemoteEndPoint as IPEndPoint).Port;
		}

		public static int GetLocalPort(TcpClient client)
		{
			return (client.Client.LocalEndPoint as IPEndPoint).Port;
		}

		/// <summary>
		/// Folds level codes 0 to 13 onto ten labels, then shifts to a zero-based index. Levels 6
		/// and 7 share a label, 11 and 12 share one, and 0 reads as 1. Example: level 9 becomes 7,
		/// then 6, and returns GetString167; level 3 becomes index 2 and returns GetString163.
		/// Levels of 14 and up, or below 0, fall to the default.
		/// </summary>
		public static string GetStakeLabel(int level)
		{
			if (level == 6 || level == 7) level = 5;
			else if (level == 8) level = 6;
			else if (level == 9) level = 7;
			else if (level == 10) level = 8;
			else if (level == 11) level = 9;
			else if (level == 12) level = 9;
			else if (level == 13) level = 10;
			else if (level == 0) level = 1;
			level--;

			switch (level)
			{
				case 0: return StringTable.GetString161();
				case 1: return StringTable.GetString162();
				case 2: return StringTable.GetString163();
				case 3: return StringTable.GetString164();
				case 4: return StringTable.GetString165();
				case 5: return StringTable.GetString166();
				case 6: return StringTable.GetString167();
				case 7: return StringTable.GetString168();
				case 8: return StringTable.GetString169();
				case 9: return StringTable.GetString170();
				default: return StringTable.GetString127();
			}
		}

		public static QA_ProcessInfo ProcessInfo { get; set; }

		/// <summary>
		/// UpsertServer keeps entries unique by ServerType, and both Find methods return the first
		/// match in list order.
		/// </summary>
		public static List<ServerEndpoint> ServerList { get; set; } = new List<ServerEndpoint>();

		// Network state read and written by NetworkRoutines, RequestBuilder, ServerEndpoint and the lobby.
		// qza/qzb are the host parts that the list host and the rewritten server domains are built from;
		// qzc..qze keep the ports of the three named list entries.
		public static string qza;
		public static string qzb;
		public static int qzc;
		public static int qzd;
		public static int qze;
		/// <summary>
		/// GameKinds whose API paths carry no GameKind segment (ServerEndpoint.UsesSharedRoute).
		/// </summary>
		public static int SharedRouteKind1;
		public static int SharedRouteKind2;
		public static int SharedRouteKind3;
		/// <summary>
		/// Session key sent with every POST and handed to the table process.
		/// </summary>
		public static string Key;
		/// <summary>
		/// Text fetched before login; sent by ExchangeTokenRoutine and compared with its reply.
		/// </summary>
		public static string rae;
		/// <summary>
		/// Token of the last ping reply.
		/// </summary>
		public static string rak;
		/// <summary>
		/// Value sent by LobbyLoginRoutine.
		/// </summary>
		public static string rbe;
		/// <summary>
		/// UTKN of the lobby token reply.
		/// </summary>
		public static string UserToken;
		/// <summary>
		/// Set when the user block check answers 1.
		/// </summary>
		public static bool rai;
		/// <summary>
		/// Server clock of the last RequestFactory.GetServerTime reply, and the daily and weekly mission
		/// resets that follow it.
		/// </summary>
		public static DateTime serverCurTime;
		public static DateTime dailyEnd;
		public static DateTime weeklyEnd;
		/// <summary>
		/// Set from the table's barcode reply (HistoryRequests.AsyncBarcodeInfo).
		/// </summary>
		public static bool HasBarcodeFlag;
		/// <summary>
		/// Page opened by the lobby's customer-service button.
		/// </summary>
		public static string customerUrl;
		/// <summary>
		/// While set, sit-and-go join clicks do nothing.
		/// </summary>
		public static bool domain_check;
		/// <summary>
		/// Lobby mode: 0 hides the lobby's cancel button; 3 keeps a due tournament from joining and
		/// shows a popup instead.
		/// </summary>
		public static int rcd;
		/// <summary>
		/// Table state kept across the table scripts: room make in progress, TCP connect in progress,
		/// the last paid/free room numbers, the last join result and the tournament login result.
		/// </summary>
		public static bool IsMake;
		public static bool IsConnecting;
		public static int LastPaidRoomNo;
		public static int LastFreeRoomNo;
		public static int LastRoomResult;
		public static int LoginResult;
		public static bool Is_Send_Room_Out;
		public static int RoomInfoIndex;
		public static int iCurrentRoomCnt;
		public static bool IsTcpConnected;
		public static bool IsInGame;
		public static bool IsChatBlocked;
		public static bool isAuto;
		public static bool CanHoldemJoin;
		public static int Holdem_Step;
		public static int DeviceType;
		public static int Version;
		public static string SendEmail;
		public static int mt_request_count;
		public static int mt_request_count_limit;
		public static int gold_OperationType;
		/// <summary>
		/// Format arguments of the tournament date texts.
		/// </summary>
		public static string domain;
		public static string CachedTimeZone_Offset;
		/// <summary>
		/// Sign-up form: the bank names of the bank drop-down and the value sent in the address slot.
		/// </summary>
		public static List<UnityEngine.UI.Dropdown.OptionData> g_bank_list = new List<UnityEngine.UI.Dropdown.OptionData>
		{
			new UnityEngine.UI.Dropdown.OptionData(StringTable.GetBankName1()), new UnityEngine.UI.Dropdown.OptionData(StringTable.GetBankName2()),
			new UnityEngine.UI.Dropdown.OptionData(StringTable.GetBankName3()),
		};
		public static string real;
		/// <summary>
		/// PlayerPrefs keys of the login screen's keep-ID toggle and of the kept ID.
		/// </summary>
		public static string qyw { get { return StringTable.GetKeepIdTogglePrefsKey(); } }
		public static string qyx { get { return StringTable.GetKeptIdPrefsKey(); } }

		public static PlayerSnapshot ServerInfo { get; set; }

		public static List<BaseJackpotData> JackpotList { get; set; } = new List<BaseJackpotData>();

		public static List<BaseJackpotData> JackpotHistory { get; set; } = new List<BaseJackpotData>();

		public static string LastLoginToken { get; set; }

		/// <summary>
		/// Unlike most setters, this one writes PlayerPrefs on every assignment, even when the
		/// value is unchanged, and raises no event.
		/// </summary>
		public static bool AutoLogin
		{
			get { return AutoLoginValue; }
			set
			{
				AutoLoginValue = value;
				PlayerPrefs.SetInt(StringTable.myf(), value ? 1 : 0);
			}
		}

		/// <summary>
		/// The setter first updates the field and persists it as an int. It then notifies local
		/// listeners through GlobalEventSystem and sends the new index through ConnectionManager.
		/// Assigning the current value does nothing at all.
		/// </summary>
		public static CardBackColorType CardBackColor
		{
			get { return cardBackColor; }
			set
			{
				if (cardBackColor == value) return;
				cardBackColor = value;
				PlayerPrefs.SetInt(StringTable.myg(), (int)value);
				GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateCardColor);
				ConnectionManager.OnServerMessage(new ServerMessages.UpdateCardMessage { CardIndex = (int)cardBackColor });
			}
		}

		/// <summary>
		/// Persists on every assignment with no change check; LoadSettings defaults it to 1 when no
		/// pref exists.
		/// </summary>
		public static int SavedIndex
		{
			get { return savedIndex; }
			set
			{
				savedIndex = value;
				PlayerPrefs.SetInt(StringTable.myh(), value);
			}
		}

		/// <summary>
		/// The sound, music, voice and vibration toggles and ShowHandRank share one pattern. Each
		/// skips when unchanged, persists as 1 or 0, updates Global_Sound where relevant, then
		/// sends an UpdateSettingMessage to both OnServerMessage and HandleMessage. SettingIndex
		/// tells receivers which toggle changed (0 effects, 1 music, 2 voice, 3 vibration, 4 hand
		/// rank), so each index must stay unique.
		/// </summary>
		public static bool SoundEffectsOn
		{
			get { return soundEffectsOn; }
			set
			{
				if (soundEffectsOn == value) return;
				soundEffectsOn = value;
				PlayerPrefs.SetInt(StringTable.myi(), value ? 1 : 0);
				TALRAREL.Sound.Global_Sound.instance.SetEffectsMuted(soundEffectsOn);
				ServerMessages.UpdateSettingMessage message = new ServerMessages.UpdateSettingMessage { SettingIndex = 0, SettingEnabled = soundEffectsOn };
				ConnectionManager.OnServerMessage(message);
				ConnectionManager.HandleMessage(message);
			}
		}

		public static bool BackgroundMusicOn
		{
			get { return backgroundMusicOn; }
			set
			{
				if (backgroundMusicOn == value) return;
				backgroundMusicOn = value;
				PlayerPrefs.SetInt(StringTable.myj(), value ? 1 : 0);
				TALRAREL.Sound.Global_Sound.instance.SetBgmMuted(backgroundMusicOn);
				ServerMessages.UpdateSettingMessage message = new ServerMessages.UpdateSettingMessage { SettingIndex = 1, SettingEnabled = backgroundMusicOn };
				ConnectionManager.OnServerMessage(message);
				ConnectionManager.HandleMessage(message);
			}
		}

		public static bool VoiceOn
		{
			get { return voiceOn; }
			set
			{
				if (voiceOn == value) return;
				voiceOn = value;
				PlayerPrefs.SetInt(StringTable.myk(), value ? 1 : 0);
				TALRAREL.Sound.Global_Sound.instance.OnMuteChanged(voiceOn);
				ServerMessages.UpdateSettingMessage message = new ServerMessages.UpdateSettingMessage { SettingIndex = 2, SettingEnabled = voiceOn };
				ConnectionManager.OnServerMessage(message);
				ConnectionManager.HandleMessage(message);
			}
		}

		/// <summary>
		/// No Global_Sound call here: vibration only persists and reports SettingIndex 3.
		/// </summary>
		public static bool VibrationOn
		{
			get { return vibrationOn; }
			set
			{
				if (vibrationOn == value) return;
				vibrationOn = value;
				PlayerPrefs.SetInt(StringTable.myl(), value ? 1 : 0);
				ServerMessages.UpdateSettingMessage message = new ServerMessages.UpdateSettingMessage { SettingIndex = 3, SettingEnabled = vibrationOn };
				ConnectionManager.OnServerMessage(message);
				ConnectionManager.HandleMessage(message);
			}
		}

		/// <summary>
		/// Only persists; no event or message is sent, so other scripts must read the property
		/// whenever they need it.
		/// </summary>
		public static bool ShowHints
		{
			get { return showHints; }
			set
			{
				if (showHints == value) return;
				showHints = value;
				PlayerPrefs.SetInt(StringTable.mym(), value ? 1 : 0);
			}
		}

		/// <summary>
		/// Dispatches OnUpdateCardType, then sends the dedicated UpdateCardTypeMessage rather than
		/// an UpdateSettingMessage.
		/// </summary>
		public static CardType CardType
		{
			get { return cardType; }
			set
			{
				if (cardType == value) return;
				cardType = value;
				PlayerPrefs.SetInt(StringTable.myn(), (int)value);
				GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateCardType);
				ConnectionManager.OnServerMessage(new ServerMessages.UpdateCardTypeMessage { CardType = (int)value });
			}
		}

		public static TableColor TableColor
		{
			get { return tableColor; }
			set
			{
				if (tableColor == value) return;
				tableColor = value;
				PlayerPrefs.SetInt(StringTable.myo(), (int)tableColor);
				GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateTableColor);
				ConnectionManager.OnServerMessage(new ServerMessages.UpdateTableColorMessage { TableColor = (int)tableColor });
			}
		}

		/// <summary>
		/// Persists on every assignment with no change check. LoadSettings does not read this key,
		/// so the field stays false until something assigns it.
		/// </summary>
		public static bool ShowAutoFold
		{
			get { return showAutoFold; }
			set
			{
				showAutoFold = value;
				PlayerPrefs.SetInt(StringTable.myp(), value ? 1 : 0);
			}
		}

		/// <summary>
		/// Raises OnUpdateMoneyUnitChange but sends no server message. LoadSettings does not
		/// restore it, so it starts at the enum's default value.
		/// </summary>
		public static MoneyUnit MoneyUnit
		{
			get { return moneyUnit; }
			set
			{
				if (moneyUnit == value) return;
				moneyUnit = value;
				PlayerPrefs.SetInt(StringTable.myq(), (int)moneyUnit);
				GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateMoneyUnitChange);
			}
		}

		/// <summary>
		/// Assigning stores the array reference and writes one pref per slot, keyed by the
		/// StringTable prefix plus the slot number (slot 2 uses the prefix followed by "2"), then
		/// raises OnUpdateSliderSettingChange once. Changing an element in place skips both the
		/// save and the event, so assign the array again to persist it. A null array throws at
		/// Length.
		/// </summary>
		public static PreflopRaiseSlider[] PreflopSliderSettings
		{
			get { return preflopSliderSettings; }
			set
			{
				preflopSliderSettings = value;
				for (int i = 0; i < preflopSliderSettings.Length; i++)
				{
					PlayerPrefs.SetInt(StringTable.myr() + i.ToString(), (int)preflopSliderSettings[i]);
				}
				GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateSliderSettingChange);
			}
		}

		/// <summary>
		/// Same scheme as the preflop setter, with its own key prefix; LoadSettings reads five
		/// slots back with defaults 0, 1, 3, 4 and 5.
		/// </summary>
		public static AfterPreflopRaiseSlider[] PostflopSliderSettings
		{
			get { return postflopSliderSettings; }
			set
			{
				postflopSliderSettings = value;
				for (int i = 0; i < postflopSliderSettings.Length; i++)
				{
					PlayerPrefs.SetInt(StringTable.mys() + i.ToString(), (int)postflopSliderSettings[i]);
				}
				GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateSliderSettingChange);
			}
		}

		public static bool ShowHandRank
		{
			get { return showHandRank; }
			set
			{
				if (showHandRank == value) return;
				showHandRank = value;
				PlayerPrefs.SetInt(StringTable.myt(), value ? 1 : 0);
				// The message reads the property after the field was set, so SettingEnabled
				// carries the new value.
				ServerMessages.UpdateSettingMessage message = new ServerMessages.UpdateSettingMessage { SettingIndex = 4, SettingEnabled = ShowHandRank };
				ConnectionManager.OnServerMessage(message);
				ConnectionManager.HandleMessage(message);
			}
		}

		/// <summary>
		/// Reads every persisted setting back into the backing fields and pushes the sound states
		/// to Global_Sound. ServerInfo must be non-null, since Tag is written here, and
		/// Global_Sound.instance must exist. Missing toggles default to on, except auto-login,
		/// which defaults to off; missing table color and card type default to 0.
		/// </summary>
		public static void LoadSettings()
		{
			soundEffectsOn = PlayerPrefs.GetInt(StringTable.myi(), 1) != 0;
			backgroundMusicOn = PlayerPrefs.GetInt(StringTable.myj(), 1) != 0;
			voiceOn = PlayerPrefs.GetInt(StringTable.myk(), 1) != 0;
			vibrationOn = PlayerPrefs.GetInt(StringTable.myl(), 1) != 0;
			showHints = PlayerPrefs.GetInt(StringTable.mym(), 1) != 0;
			tableColor = (TableColor)PlayerPrefs.GetInt(StringTable.myo(), 0);
			cardType = (CardType)PlayerPrefs.GetInt(StringTable.myn(), 0);
			AutoLoginValue = PlayerPrefs.GetInt(StringTable.myf(), 0) != 0;
			showHandRank = PlayerPrefs.GetInt(StringTable.myt(), 1) != 0;
			savedIndex = PlayerPrefs.GetInt(StringTable.myh(), 1);

			ServerInfo.Tag = PlayerPrefs.GetString(StringTable.mad(), StringTable.GetString127());
			// When no stored tag exists, the GetString127 default is used; a tag equal to that
			// default turns auto-login off through the property, which also writes 0 to its pref.
			if (ServerInfo.Tag == StringTable.GetString127())
			{
				AutoLogin = false;
			}
			LoginSocialType = (SocialType)PlayerPrefs.GetInt(StringTable.maf(), 4);
			LastLoginToken = PlayerPrefs.GetString(StringTable.mae(), StringTable.GetString127());
			// Goes through the CardBackColor setter. If the stored color differs from the field,
			// the setter re-saves it, dispatches OnUpdateCardColor and sends an UpdateCardMessage;
			// an equal value does nothing.
			CardBackColor = (CardBackColorType)PlayerPrefs.GetInt(StringTable.myg(), 0);

			// Fresh arrays of four preflop and five postflop slots replace any earlier ones, so
			// later reads see only loaded values.
			preflopSliderSettings = new PreflopRaiseSlider[4];
			postflopSliderSettings = new AfterPreflopRaiseSlider[5];

			PreflopRaiseSlider[] preflopDefaults =
			{
				PreflopRaiseSlider.Max,
				PreflopRaiseSlider.Four,
				PreflopRaiseSlider.Third,
				PreflopRaiseSlider.Double
			};
			for (int i = 0; i < preflopSliderSettings.Length; i++)
			{
				// The default for slot i is the position of preflopDefaults[i] within
				// Enum.GetValues, which lists members sorted by underlying value. The stored int,
				// or that default, is cast back to the enum.
				int defaultIndex = Array.IndexOf(Enum.GetValues(typeof(PreflopRaiseSlider)), preflopDefaults[i]);
				preflopSliderSettings[i] = (PreflopRaiseSlider)PlayerPrefs.GetInt(StringTable.myr() + i.ToString(), defaultIndex);
			}

			int[] postflopDefaults = { 0, 1, 3, 4, 5 };
			for (int i = 0; i < postflopSliderSettings.Length; i++)
			{
				postflopSliderSettings[i] = (AfterPreflopRaiseSlider)PlayerPrefs.GetInt(StringTable.mys() + i.ToString(), postflopDefaults[i]);
			}

			// The sound setters were bypassed above, so Global_Sound is told the loaded states
			// here.
			TALRAREL.Sound.Global_Sound.instance.SetBgmMuted(backgroundMusicOn);
			TALRAREL.Sound.Global_Sound.instance.SetEffectsMuted(soundEffectsOn);
			TALRAREL.Sound.Global_Sound.instance.OnMuteChanged(voiceOn);
		}

		public static void ClearServers()
		{
			ServerList.Clear();
		}

		/// <summary>
		/// An entry with the same ServerType is removed and the new endpoint appended, so a
		/// replaced server moves to the end of the list. Otherwise the endpoint is appended unless
		/// the list already contains it. Each loop returns right after changing the list, so the
		/// foreach never resumes over a modified collection.
		/// </summary>
		public static void UpsertServer(ServerEndpoint endpoint)
		{
			foreach (ServerEndpoint server in ServerList)
			{
				if (server.Server == endpoint.Server)
				{
					ServerList.Remove(server);
					ServerList.Add(endpoint);
					return;
				}
			}
			if (!ServerList.Contains(endpoint))
			{
				ServerList.Add(endpoint);
				return;
			}
			foreach (ServerEndpoint server in ServerList)
			{
				if (server.Server == endpoint.Server)
				{
					ServerList.Remove(server);
					ServerList.Add(endpoint);
					return;
				}
			}
			// Reached only when Contains reports the endpoint present and no entry shares its
			// ServerType. The list is left as it was, and only NoOpTaggedLogD is called.
			HoldemUtility.NoOpTaggedLogD(StringTable.myu(), StringTable.myv(), false);
		}

		/// <summary>
		/// Linear search in list order; returns the first match, or null when none matches, which
		/// callers must check.
		/// </summary>
		public static ServerEndpoint FindServerByType(ServerType type)
		{
			foreach (ServerEndpoint server in ServerList)
			{
				if (server.Server == type)
				{
					return server;
				}
			}
			return null;
		}

		/// <summary>
		/// UpsertServer does not keep GameKind unique, so when several entries share a GameKind the
		/// earliest one is returned.
		/// </summary>
		public static ServerEndpoint FindServerById(int gameKind)
		{
			foreach (ServerEndpoint server in ServerList)
			{
				if (server.GameKind == gameKind)
				{
					return server;
				}
			}
			return null;
		}

		/// <summary>
		/// Derives from MonoBehaviour, so the static helpers can call Object.Instantiate
		/// unqualified; every other member is a plain static helper.
		/// </summary>
		public class Function : MonoBehaviour
		{
			/// <summary>
			/// Breaks ties between two hands already known to share a hand class. Each comparison
			/// joins the hole cards with the board, reads ranks through GetPh and AceHigh, and
			/// compares the class's defining ranks first, then kickers through CompareAces.
			/// </summary>
			public class HandComparer
			{
				public enum HandRank
				{
					HighCard,
					OnePair,
					TwoPair,
					ThreeOfAKind,
					Straight,
					Flush,
					FullHouse,
					FourOfAKind,
					StraightFlush,
					RoyalFlush
				}

				public enum Winner
				{
					Win,
					Lose,
					Tie
				}

				/// <summary>
				/// hand must be the class both sides hold, because each comparer relies on it. For
				/// example, CompareFullHouse calls Max on trips and pairs, which throws when a hand
				/// has none. Results are from the player's side: Win means playerCards beat
				/// opponentCards. Any value without a case gives Tie.
				/// </summary>
				public static Winner CompareHands(List<int> playerCards, List<int> opponentCards, List<int> tableCards, PokerEvaluator.PHandJokbo hand)
				{
					switch (hand)
					{
						case PokerEvaluator.PHandJokbo.RoyalFlush:
							return CompareRoyalFlush(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.StraightFlush:
							return CompareStraightFlush(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.FourOfAKind:
							return CompareFourOfAKind(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.FullHouse:
							return CompareFullHouse(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.Flush:
							return CompareFlush(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.Straight:
							return CompareStraight(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.ThreeOfAKind:
							return CompareThreeOfAKind(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.TwoPair:
							return CompareTwoPair(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.OnePair:
							return CompareOnePair(playerCards, opponentCards, tableCards);
						case PokerEvaluator.PHandJokbo.HighCard:
							return CompareHighCard(playerCards, opponentCards, tableCards);
						default:
							return Winner.Tie;
					}
				}

				/// <summary>
				/// FirstOrDefault gives 0 when no rank appears four times. Example: board 9,9,9,9,2
				/// with hole A,K against hole Q,3 gives equal quads of 9, then kicker A (14)
				/// against Q (12), so Win.
				/// </summary>
				private static Winner CompareFourOfAKind(List<int> mycard, List<int> opcard, List<int> tablecard)
				{
					List<int> myAllPhs = mycard.Concat(tablecard).ToList();
					List<int> opAllPhs = opcard.Concat(tablecard).ToList();
					int myQuad = myAllPhs
					.GroupBy(GetPh)
					.Where(g => g.Count() == 4)
					.Select(g => AceHigh(g.Key))
					.FirstOrDefault();

					int opQuad = opAllPhs
					.GroupBy(GetPh)
					.Where(g => g.Count() == 4)
					.Select(g => AceHigh(g.Key))
					.FirstOrDefault();

					if (myQuad > opQuad)
					{
						return Winner.Win;
					}
					else if (myQuad < opQuad)
					{
						return Winner.Lose;
					}
					else
					{
						List<int> tPair = myAllPhs.Where(card => AceHigh(GetPh(card)) != myQuad).OrderByDescending(card => AceHigh(GetPh(card))).Take(1).ToList();
						List<int> hPair = opAllPhs.Where(card => AceHigh(GetPh(card)) != opQuad).OrderByDescending(card => AceHigh(GetPh(card))).Take(1).ToList();
						return CompareAces(tPair, hPair);
					}
				}

				/// <summary>
				/// Rank of a card value 1 to 52, in 1 to 13 with 1 as the ace. Example: 14 gives 1,
				/// and 26 gives 13.
				/// </summary>
				private static int GetPh(int value_)
				{
					return (value_ - 1) % 13 + 1;
				}

				/// <summary>
				/// Suit index 0 to 3: 13 gives 0, and 14 gives 1.
				/// </summary>
				private static int GetSuit(int value_)
				{
					return (value_ - 1) / 13;
				}

				/// <summary>
				/// Maps the ace (1) to 14 so it outranks 13; every other rank is kept.
				/// </summary>
				private static int AceHigh(int rank)
				{
					if (rank != 1)
					{
						return rank;
					}
					return 14;
				}

				/// <summary>
				/// Sorts both lists descending with aces high and compares them position by
				/// position, checking only the shorter length, so equal prefixes give Tie. Example:
				/// kickers (A,7) against (A,5) compare 14 with 14, then 7 with 5, so Win.
				/// </summary>
				private static Winner CompareAces(List<int> playerCard, List<int> opponentCard)
				{
					List<int> myRanks = playerCard.Select(GetPh).Select(AceHigh).OrderByDescending(x => x).ToList();
					List<int> opponentRanks = opponentCard.Select(GetPh).Select(AceHigh).OrderByDescending(x => x).ToList();

					for (int i = 0; i < Math.Min(myRanks.Count, opponentRanks.Count); i++)
					{
						if (myRanks[i] > opponentRanks[i])
						{
							return Winner.Win;
						}
						else if (myRanks[i] < opponentRanks[i])
						{
							return Winner.Lose;
						}
					}

					return Winner.Tie;
				}

				/// <summary>
				/// Two royal flushes hold the same ranks, so there is nothing to compare and the
				/// result is always Tie.
				/// </summary>
				private static Winner CompareRoyalFlush(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					return Winner.Tie;
				}

				/// <summary>
				/// Compares the top rank of each straight flush; the five-high wheel scores 5,
				/// below any other straight flush.
				/// </summary>
				private static Winner CompareStraightFlush(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					List<int> myAllCards = playerCards.Concat(tableCards).ToList();
					List<int> opponentAllCards = opponentCards.Concat(tableCards).ToList();

					int myTop = GetStraightFlush(myAllCards);
					int opponentTop = GetStraightFlush(opponentAllCards);

					if (myTop > opponentTop)
					{
						return Winner.Win;
					}
					else if (myTop < opponentTop)
					{
						return Winner.Lose;
					}
					else
					{
						return Winner.Tie;
					}
				}

				/// <summary>
				/// In each suit holding five or more cards, sorts the distinct ace-high ranks
				/// descending and slides a five-card window. With distinct ranks, a drop of exactly
				/// 4 across five slots means consecutive ranks, and the first hit is the highest.
				/// Example: 14,13,12,11,10,4 hits at once and returns 14. The wheel A-5-4-3-2 never
				/// fits a window, so it is checked afterwards and returns 5; 0 means none found.
				/// </summary>
				private static int GetStraightFlush(List<int> cards)
				{
					foreach (IGrouping<int, int> suit in cards.GroupBy(GetSuit).Where(g => g.Count() >= 5))
					{
						List<int> ranks = suit.Select(GetPh).Select(AceHigh).OrderByDescending(x => x).Distinct().ToList();
						for (int i = 0; i <= ranks.Count - 5; i++)
						{
							if (ranks[i] - ranks[i + 4] == 4)
							{
								return ranks[i];
							}
						}
						if (ranks.Contains(14) && ranks.Contains(5) && ranks.Contains(4) && ranks.Contains(3) && ranks.Contains(2))
						{
							return 5;
						}
					}
					return 0;
				}

				/// <summary>
				/// Trips is the highest rank seen at least three times, and pair is the highest
				/// other rank seen at least twice, so a second set of trips can serve as the pair.
				/// Example: 8,8,8 with K,K against 8,8,8 with 4,4 ties on trips, then wins 13 to 4
				/// on the pair.
				/// </summary>
				private static Winner CompareFullHouse(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					List<int> myAllCards = playerCards.Concat(tableCards).ToList();
					List<int> opponentAllCards = opponentCards.Concat(tableCards).ToList();

					// Find the top 3 of a kind and the top pair
					int myTrips = myAllCards
					.GroupBy(GetPh)
					.Where(g => g.Count() >= 3)
					.Select(g => AceHigh(g.Key))
					.Max();

					int myPair = myAllCards
						.GroupBy(GetPh)
						.Where(g => g.Count() >= 2 && AceHigh(g.Key) != myTrips)
						.Select(g => AceHigh(g.Key))
						.Max();

					int opTrips = opponentAllCards
					.GroupBy(GetPh)
					.Where(g => g.Count() >= 3)
					.Select(g => AceHigh(g.Key))
					.Max();

					int opPair = opponentAllCards
						.GroupBy(GetPh)
						.Where(g => g.Count() >= 2 && AceHigh(g.Key) != opTrips)
						.Select(g => AceHigh(g.Key))
						.Max();

					// Compare the top 3 of a kind card values
					if (myTrips > opTrips)
					{
						return Winner.Win;
					}
					else if (myTrips < opTrips)
					{
						return Winner.Lose;
					}
					else
					{
						// If there is a tie, compare the top pair card values
						if (myPair > opPair)
						{
							return Winner.Win;
						}
						else if (myPair < opPair)
						{
							return Winner.Lose;
						}
						else
						{
							return Winner.Tie;
						}
					}
				}

				/// <summary>
				/// Takes every card of the suit holding five or more and keeps the five highest by
				/// ace-high rank; the two top-five lists are then compared card by card through
				/// CompareAces.
				/// </summary>
				private static Winner CompareFlush(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					List<int> myAllCards = playerCards.Concat(tableCards).ToList();
					List<int> opponentAllCards = opponentCards.Concat(tableCards).ToList();

					List<int> myFlushCards = myAllCards
					.GroupBy(GetSuit)
					.Where(g => g.Count() >= 5)
					.SelectMany(g => g)
					.OrderByDescending(card => AceHigh(GetPh(card)))
					.Take(5)
					.ToList();

					List<int> opFlushCards = opponentAllCards
						.GroupBy(GetSuit)
						.Where(g => g.Count() >= 5)
						.SelectMany(g => g)
						.OrderByDescending(card => AceHigh(GetPh(card)))
						.Take(5)
						.ToList();

					return CompareAces(myFlushCards, opFlushCards);
				}

				/// <summary>
				/// Works like CompareStraightFlush but over all suits, comparing only each
				/// straight's top rank.
				/// </summary>
				private static Winner CompareStraight(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					List<int> myAllCards = playerCards.Concat(tableCards).ToList();
					List<int> opponentAllCards = opponentCards.Concat(tableCards).ToList();

					int myTopStraight = GetStraight(myAllCards);
					int opponentTopStraight = GetStraight(opponentAllCards);

					if (myTopStraight > opponentTopStraight)
					{
						return Winner.Win;
					}
					else if (myTopStraight < opponentTopStraight)
					{
						return Winner.Lose;
					}
					else
					{
						return Winner.Tie;
					}
				}

				/// <summary>
				/// Distinct runs before sorting, so paired ranks do not break a run. Example: ranks
				/// 9,8,7,7,6,5,3 become 9,8,7,6,5,3, and the first window gives 9-5=4, so 9 is
				/// returned. Returns 5 for the wheel and 0 when no straight exists.
				/// </summary>
				private static int GetStraight(List<int> cards)
				{
					List<int> ranks = cards.Select(GetPh).Select(AceHigh).Distinct().OrderByDescending(x => x).ToList();
					for (int i = 0; i <= ranks.Count - 5; i++)
					{
						if (ranks[i] - ranks[i + 4] == 4)
						{
							return ranks[i];
						}
					}
					if (ranks.Contains(14) && ranks.Contains(5) && ranks.Contains(4) && ranks.Contains(3) && ranks.Contains(2))
					{
						return 5;
					}
					return 0;
				}

				/// <summary>
				/// Compares the highest trips rank, then the two best cards of other ranks as
				/// kickers; Max throws if either side holds no trips.
				/// </summary>
				private static Winner CompareThreeOfAKind(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					List<int> myAllCards = playerCards.Concat(tableCards).ToList();
					List<int> opponentAllCards = opponentCards.Concat(tableCards).ToList();

					int myTrips = myAllCards
						.GroupBy(GetPh)
						.Where(g => g.Count() >= 3)
						.Select(g => AceHigh(g.Key))
						.Max();

					int opTrips = opponentAllCards
						.GroupBy(GetPh)
						.Where(g => g.Count() >= 3)
						.Select(g => AceHigh(g.Key))
						.Max();

					if (myTrips > opTrips)
					{
						return Winner.Win;
					}
					else if (myTrips < opTrips)
					{
						return Winner.Lose;
					}

					List<int> myKickers = myAllCards
						.Where(card => AceHigh(GetPh(card)) != myTrips)
						.OrderByDescending(card => AceHigh(GetPh(card)))
						.Take(2)
						.ToList();

					List<int> opKickers = opponentAllCards
						.Where(card => AceHigh(GetPh(card)) != opTrips)
						.OrderByDescending(card => AceHigh(GetPh(card)))
						.Take(2)
						.ToList();

					return CompareAces(myKickers, opKickers);
				}

				/// <summary>
				/// Takes the two highest paired ranks of each hand, and the indexing below needs at
				/// least two pairs on each side. The kicker is the single best card outside those
				/// two ranks, so a card from a third pair can serve. Example: pairs K and 8 with
				/// 4,4 and 2 left over give kicker 4.
				/// </summary>
				private static Winner CompareTwoPair(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					List<int> playerAllCard = playerCards.Concat(tableCards).ToList();
					List<int> opponentAllCard = opponentCards.Concat(tableCards).ToList();

					List<int> myPairs = playerAllCard
					.GroupBy(GetPh)
					.Where(g => g.Count() >= 2)
					.Select(g => AceHigh(g.Key))
					.OrderByDescending(x => x)
					.Take(2)
					.ToList();

					List<int> opPairs = opponentAllCard
						.GroupBy(GetPh)
						.Where(g => g.Count() >= 2)
						.Select(g => AceHigh(g.Key))
						.OrderByDescending(x => x)
						.Take(2)
						.ToList();

					// Top pair is compared first, then the second pair; the first difference
					// decides.
					for (int i = 0; i < 2; i++)
					{
						if (myPairs[i] > opPairs[i])
						{
							return Winner.Win;
						}
						else if (myPairs[i] < opPairs[i])
						{
							return Winner.Lose;
						}
					}

					List<int> my_Top_Card = playerAllCard
					.Where(card => !myPairs.Contains(AceHigh(GetPh(card))))
					.OrderByDescending(card => AceHigh(GetPh(card)))
					.Take(1)
					.ToList();

					List<int> op_Top_Card = opponentAllCard
						.Where(card => !opPairs.Contains(AceHigh(GetPh(card))))
						.OrderByDescending(card => AceHigh(GetPh(card)))
						.Take(1)
						.ToList();

					return CompareAces(my_Top_Card, op_Top_Card);
				}

				/// <summary>
				/// Compares the pair rank first, then the three best cards of other ranks in order.
				/// Example: a pair of J with A,9,4 against a pair of J with A,9,3 ties on 14 and 9,
				/// then 4 beats 3, so Win.
				/// </summary>
				private static Winner CompareOnePair(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					List<int> myAllCards = playerCards.Concat(tableCards).ToList();
					List<int> opponentAllCards = opponentCards.Concat(tableCards).ToList();

					int myPair = myAllCards
						.GroupBy(GetPh)
						.Where(g => g.Count() >= 2)
						.Select(g => AceHigh(g.Key))
						.Max();

					int opPair = opponentAllCards
						.GroupBy(GetPh)
						.Where(g => g.Count() >= 2)
						.Select(g => AceHigh(g.Key))
						.Max();

					if (myPair > opPair)
					{
						return Winner.Win;
					}
					else if (myPair < opPair)
					{
						return Winner.Lose;
					}

					List<int> myKickers = myAllCards
						.Where(card => AceHigh(GetPh(card)) != myPair)
						.OrderByDescending(card => AceHigh(GetPh(card)))
						.Take(3)
						.ToList();

					List<int> opKickers = opponentAllCards
						.Where(card => AceHigh(GetPh(card)) != opPair)
						.OrderByDescending(card => AceHigh(GetPh(card)))
						.Take(3)
						.ToList();

					return CompareAces(myKickers, opKickers);
				}

				/// <summary>
				/// Compares the five best cards of each side by ace-high rank.
				/// </summary>
				private static Winner CompareHighCard(List<int> playerCards, List<int> opponentCards, List<int> tableCards)
				{
					List<int> myAllCards = playerCards.Concat(tableCards).ToList();
					List<int> opponentAllCards = opponentCards.Concat(tableCards).ToList();

					List<int> myTopFive = myAllCards.OrderByDescending(card => AceHigh(GetPh(card))).Take(5).ToList();
					List<int> opTopFive = opponentAllCards.OrderByDescending(card => AceHigh(GetPh(card))).Take(5).ToList();

					return CompareAces(myTopFive, opTopFive);
				}
			}

			public static string GenerateGuid()
			{
				return Guid.NewGuid().ToString();
			}

			/// <summary>
			/// True for null, empty or whitespace-only text.
			/// </summary>
			public static bool IsBlank(string value)
			{
				return String.IsNullOrWhiteSpace(value);
			}

			/// <summary>
			/// Converts an internationalized domain name to its ASCII (Punycode) form through
			/// IdnMapping.GetAscii. Blank input throws ArgumentException at once, and a name that
			/// GetAscii rejects is rethrown as an ArgumentException carrying the original as
			/// InnerException.
			/// </summary>
			public static string ToAsciiDomain(string unicodeString)
			{
				if (String.IsNullOrWhiteSpace(unicodeString)) { throw new ArgumentException(StringTable.GetString646(), StringTable.GetString647()); }

				IdnMapping idnMapping = new IdnMapping();
				try
				{
					return idnMapping.GetAscii(unicodeString);
				}
				catch (ArgumentException ex)
				{
					throw new ArgumentException(StringTable.GetString648(), ex);
				}
			}

			/// <summary>
			/// Works in place on the dealt list and returns that same list. It finds the first
			/// board slot (18 to 22) whose card is not in result.BestCards. If slot 22's card is
			/// one of the best cards, such a slot exists, and the 0–99 roll is at least goal, the
			/// two cards swap. Example: goal 30 swaps on rolls 30 to 99, 70 times in 100; goal 0
			/// always swaps, and 100 never does.
			/// </summary>
			public static List<int> ReplaceRiverCard(PokerEvaluator.HandResult result, List<int> card, int goal)
			{
				int target = -1;
				int random = UnityEngine.Random.Range(0, PercentRange);
				// A slot qualifies when its card differs from every best card, which makes count
				// reach BestCards.Count.
				for (int index = BoardStartIndex; index < 23; index++)
				{
					int count = 0;
					for (int j = 0; j < result.BestCards.Count; j++)
					{
						if (card[index] != result.BestCards[j])
						{
							count++;
						}
					}
					if (count == result.BestCards.Count)
					{
						target = index;
						break;
					}
				}

				// After one swap, card[22] holds a card outside BestCards, so later passes of this
				// loop no longer match and at most one swap happens.
				for (int j = 0; j < result.BestCards.Count; j++)
				{
					if (result.BestCards[j] == card[22] && target > -1 && random >= goal)
					{
						int temp = card[22];
						card[22] = card[target];
						card[target] = temp;
					}
				}

				return card;
			}

			/// <summary>
			/// True only when the label GetHandLabel builds from the first two cards equals the mxq
			/// text exactly; IsSuitedHand does the same against the mxr text.
			/// </summary>
			public static bool IsPairHand(List<int> user)
			{
				if (GetHandLabel(user[0], user[1]) == StringTable.mxq())
				{
					return true;
				}
				return false;
			}

			public static bool IsSuitedHand(List<int> user)
			{
				if (GetHandLabel(user[0], user[1]) == StringTable.mxr())
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Compares the zero-based ranks of the first two cards: 1 and 27 both give 0 and
			/// match, while 1 and 2 do not.
			/// </summary>
			public static bool IsSameRank(List<int> user)
			{
				int user1 = (user[0] - 1) % 13;
				int user2 = (user[1] - 1) % 13;
				return user1 == user2;
			}

			/// <summary>
			/// Fills the deck with 1 to 52, then shuffles it Fisher–Yates style: slot i swaps with
			/// a random slot from i to the end, since Unity's int Random.Range excludes its upper
			/// bound. Every card appears exactly once.
			/// </summary>
			public static List<int> CreateShuffledDeck()
			{
				List<int> res = new List<int>(new int[52]);

				for (int i = 0; i < 52; i++)
				{
					res[i] = i + 1;
				}

				for (int i = 0; i < res.Count; i++)
				{
					int index = UnityEngine.Random.Range(i, res.Count);
					int t = res[i];
					res[i] = res[index];
					res[index] = t;
				}

				return res;
			}

			/// <summary>
			/// Looks only at board slots 18 to 22 and groups them by rank text. value % 13 maps 13,
			/// 26, 39 and 52 to 0, which GetRankText shows as 13, so those cards still group
			/// together. True when any rank appears two or more times.
			/// </summary>
			public static bool HasPair(List<int> handcard)
			{
				Dictionary<string, int> pairslist = new Dictionary<string, int>();

				for (int j = BoardStartIndex; j < 23; j++)
				{
					var pairs = GetRankText(handcard[j] % 13);
					if (pairslist.ContainsKey(pairs))
					{
						pairslist[pairs]++;
					}
					else
					{
						pairslist.Add(pairs, 1);
					}
				}
				return pairslist.Values.Any(value => value >= 2);
			}

			/// <summary>
			/// cards holds one entry per seat: 0 leaves the seat alone, and 1, 2 or 3 selects a
			/// band that IsValidHandRank checks. Seats are handled in order on a fresh shuffle.
			/// RearrangeForHandRank only touches seat i's own pair and later positions, so earlier
			/// seats keep their cards. Returns null as soon as one seat cannot be satisfied.
			/// </summary>
			public static List<int> GenerateHand(List<int> cards)
			{
				List<int> newCards = CreateShuffledDeck();
				for (int i = 0, count = cards.Count; i < count; i++)
				{
					if (cards[i] != 0 && !IsValidHandRank(i, cards[i], newCards))
					{
						newCards = RearrangeForHandRank(i, cards[i], newCards);
						if (newCards == null) return null;
					}
				}
				return newCards;
			}

			/// <summary>
			/// Seat i's hole cards sit at 2i and 2i+1; seat 3 reads positions 6 and 7.
			/// </summary>
			public static int[] GetHoleCards(List<int> cards, int index)
			{
				return new int[] { cards[index * 2], cards[index * 2 + 1] };
			}

			/// <summary>
			/// Looks up the seat's hand label in CardNames and checks its position against a band:
			/// type 1 needs 6 or less, type 2 from 6 to 27, and type 3 from 28 to 70; any other
			/// type passes. A label missing from CardNames gives -1, which passes type 1 and fails
			/// types 2 and 3.
			/// </summary>
			public static bool IsValidHandRank(int index, int winnerType, List<int> cards)
			{
				int[] cardValue = GetHoleCards(cards, index);

				int rank = GetCardNameIndex(GetHandLabel(cardValue[0], cardValue[1]));

				bool isValid = true;
				switch (winnerType)
				{
					case 1:
						if (rank > 6) isValid = false;
						break;
					case 2:
						if (rank < 6 || rank > 27) isValid = false;
						break;
					case 3:
						if (rank < 28 || rank > 70) isValid = false;
						break;
				}

				return isValid;
			}

			/// <summary>
			/// Swaps seat i's first card with each later card j and, for every j, its second card
			/// with each card from 2i+3 on, testing after every swap. Swaps are not undone between
			/// tries, so the list keeps drifting. The first passing arrangement is returned as the
			/// same list, changed in place; null means no tried pair fit, and the list is left
			/// permuted.
			/// </summary>
			public static List<int> RearrangeForHandRank(int index, int winnerType, List<int> cards)
			{
				for (int j = index * 2 + 2, count = cards.Count; j < count; j++)
				{
					int num1_temp = cards[index * 2];
					cards[index * 2] = cards[j];
					cards[j] = num1_temp;

					for (int i = index * 2 + 3, count2 = cards.Count; i < count2; i++)
					{
						int num2_temp = cards[index * 2 + 1];
						cards[index * 2 + 1] = cards[i];
						cards[i] = num2_temp;

						if (IsValidHandRank(index, winnerType, cards)) return cards;
					}
				}
				return null;
			}

			/// <summary>
			/// True when every inner list holds only zeros; an empty outer list, or empty inner
			/// lists, also give true, because All is true on an empty sequence.
			/// </summary>
			public static bool AreAllEmpty(List<List<int>> winner)
			{
				return winner.All(innerList => innerList.All(val => val == 0));
			}

			/// <summary>
			/// Parses the text, normalizes it to UTC, then converts it to the time zone whose
			/// system id comes from StringTable. FindSystemTimeZoneById throws if the device does
			/// not know that id, and DateTime.Parse throws on text it cannot read.
			/// </summary>
			public static DateTime ParseServerTime(string timeString)
			{
				DateTime utcTime = DateTime.Parse(timeString, null, DateTimeStyles.AdjustToUniversal);
				TimeZoneInfo zone = TimeZoneInfo.FindSystemTimeZoneById(StringTable.mxs());
				DateTime zoneTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, zone);
				return zoneTime;
			}

			/// <summary>
			/// Rooms match by Idx alone; a null on either side is never a match.
			/// </summary>
			public static bool IsSameTourRoom(TourRoomListData room1_, TourRoomListData room2_)
			{
				if (room1_ == null || room2_ == null) return false;
				return room1_.Idx == room2_.Idx;
			}

			/// <summary>
			/// Equal only when both arrays have the same length and the same Idx at every position,
			/// in order. A null array or element makes them unequal, while two empty arrays are
			/// equal.
			/// </summary>
			public static bool AreTourRoomListsEqual(TourRoomListData[] oldData_, TourRoomListData[] newData_)
			{
				if (oldData_ == null || newData_ == null) return false;
				if (oldData_.Length != newData_.Length) return false;

				for (int i = 0; i < oldData_.Length; i++)
				{
					if (oldData_[i] == null || newData_[i] == null) return false;
					if (oldData_[i].Idx != newData_[i].Idx)
					{
						return false;
					}
				}
				return true;
			}

			public static int GetErrorCode(B_ERROR_C value)
			{
				return (int)value;
			}

			/// <summary>
			/// Rolls 1 to 99 and succeeds below value. Example: value 30 wins on 1 to 29, 29
			/// chances in 99; a value of 1 or less never succeeds, and 100 or more always does.
			/// </summary>
			public static bool RollChance(int value)
			{
				int matC = UnityEngine.Random.Range(1, PercentRange);
				if (matC < value)
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Picks a random multiple of step between min and max. first is the smallest multiple
			/// at or above min, last the largest at or below max, and one of the count multiples
			/// between them is drawn. Example: min 150, max 1000 and step 100 give first 200, last
			/// 1000 and count 9. A zero step or reversed bounds log an error and return 0.
			/// </summary>
			public static long RandomMultipleInRange(long min, long max, long step)
			{
				if (step == 0L)
				{
					Debug.LogError(StringTable.mxt());
					return 0L;
				}
				if (min > max)
				{
					Debug.LogError(StringTable.mxu());
					return 0L;
				}
				long first = (long)Mathf.Ceil((float)min / (float)step) * step;
				long last = (long)Mathf.Floor((float)max / (float)step) * step;
				// No multiple lies in range when, for example, min is 110, max 190 and step 100:
				// first becomes 200, which is above 190, so 0 is returned with a warning.
				if (first > max || last < min)
				{
					Debug.LogWarning(StringTable.mxv());
					return 0L;
				}
				long count = (last - first) / step + 1L;
				// Random.Range with int bounds excludes count, so index runs from 0 to count-1 and
				// last can be drawn.
				long index = UnityEngine.Random.Range(0, (int)count);
				return first + index * step;
			}

			/// <summary>
			/// Returns the token's ToString for key, or defaultValue when json is null, the key is
			/// absent or its token is null.
			/// </summary>
			public static string GetJsonString(JObject json, string key, string defaultValue = "")
			{
				if (json != null && json.ContainsKey(key) && json[key] != null)
				{
					return json[key].ToString();
				}
				return defaultValue;
			}

			public static bool ContainsCard(List<int> cards, int card)
			{
				return cards.Contains(card);
			}

			/// <summary>
			/// Structural comparison of the two objects and all nested tokens, not a reference
			/// check.
			/// </summary>
			public static bool JsonEquals(JObject first, JObject second)
			{
				return JToken.DeepEquals(first, second);
			}

			public static string FormatLong(long value)
			{
				return value.ToString(StringTable.mxw());
			}

			/// <summary>
			/// Strings of four or more characters keep their first and last character and replace
			/// each inner one with the mxy text. Shorter strings keep only the first character,
			/// followed by the mxx text. Example: a six-character input keeps characters 1 and 6
			/// with four masks between them. An empty string throws when num[0] is read, and null
			/// throws at Length.
			/// </summary>
			public static string MaskString(string num)
			{
				string result = StringTable.GetString127();

				if (num.Length < 4)
				{
					result = num[0].ToString() + StringTable.mxx();
				}
				else
				{
					for (int i = 0, count = num.Length; i < count; i++)
					{
						if (i == 0 || i == count - 1)
						{
							result += num[i].ToString();
						}
						else
						{
							result += StringTable.mxy();
						}
					}
				}

				return result;
			}

			/// <summary>
			/// True only when card strictly beats every other hand in winner on the board cards
			/// and, when anotherRule is set, AllowStrongHand lets its class through. An empty
			/// winner list gives false. Entries with the same two hole cards in either order are
			/// taken as card itself and skipped, as are entries the evaluator returns as null.
			/// Ranking relies on PHandJokbo values growing with hand strength; equal classes go to
			/// HandComparer, where only Win counts.
			/// </summary>
			public static bool IsWinningHand(List<int> card, List<List<int>> winner, List<int> cards, bool anotherRule = true)
			{
				PokerEvaluator.HandResult game = PokerEvaluator.EvaluateValidated(card, cards);

				int count = winner.Count;

				if (count < 1)
				{
					return false;
				}

				for (int i = 0; i < count; i++)
				{
					PokerEvaluator.HandResult opponent = PokerEvaluator.EvaluateValidated(winner[i], cards);
					if (opponent != null)
					{
						// When the first hole cards agree, the second ones must agree too;
						// otherwise both must match crosswise, so (a, b) equals (a, b) or (b, a).
						bool sameHoleCards = game.HoleCards[0] == opponent.HoleCards[0]
							? game.HoleCards[1] == opponent.HoleCards[1]
							: game.HoleCards[0] == opponent.HoleCards[1] && game.HoleCards[1] == opponent.HoleCards[0];
						if (sameHoleCards)
						{
							continue;
						}

						if (game.Hand < opponent.Hand)
						{
							return false;
						}
						if (game.Hand == opponent.Hand && HandComparer.CompareHands(game.HoleCards, opponent.HoleCards, cards, game.Hand) != HandComparer.Winner.Win)
						{
							return false;
						}
					}
				}

				// The gate runs last, so HighHandCounter only changes for hands that already beat
				// every opponent.
				if (anotherRule && !AllowStrongHand(game.Hand))
				{
					return false;
				}

				return true;
			}

			/// <summary>
			/// Any class without a case, such as high card up to three of a kind, passes and resets
			/// HighHandCounter. A straight or better needs the counter to have reached
			/// HighHandInterval, which resets it to 0, and a roll below that class's chance;
			/// otherwise the counter grows by one and false is returned. Example: interval 3,
			/// counter 3, a Flush and FlushChance 40: a roll of 25 returns true with the counter at
			/// 0, while 60 returns false with the counter at 1.
			/// </summary>
			private static bool AllowStrongHand(PokerEvaluator.PHandJokbo phJokBo)
			{
				bool intervalReached = false;
				int option_random = UnityEngine.Random.Range(0, PercentRange);
				if (HighHandCounter >= HighHandInterval)
				{
					HighHandCounter = 0;
					intervalReached = true;
				}

				switch (phJokBo)
				{
					case PokerEvaluator.PHandJokbo.Straight:
						if (intervalReached && option_random < StraightChance)
						{
							return true;
						}
						break;
					case PokerEvaluator.PHandJokbo.Flush:
						if (intervalReached && option_random < FlushChance)
						{
							return true;
						}
						break;
					case PokerEvaluator.PHandJokbo.FullHouse:
						if (intervalReached && option_random < FullHouseChance)
						{
							return true;
						}
						break;
					case PokerEvaluator.PHandJokbo.FourOfAKind:
						if (intervalReached && option_random < FourOfAKindChance)
						{
							return true;
						}
						break;
					case PokerEvaluator.PHandJokbo.StraightFlush:
						if (intervalReached && option_random < StraightFlushChance)
						{
							return true;
						}
						break;
					case PokerEvaluator.PHandJokbo.RoyalFlush:
						if (intervalReached && option_random < RoyalFlushChance)
						{
							return true;
						}
						break;
					default:
						HighHandCounter = 0;
						return true;
				}
				HighHandCounter++;
				return false;
			}

			/// <summary>
			/// Gives -1 when text is not in CardNames.
			/// </summary>
			public static int GetCardNameIndex(string text)
			{
				return CardNames.IndexOf(text);
			}

			/// <summary>
			/// Takes ranks computed as value % 13, turns 0 into 13, puts 1 first and otherwise puts
			/// the higher rank first. Example: (5, 0) gives (13, 5), and (12, 1) gives (1, 12).
			/// </summary>
			public static (int, int) NormalizeRankPair(int a, int b)
			{
				if (a == 0) a = 13;
				if (b == 0) b = 13;
				if (a == 1) return (a, b);
				if (b == 1) return (b, a);
				if (a > b) return (a, b);
				else return (b, a);
			}

			/// <summary>
			/// Builds a label from two rank texts ordered by NormalizeRankPair, plus a suffix when
			/// the ranks differ: lme when the suits match and mxz otherwise; pairs get no suffix.
			/// Example: 14 and 26 are both suit 1, so they give the texts for 1 and 13 followed by
			/// lme; 1 and 27 give a pair label with no suffix. Values below 1 return GetString127.
			/// </summary>
			public static string GetHandLabel(int num1, int num2)
			{
				if (num1 < 1 || num2 < 1) return StringTable.GetString127();
				string prt = StringTable.GetString127();
				int kind1 = (num1 - 1) / 13;
				int kind2 = (num2 - 1) / 13;
				num1 = num1 % 13;
				num2 = num2 % 13;
				(num1, num2) = NormalizeRankPair(num1, num2);
				prt += GetRankText(num1);
				prt += GetRankText(num2);
				if (num1 != num2)
				{
					if (kind1 == kind2)
					{
						prt += StringTable.lme();
					}
					else prt += StringTable.mxz();
				}
				return prt;
			}

			/// <summary>
			/// Returns the suit index 0 to 3 that both cards share, or -1 when their suits differ.
			/// </summary>
			public static int GetCommonSuit(int num1, int num2)
			{
				int kind1 = (num1 - 1) / 13;
				int kind2 = (num2 - 1) / 13;
				if (kind1 == kind2)
				{
					return kind1;
				}
				return -1;
			}

			/// <summary>
			/// Reverses suit order into a priority: suit 0 gives 4, 1 gives 3, 2 gives 2 and 3
			/// gives 1. Example: card 40 is in suit 3 and returns 1. Values outside 1 to 52 can
			/// miss the switch and return the raw suit index.
			/// </summary>
			public static int GetRankPriority(int num)
			{
				int kind = (num - 1) / 13;

				switch (kind)
				{
					case 0:
						kind = 4;
						break;
					case 1:
						kind = 3;
						break;
					case 2:
						kind = 2;
						break;
					case 3:
						kind = 1;
						break;
				}
				return kind;
			}

			/// <summary>
			/// Texts for 1 and 10 to 13 come from StringTable, and the other ranks print as digits.
			/// 0 is read as 13, so value % 13 can be passed directly; -1 returns GetString127.
			/// </summary>
			public static string GetRankText(int num)
			{
				if (num == -1) return StringTable.GetString127();

				var prt = StringTable.GetString127();
				if (num == 0)
				{
					num = 13;
				}

				switch (num)
				{
					case 1:
						prt = StringTable.GetString149();
						break;
					case 10:
						prt = StringTable.GetString412();
						break;
					case 11:
						prt = StringTable.GetString150();
						break;
					case 12:
						prt = StringTable.GetString151();
						break;
					case 13:
						prt = StringTable.GetString152();
						break;
					default:
						prt = num.ToString();
						break;
				}

				return prt;
			}

			/// <summary>
			/// Derives the suit number as value / 13 + 1 and the rank as value % 13. A rank of 0
			/// marks the last card of a suit, so it becomes 13 and the suit steps back one.
			/// Example: 13 gives rank 13 in suit 1, 14 gives rank 1 in suit 2, and 52 gives rank 13
			/// in suit 4. The suffix depends on the CARD_KIND member the suit number casts to, and
			/// a number matching no case gets none.
			/// </summary>
			public static string GetCardText(int num)
			{
				if (num < 1) return StringTable.GetString127();

				var prt = StringTable.GetString127();
				CARD_KIND kind = (CARD_KIND)(num / 13 + 1);
				num = num % 13;
				if (num == 0)
				{
					num = 13;
					kind -= 1;
				}
				switch (num)
				{
					case 1:
						prt = StringTable.GetString149();
						break;
					case 10:
						prt = StringTable.GetString412();
						break;
					case 11:
						prt = StringTable.GetString150();
						break;
					case 12:
						prt = StringTable.GetString151();
						break;
					case 13:
						prt = StringTable.GetString152();
						break;
					default:
						prt = num.ToString();
						break;
				}
				switch (kind)
				{
					case CARD_KIND.CLOVER:			prt += StringTable.mya();break;
					case CARD_KIND.HEART:			prt += StringTable.mvj();break;
					case CARD_KIND.DIAMOND:			prt += StringTable.mvi();break;
					case CARD_KIND.SPACE:			prt += StringTable.lme();break;
				}

				return prt;
			}

			/// <summary>
			/// When AllowedActions[1] is 1, the amount is the big blind plus MySeat.BetCap;
			/// otherwise it is twice AllowedAmounts[2] plus BetCap. A small blind is added when
			/// ShowdownCount is 2, the table is not active and this seat holds the dealer button.
			/// Example: big blind 200, BetCap 0 and that last case with a small blind of 100 give
			/// 300. Returns 0 when AllowedActions is null.
			/// </summary>
			public static long GetCallAmount(Data_Holdem holdemInfo)
			{
				long maxcost = 0;
				if (holdemInfo.CurrentTurn.AllowedActions == null)
				{
					return maxcost;
				}
				if (holdemInfo.CurrentTurn.AllowedActions[1] == 1)
				{
					maxcost = holdemInfo.RoomSettings.BigBlind + holdemInfo.MySeat.BetCap;
				}
				else maxcost = holdemInfo.CurrentTurn.AllowedAmounts[2] * 2L + holdemInfo.MySeat.BetCap;

				if (holdemInfo.ShowdownCount == 2 && !holdemInfo.IsActive && holdemInfo.MySeat.IsDealerButton)
				{
					maxcost += holdemInfo.RoomSettings.SmallBlind;
				}
				return maxcost;
			}

			/// <summary>
			/// Returns AllowedAmounts[3] minus AllowedAmounts[2], or 0 when the info, its turn or
			/// the amounts are null. Example: [2] of 400 and [3] of 1000 give 600.
			/// </summary>
			public static long GetRaiseStep(Data_Holdem info_)
			{
				if (info_ == null) return 0;
				if (info_.CurrentTurn == null) return 0;
				if (info_.CurrentTurn.AllowedAmounts == null) return 0;
				return (info_.CurrentTurn.AllowedAmounts[3] - info_.CurrentTurn.AllowedAmounts[2]);
			}

			/// <summary>
			/// item plus the myc text is escaped, so regex metacharacters in it match literally,
			/// then wrapped in the myb and lly pattern parts. Every match in value is replaced with
			/// GetString127.
			/// </summary>
			public static string ReplaceTaggedText(string value, string item)
			{
				string pattern = StringTable.myb() + Regex.Escape(item + StringTable.myc()) + StringTable.lly();

				return Regex.Replace(value, pattern, StringTable.GetString127());
			}

			/// <summary>
			/// Clones the component's whole GameObject under parent_trs and returns the clone's
			/// component of the same type.
			/// </summary>
			public static T InstantiateComponent<T>(T type, Transform parent_trs) where T : Component
			{
				return Instantiate(type.gameObject, parent_trs).GetComponent<T>();
			}

			/// <summary>
			/// Appends count new inactive clones to list_, leaving existing entries in place so
			/// callers can grow a pool.
			/// </summary>
			public static void PoolComponents<T>(List<T> list_, int count, T type, Transform parent_trs) where T : Component
			{
				for (int i = 0; i < count; i++)
				{
					T _obj = InstantiateComponent(type, parent_trs);
					_obj.gameObject.SetActive(false);

					list_.Add(_obj);
				}
			}

			/// <summary>
			/// Hides every entry; the GameObjects stay in the list for reuse.
			/// </summary>
			public static void DeactivateComponents<T>(List<T> list_) where T : Component
			{
				foreach (T obj in list_)
				{
					obj.gameObject.SetActive(false);
				}
			}

			/// <summary>
			/// Hides the components from index start on, the rows that a shorter list leaves over.
			/// </summary>
			public static void DeactivateComponents<T>(List<T> list_, int start) where T : Component
			{
				for (int i = start; i < list_.Count; i++)
				{
					list_[i].gameObject.SetActive(false);
				}
			}

			/// <summary>
			/// Converts through Json.NET. Any failure is caught and logged with the target type and
			/// the token text, and default(T) is returned, which is null for reference types and
			/// the zero value for structs.
			/// </summary>
			public static T ToObjectOrDefault<T>(JToken token_)
			{
				T tokenObj;
				tokenObj = default(T);
				try
				{
					tokenObj = token_.ToObject<T>();
				}
				catch (Exception)
				{
					HoldemUtility.NoOpTaggedLogD(StringTable.mev(), StringTable.mfc() + (typeof(T))?.ToString() + StringTable.mfd() + token_.ToString(), true);
				}
				return tokenObj;
			}
		}
	}
}
