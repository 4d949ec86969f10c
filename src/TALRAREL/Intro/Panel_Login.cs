/*
 * Runs the login panel. On wake it labels the account buttons and subscribes to game start so the
 * panel closes itself. Login starts in one of two ways. A preset account button sets a server tag
 * and token directly. Google or Apple auth reports back through Callback. A successful login
 * dispatches Lobby_Login_Try to the global event system.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;
using App.Resources;

namespace TALRAREL.Intro
{
	public class Panel_Login : Panel_Animation
	{
		[SerializeField] AuthGoogle _authGoogle;
		[SerializeField] AuthApple _authApple;

		public Button[] t_name;
		[SerializeField] Button google;
		[SerializeField] Button apple;

		protected override void Awake()
		{
			base.Awake();
			// Buttons 0–9 get the company prefix and later buttons get the test prefix. The number
			// shown is i+1, so button 0 reads as the prefix followed by 1.
			for (int i = 0; i < t_name.Length; i++)
			{
				if (i < 10)
				{
					t_name[i].transform.GetChild(0).GetComponent<Text>().text = StringTable.GetCompanyAccountPrefix() + (i+1).ToString();
				}
				else if(i >= 10)
				{
					t_name[i].transform.GetChild(0).GetComponent<Text>().text = StringTable.GetTestAccountPrefix() + (i + 1).ToString(); ;
				}
			}
			// The game-start event closes this panel through EventTest.
			GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickGameStart, EventTest);
		}
		void EventTest()
		{
			CloseBtnClick();
		}
		public void OnClickLogin(int index)
		{
			// The tag uses index itself, not index+1. For example, index 12 gives the test prefix
			// followed by 12.
			if (index < 10)
			{
				Global_Data.ServerInfo.Tag = StringTable.GetCompanyAccountPrefix() + index.ToString();
			}
			else if(index >= 10)
			{
				Global_Data.ServerInfo.Tag = StringTable.GetTestAccountPrefix() + index.ToString();
				;
			}
			Global_Data.LastLoginToken = StringTable.GetString131();
			Global_Data.LoginSocialType = SocialType.Company;
			GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Login_Try);
		}

		public void OnClickGoogleLogin()
		{
			_authGoogle.Start_(Callback);
		}
		public void OnClickAppleLogin()
		{
			_authApple.Start_(Callback);
		}

		public void Reserved()
		{
		}

		public void OnClicktaldeTecLogin()
		{
			GlobalEventSystem.Instance.Dispatch(eEventType.OnClicktaldeTecLogin);
		}

		/// <summary>
		/// Google and Apple auth both report here. The LoginModuleInit block is destroyed after
		/// either success or failure. On success the social type name is saved to PlayerPrefs.
		/// </summary>
		void Callback(SocialType type, LogInResult result)
		{
			if (result == LogInResult.Success)
			{
				PlayerPrefs.SetString(StringTable.GetSocialTypeKey(), type.ToString());
				GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Login_Try);
			}
			else
			{
				GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.LoginFailed, null, null, null));
				Debug.Log(type.ToString() + StringTable.GetLoginFailedText() + result.ToString());
			}
			GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.LoginModuleInit);
		}
	}
}
