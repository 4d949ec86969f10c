/*
 * Runs a Unity sign-up form: it validates the typed fields, checks the ID and nickname with the
 * server, resolves a referral and then posts the registration. The isId and isNick flags are set
 * by the two check callbacks and cleared by CheckIdEdit and CheckNickEdit when the text changes.
 * OnClickRegist needs both flags, then runs the local checks in order and calls ReferralCheck.
 * ReferralCheck starts a chain of lookup callbacks that ends in TryRegist. Start builds the Tab
 * order over the input fields, and Update moves through that order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using App.Resources;
using TALRAREL.Network;
using TALRAREL.Event;
using TALRAREL.Data;
using TALRAREL.Sound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class RegisterPanel : MonoBehaviour
{
	[SerializeField] private InputField accountInput; //아이디
	[SerializeField] private InputField nickInput; //닉네임
	[SerializeField] private InputField pwInput; //비밀번호
	[SerializeField] private InputField pwcInput;//비밀번호확인
	[SerializeField] private InputField phoneInput;//전화번호
	[SerializeField] private InputField referralInput;//추천인
	[SerializeField] private InputField bankNameInput;//예금주
	[SerializeField] private InputField bankNumberInput;//계좌번호
	[SerializeField] private InputField recommender_nickInput;//추천인 닉네임
	[SerializeField] private Dropdown bankDropdown;//은행 드롭다운 값
	[SerializeField] private Button idCheckBtn; //id중복체크버튼
	[SerializeField] private Button nickCheckBtn;//닉네임중복체크버튼
	/// <summary>
	/// Both must be true before OnClickRegist goes on; only the success callbacks of the server
	/// checks set them.
	/// </summary>
	bool isId = false;
	bool isNick = false;
	/// <summary>
	/// Holds the text of the chosen dropdown option, not its index; TryRegist sends this value.
	/// </summary>
	string bankSelect = StringTable.GetString127(); //은행에 저장되는 값

	/// <summary>
	/// Tab and click order; the position in this array is the index used by NextInput,
	/// PreviousInput and OnSelectField.
	/// </summary>
	InputField[] inputFields;
	private int currentInputIndex = 0;

	/// <summary>
	/// Filled from a referral lookup response and sent with the sign-up; it stays 0 until a lookup
	/// succeeds.
	/// </summary>
	private int referral_idx = 0;
	/// <summary>
	/// Resets before showing, so a reopened panel never keeps flags or text from an earlier
	/// attempt.
	/// </summary>
	public void Open()
	{
		ResetRegist();
		gameObject.SetActive(true);
	}
	void Start()
	{
		// Assumes Global_Data.g_bank_list has at least one entry, because OnClickBank(0) below
		// reads options[0].
		bankDropdown.ClearOptions();
		bankDropdown.AddOptions(Global_Data.g_bank_list);
		bankDropdown.onValueChanged.AddListener(OnClickBank);//드롭다운 초기화

		bankDropdown.value = 0;//드롭다운 초기화
		// Setting value to 0 may not raise onValueChanged when it is already 0, so the handler is
		// called directly to fill bankSelect.
		OnClickBank(0);

		inputFields = new InputField[]
		{
			accountInput, nickInput, pwInput, pwcInput, phoneInput, referralInput, bankNameInput,
			bankNumberInput, recommender_nickInput
		};//Tap으로 인풋필드 이동하기 위해 배열 처리

		pwInput.onValueChanged.AddListener(OnPasswordChanged);
		pwcInput.onValueChanged.AddListener(OnConfirmPasswordChanged);
		SelectInput(0);
		// Start runs once per component, so each field gets exactly one EventTrigger for clicks.
		foreach (var field in inputFields)
		{
			EventTrigger trigger = field.gameObject.AddComponent<EventTrigger>();
			AddSelectEvent(trigger, field);
		}
	}
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}
	/// <summary>
	/// editNickname and editID are not reset here, so after a reopen CheckNickEdit and CheckIdEdit
	/// compare against the last text they saw.
	/// </summary>
	void ResetRegist()
	{
		isId = false;
		isNick = false;
		accountInput.text = StringTable.GetString127();
		nickInput.text = StringTable.GetString127();
		pwInput.text = StringTable.GetString127();
		pwcInput.text = StringTable.GetString127();
		phoneInput.text = StringTable.GetString127();
		referralInput.text = StringTable.GetString127();
		bankNameInput.text = StringTable.GetString127();
		bankNumberInput.text = StringTable.GetString127();
		recommender_nickInput.text = StringTable.GetString127();
		referralCode = StringTable.GetString127();
		PhoneNum = StringTable.GetString127();
		referral_idx = 0;
		idCheckBtn.interactable = true;
		nickCheckBtn.interactable = true;
	}
	void OnClickBank(int index)
	{
		bankSelect = bankDropdown.options[index].text;
	}

	//NICK 중복체크
	public void OnClickNickCheck()
	{
		int length = nickInput.text.Length;

		// The bounds are inclusive: a 2-character nickname passes and an 11-character one fails.
		if (!IsLengthBetween(length, 2, 10))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString730(), null, null, null));
			return;
		}
		if (Global_Data.MatchesRegexPattern(nickInput.text))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString731(), null, null, null));
			return;
		}
		if (Global_Data.MatchesPattern(nickInput.text))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString732(), null, null, null));
			return;
		}

		// On success the check button is locked until CheckNickEdit sees a changed nickname; on
		// failure the flag is cleared, and only DUPLICATENICK gets its own message.
		NetworkClient.SendPost(NetworkRoutines.SendTokenFieldRoutine(nickInput.text,
			(JToken token) =>
			{
				isNick = true;
				nickCheckBtn.interactable = false;
				GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString710(), null, null, null));
			},
			(eErrorSymbol js) =>
			{
				isNick = false;
				nickCheckBtn.interactable = true;
				if (js == eErrorSymbol.DUPLICATENICK)
				{
					GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString785(), null, null, null));
					return;
				}
				NetworkClient.ShowWebErrorMsg(js);
			}));
	}

	//----ID 중복체크
	public void OnClickIdCheck()
	{
		int length = accountInput.text.Length;

		// The ID must be 6 to 15 characters long, must not match the shared pattern and must
		// contain no Hangul before it is sent to the server.
		if (!IsLengthBetween(length, 6, 15))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString753(), null, null, null));
			return;
		}
		if (Global_Data.MatchesRegexPattern(accountInput.text))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString754(), null, null, null));
			return;
		}
		if (Global_Data.ContainsHangul(accountInput.text))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString755(), null, null, null));
			return;
		}
		NetworkClient.SendPost(NetworkRoutines.SendIdAndTokenRoutine(accountInput.text, 4,
			(JToken token) =>
			{
				isId = true;
				idCheckBtn.interactable = false;
				GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString708(), null, null, null));
			},
			(eErrorSymbol js) =>
			{
				isId = false;
				idCheckBtn.interactable = true;
				NetworkClient.ShowWebErrorMsg(js);
			}));
	}
	#region 
	public void OnClickRegist()
	{
		// Cleared on every attempt so that values from an earlier failed attempt cannot reach
		// TryRegist.
		referralCode = StringTable.GetString127();
		PhoneNum = StringTable.GetString127();
		if (!isId)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString733(), null, null, null));
			return;
		}
		if (!isNick)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString734(), null, null, null));
			return;
		}
		// The checks stop at the first failure, and each shows its own dialog, so only one message
		// appears per click.
		if (!PasswordCheck())
			return;

		if (!ChangePhoneNumber())
		{
			return;
		}
		if (!bankNameCheck())
			return;
		if (!bankNumberCheck())
			return;
		if (!RecommenderNickCheck())
			return;

		// Its return value is ignored: true only means a lookup was sent, and registration
		// continues in the lookup callbacks.
		ReferralCheck();
	}
	#endregion
	private bool ChangePhoneNumber()//핸드폰 번호 형식 맞추기
	{
		int length = phoneInput.text.Length;

		// The raw text must be exactly 11 characters before the pattern is tried.
		if (length != 11)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.InvalidPhoneNumber, null, null, null));
			return false;
		}

		PhoneNum = phoneInput.text;

		var regex = new System.Text.RegularExpressions.Regex(StringTable.GetString792());
		var match = regex.Match(PhoneNum);

		if (match.Success)
		{
			// Rebuilds PhoneNum from the first three capture groups joined by
			// StringTable.GetString345(); the pattern from GetString792 must define at least these
			// groups.
			PhoneNum = match.Groups[1].Value + StringTable.GetString345() + match.Groups[2].Value + StringTable.GetString345() + match.Groups[3].Value;
		}
		else
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.InvalidPhoneNumber, null, null, null));
			return false;
		}

		return true;
	}
	private bool ReferralCheck()
	{
		// An empty referral field or one equal to GetString676 is rejected before any request is
		// sent.
		if (referralInput.text.Length < 1)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString675(), null, null, null));
			return false;
		}
		if (referralInput.text == StringTable.GetString676())
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString677(), null, null, null));
			return false;
		}
		// A network error here is only logged, so the user sees no dialog and registration does
		// not continue.
		NetworkClient.SendPost(NetworkRoutines.SendTokenLookupRoutine(referralInput.text, new OnResponseSuccess(OnReferralLookup),
			(eErrorSymbol js) =>
			{
				UnityEngine.Debug.LogError(StringTable.GetString666() + js.ToString());
			}));
		return true;
	}
	private void OnReferralLookup(JToken token)
	{
		// A null result falls through to a second lookup by token; otherwise the index comes from
		// the first response and no referral code is sent.
		if (token == null)
		{
			NetworkClient.SendPost(NetworkRoutines.SendTokenRoutine(referralInput.text, new OnResponseSuccess(OnReferralTokenResponse),
				(eErrorSymbol js) =>
				{
					UnityEngine.Debug.LogError(StringTable.GetString666() + js.ToString());
				}));
			return;
		}
		JObject json = JObject.Parse(token.ToString());
		// int.Parse throws if the field is missing or not a whole number, and TryRegist is then
		// not reached.
		referral_idx = int.Parse(json[StringTable.GetString769()].ToString());
		referralCode = StringTable.GetString127();
		TryRegist();
	}
	/// <summary>
	/// Second lookup result: null means the referral was not found, so the user is told and
	/// registration stops here.
	/// </summary>
	private void OnReferralTokenResponse(JToken token)
	{
		if (token == null)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString677(), null, null, null));
			return;
		}
		JObject json = JObject.Parse(token.ToString());
		referral_idx = int.Parse(json[StringTable.GetString786()].ToString());
		referralCode = json[StringTable.GetString787()].ToString();
		TryRegist();
	}
	bool PasswordCheck()
	{
		// Blanks are removed from both fields and written back into them, so the lengths and the
		// comparison below use the stripped text.
		pwInput.text = NoBlank(pwInput.text);
		pwcInput.text = NoBlank(pwcInput.text);

		int lengthPW = pwInput.text.Length;
		int lengthPWC = pwcInput.text.Length;
		// Each field must hold 6 to 15 characters after stripping; for example, 5 fails and 15
		// passes.
		if (!IsLengthBetween(lengthPW, 6, 15))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString688(), null, null, null));
			return false;
		}
		if (!IsLengthBetween(lengthPWC, 6, 15))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString689(), null, null, null));
			return false;
		}
		if (pwInput.text != pwcInput.text)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.PasswordMismatch, null, null, null));
			return false;
		}
		if (Global_Data.MatchesRegexPattern(pwInput.text))
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString690(), null, null, null));
			return false;
		}
		return true;
	}
	bool bankNameCheck()
	{
		if (bankNameInput.text.Length < 1)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString684(), null, null, null));
			return false;
		}
		// The tagged-text replacement is written back into the field, so TryRegist sends the
		// replaced name.
		bankNameInput.text = Global_Data.Function.ReplaceTaggedText(bankNameInput.text, StringTable.GetString345());
		return true;
	}
	bool bankNumberCheck()
	{
		if (bankNumberInput.text.Length < 1)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString704(), null, null, null));
			return false;
		}
		return true;
	}
	bool RecommenderNickCheck()
	{
		if (recommender_nickInput.text.Length < 1)
		{
			GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString711(), null, null, null));
			return false;
		}
		return true;
	}
	void SelectInput(int index)
	{
		// Out-of-range indexes are ignored, which includes -1 from Array.IndexOf when a field is
		// not in the array.
		if (index >= 0 && index < inputFields.Length)
		{
			inputFields[index].Select();
			inputFields[index].ActivateInputField();
		}
	}
	void TryRegist()
	{
		// Sends everything gathered by the checks: PhoneNum from ChangePhoneNumber, bankSelect
		// from the dropdown, and referralCode and referral_idx from the lookup callbacks.
		NetworkClient.SendPost(NetworkRoutines.SignUpWithDetailsRoutine(accountInput.text, pwInput.text, 4, PhoneNum, false, false,
			nickInput.text, bankSelect, bankNameInput.text, bankNumberInput.text, recommender_nickInput.text, referralCode, Global_Data.real, referral_idx,
			new OnResponseSuccess(OnRegisterResponse),
			(eErrorSymbol js) =>
			{
				// Only ALREADYUSERID gets its own message; every other error shows the generic
				// failure dialog.
				if (js == eErrorSymbol.ALREADYUSERID)
				{
					GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.AlreadyUsedId, null, null, null));
					return;
				}
				GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.RegisterFailed, null, null, null));
			}));
	}
	/// <summary>
	/// Both bounds are inclusive: with min 6 and max 15, the values 6 and 15 return true and 16
	/// returns false.
	/// </summary>
	bool IsLengthBetween(int keyValue, int min, int max)
	{
		if (keyValue < min || keyValue > max)
		{
			return false;
		}
		return true;
	}
	private void AddSelectEvent(EventTrigger trigger, InputField field)
	{
		EventTrigger.Entry selectEntry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
		// Captures the field, so each click selects the field it was added to and updates
		// currentInputIndex.
		selectEntry.callback.AddListener((data) => { OnSelectField(field); });
		trigger.triggers.Add(selectEntry);
	}
	void OnSelectField(InputField field)
	{
		// Keeps the Tab position in step with mouse clicks, so the next Tab moves on from the
		// clicked field.
		currentInputIndex = Array.IndexOf(inputFields, field);
		SelectInput(currentInputIndex);
	}
	/// <summary>
	/// Clears the nickname check only when the text differs from the last value seen, which
	/// re-enables the check button.
	/// </summary>
	public void CheckNickEdit()
	{
		if (editNickname != nickInput.text)
		{
			editNickname = nickInput.text;
			isNick = false;
			nickCheckBtn.interactable = true;
		}
	}
	public void CheckIdEdit()
	{
		if (editID != accountInput.text)
		{
			editID = accountInput.text;
			isId = false;
			idCheckBtn.interactable = true;
		}
	}
	/// <summary>
	/// Despite its name, this edits bankNameInput: it applies two regex replacements and writes the
	/// result back.
	/// </summary>
	public void CheckAccountEdit()
	{
		string accountText = System.Text.RegularExpressions.Regex.Replace(bankNameInput.text, StringTable.GetString702(), StringTable.GetString127());
		accountText = System.Text.RegularExpressions.Regex.Replace(accountText, StringTable.GetString703(), StringTable.GetString345());
		bankNameInput.text = accountText;
	}
	string NoBlank(string _str)
	{
		return _str.Replace(StringTable.GetString327(), StringTable.GetString127());
	}
	void Update()
	{
		// Tab goes forward. Going back needs Shift pressed while Tab is already held; if Shift is
		// held before Tab is pressed, the Tab press moves forward instead.
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			NextInput();
		}
		if (Input.GetKey(KeyCode.Tab))
		{
			if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
			{
				PreviousInput();
			}
		}
	}
	private void OnPasswordChanged(string value)
	{
		var pwText = System.Text.RegularExpressions.Regex.Replace(value, StringTable.GetString712(), StringTable.GetString127());
		// Writing to text raises onValueChanged again; the inequality check stops this repeating,
		// because the second call finds nothing left to strip.
		if (pwText != value)
		{
			pwInput.text = pwText;
		}
	}

	private void OnConfirmPasswordChanged(string value)
	{
		var pwcText = System.Text.RegularExpressions.Regex.Replace(value, StringTable.GetString712(), StringTable.GetString127());
		if (pwcText != value)
		{
			pwcInput.text = pwcText;
		}
	}
	public void OnRegisterResponse(JToken token)
	{
		// The dialog's button callback is OnClickClose, so confirming a successful registration
		// hides the panel.
		GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.RegisterSuccess, new UnityAction(OnClickClose), null, null));
	}
	void NextInput()
	{
		// Wraps around at the end: with 9 fields, index 8 goes to (8+1)%9 = 0.
		currentInputIndex = (currentInputIndex + 1) % inputFields.Length;
		SelectInput(currentInputIndex);
	}
	void PreviousInput()
	{
		// Adding Length keeps the value non-negative before the modulo: from index 0 with 9
		// fields, (0-1+9)%9 = 8.
		currentInputIndex = (currentInputIndex - 1 + inputFields.Length) % inputFields.Length;
		SelectInput(currentInputIndex);
	}
	/// <summary>
	/// These hold the last text seen by CheckNickEdit and CheckIdEdit, so those methods can tell
	/// when the text has changed.
	/// </summary>
	string editNickname = StringTable.GetString127(), editID = StringTable.GetString127();
	string referralCode = StringTable.GetString127(), PhoneNum = StringTable.GetString127();
}
