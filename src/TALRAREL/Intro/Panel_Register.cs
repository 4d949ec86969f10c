/*
 * Switches between a login tab and a register tab, greying the inactive tab's label. The taldeTec
 * login event and the sign-up success event both open the login tab. Each passes a string on to
 * the login content: the sign-up email, or a fixed table string.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using App.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Intro
{
	public class Panel_Register : Panel_Animation
	{
		[SerializeField] Text t_login;
		[SerializeField] Text t_regis;
		[SerializeField] Graphic_LoginContent loginContent;
		[SerializeField] Graphic_RegisterContent regisContent;

		protected override void Awake()
		{
			base.Awake();
			GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClicktaldeTecLogin, OnClicktaldeTecLogin);
			GlobalEventSystem.Instance.AddPrimaryListener2<string>(eEventType.SignUpSuccessT1, SignUpSuccess);
			// The login content takes the stored auto-login flag as soon as the panel wakes.
			loginContent.SetAutoLogin(Global_Data.AutoLogin);
		}
		void OnClicktaldeTecLogin()
		{
			CloseBtnClick();
			OnClickLoginTab(StringTable.GetString127());
		}
		void SignUpSuccess(string email)
		{
			OnClickLoginTab(email);
		}
		void RegisterContentDisable() {
			regisContent.gameObject.SetActive(false);

		}
		/// <summary>
		/// The string s defaults to empty and goes straight to loginContent.Active. This method
		/// only hides the register content; showing the login side is left to Active.
		/// </summary>
		public void OnClickLoginTab(string s = "")
		{
			RegisterContentDisable();
			t_regis.color = Color.gray;
			t_login.color = Color.white;
			loginContent.Active(s);
		}
		public void OnClickRegisterTab()
		{
            RegisterContentDisable();
			loginContent.gameObject.SetActive(false);
			t_login.color = Color.gray;
			t_regis.color = Color.white;
			regisContent.Active();
		}

	}
}
