/*
 * Drives the sign-in and sign-up screens with the text commands sent through Do, which type into
 * inputs, click handlers and dump objects. Each test then checks three things: the global message
 * dialog, private form fields read by reflection, and the accounts held by Server.Store. The
 * helpers set up shared starting points. TwoPageFormSecondPage boots and walks the two-page form
 * past its terms page, DetailedFormChecked boots and clears the detailed form's ID and nickname
 * checks with the server, and LogIn fills in and submits the login content. Tests that need an
 * existing account add it with AddAccount before Booted, so the server already holds it when the
 * flow reaches it.
 */
using System;
using System.Reflection;
using App.Resources;
using StandInServer;
using TALRAREL.Data;
using TALRAREL.Intro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs A7-A11: Google/Apple sign-in, the two sign-up forms, terms consent, the first nickname;
    /// then the rules they rest on (password rule, ID checks, duplicate nickname).</summary>
    public class SignUpTests : GameTest
    {
        // ---- helpers ----

        /// <summary>The title is up and the server list has arrived.</summary>
        /// <summary>The text of the global dialog while it is shown, else null.</summary>
        private static string DialogText()
        {
            // The MessageDialog dump lists one component per line; the first line starting with
            // this label carries the dialog's info text right after the label.
            const string label = "infoText [Text]: ";
            // Do returns the dump as one string, so it is split into lines and each line is
            // trimmed before matching.
            foreach (string line in Do("show MessageDialog").Split('\n'))
                if (line.Trim().StartsWith(label, StringComparison.Ordinal))
                    return line.Trim().Substring(label.Length);
            // When no line carries the label, the dialog shows no text. The tests read this as the
            // dialog being closed, as in the Assert.Null after OnClickOk.
            return null;
        }

        /// <summary>Runs the frames until the dialog shows this text.</summary>
        private static void AssertDialog(string text)
        {
            // The result of WaitFor is ignored on purpose here: if the 10 engine seconds run out,
            // the Assert.Equal below fails and reports the text actually shown.
            WaitFor(() => DialogText() == text, 10f);
            Assert.Equal(text, DialogText());
        }

        private static T Field<T>(object target, string name)
        {
            // Looks up the field on the object's runtime type, public or not. Private fields
            // declared on a base class are not returned this way. A wrong name gives a null
            // FieldInfo and so a NullReferenceException, and a wrong T gives an
            // InvalidCastException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// The caller must already be on the title with the login content shown, for example after
        /// Booted.
        /// </summary>
        private static void LogIn(string id, string pw)
        {
            Do("type Graphic_LoginContent.id " + id);
            Do("type Graphic_LoginContent.pw " + pw);
            Do("click Graphic_LoginContent.OnClickLogin");
        }

        /// <summary>The two-page form (Panel_Register, sign-up tab) with the terms agreed, on its second page.</summary>
        private static Graphic_RegisterContent TwoPageFormSecondPage()
        {
            Booted();
            // Opens the taldeTec login panel first, because the register tab belongs to it.
            Do("click Panel_Login.OnClicktaldeTecLogin");
            Do("click Panel_Register.OnClickRegisterTab");
            Graphic_RegisterContent form = EngineHost.Find<Graphic_RegisterContent>();
            Do("click Graphic_RegisterContent.OnClickFirstPagesCheck");      // terms not agreed: stays on page 0
            // g_pages holds the form's pages in order; page 0 still being active proves the check
            // refused to move on.
            Assert.True(Field<GameObject[]>(form, "g_pages")[0].activeSelf);
            // Ticks every terms toggle at once, after which the same check moves to page 1 and
            // hides page 0.
            Do("click Graphic_RegisterContent.OnClickAllToggle true");
            Do("click Graphic_RegisterContent.OnClickFirstPagesCheck");
            Assert.True(Field<GameObject[]>(form, "g_pages")[1].activeSelf);
            Assert.False(Field<GameObject[]>(form, "g_pages")[0].activeSelf);
            return form;
        }

        /// <summary>
        /// Each value is typed and then passed to the matching end-edit handler, as if the field
        /// had lost focus. The password goes first so the confirmation check compares against it.
        /// </summary>
        private static void TypePassword(string pw, string confirm)
        {
            Do("type Graphic_RegisterContent.pw " + pw);
            Do("click Graphic_RegisterContent.OnEditEndPWCheck " + pw);
            Do("type Graphic_RegisterContent.pw_check " + confirm);
            Do("click Graphic_RegisterContent.OnEditEndPWConfirmCheck " + confirm);
        }

        /// <summary>The detailed form, open, with its ID and nickname checked free by the server.</summary>
        private static void DetailedFormChecked(string id, string nick)
        {
            Booted();
            Do("click RegisterPanel.Open");
            Do("type RegisterPanel.accountInput " + id);
            Do("click RegisterPanel.OnClickIdCheck");
            // GetString708 is the dialog expected when the ID is free; it is dismissed so the
            // nickname check's AssertDialog waits on a new dialog.
            AssertDialog(StringTable.GetString708());
            Do("click MessageDialog.OnClickOk");
            Do("type RegisterPanel.nickInput " + nick);
            Do("click RegisterPanel.OnClickNickCheck");
            // GetString710 is the dialog expected when the nickname is free.
            AssertDialog(StringTable.GetString710());
            Do("click MessageDialog.OnClickOk");
        }

        // ---- one test per job ----

        [Fact]
        public void A7_GoogleAndAppleSignInAnswerNotSignedInAndTheLoginFailedDialogShows()
        {
            Booted();
            Do("click Panel_Login.OnClickGoogleLogin");
            AssertDialog(PopupMessages.LoginFailed);
            Do("click MessageDialog.OnClickOk");
            // Proves the first dialog was closed, so the Apple attempt's dialog is a fresh one
            // rather than the one left over.
            Assert.Null(DialogText());
            Do("click Panel_Login.OnClickAppleLogin");
            AssertDialog(PopupMessages.LoginFailed);
            Assert.False(PlayerPrefs.HasKey(StringTable.GetSocialTypeKey()));    // only a sign-in stores the type
            // A failed social sign-in leaves the scene on the intro.
            Assert.True(InScene(SCENE.INTRO));
        }

        [Fact]
        public void A8_TwoPageFormReachesItsSecondPageAndItsIdPatternRejectsTheId()
        {
            Graphic_RegisterContent form = TwoPageFormSecondPage();
            Do("type Graphic_RegisterContent.id newuser1");
            Do("click Graphic_RegisterContent.OnEditEndID newuser1");
            // The password and its confirmation are the same text, so neither password check can
            // be what stops the form.
            TypePassword("ab1" + StringTable.lpp(), "ab1" + StringTable.lpp());
            Do("type Graphic_RegisterContent.phone");                              // optional; Active filled it
            Do("click Graphic_RegisterContent.OnClickFirstPage");
            // One engine second gives any request or dialog time to appear before the checks below
            // assert that none did.
            EngineHost.Run(1f);
            // The ID pattern and its replacement are hidden strings (opaque keys), so the form's own ID check
            // rejects every ID: the icon says invalid and the form stops without a dialog or a request.
            Image icon = Field<Image>(form, "i_idIcon");
            Assert.Same(Field<Sprite[]>(form, "s_checks")[1], icon.sprite);
            Assert.Null(DialogText());
            // Store.Find returns null for an unknown ID, so no account was created.
            Assert.Null(Server.Store.Find("newuser1"));
        }

        [Fact]
        public void A9_DetailedFormRegistersTheAccountAndClosesOnTheSuccessDialog()
        {
            // The referrer account exists up front so the referral field below names a real member
            // ID.
            AddAccount("refman", "pass1234", "refnick");
            DetailedFormChecked("newuser1", "nicky");
            string phonePattern = StringTable.GetString792();                      // the phone pattern (hidden string)
            Do("type RegisterPanel.pwInput secret12");
            Do("type RegisterPanel.pwcInput secret12");
            // Pads the phone pattern with 1s to 11 characters; for example, a 3-character pattern
            // gets eight 1s.
            Do("type RegisterPanel.phoneInput " + phonePattern + new string('1', 11 - phonePattern.Length));
            Do("type RegisterPanel.bankNameInput holder");
            Do("type RegisterPanel.bankNumberInput 12345");
            Do("type RegisterPanel.recommender_nickInput rnick");
            Do("type RegisterPanel.referralInput refman");                         // a member ID as the referrer
            Do("click RegisterPanel.OnClickRegist");
            AssertDialog(PopupMessages.RegisterSuccess);
            Account a = Server.Store.Find("newuser1");
            Assert.NotNull(a);
            // The store holds the password exactly as typed.
            Assert.Equal("secret12", a.Password);
            Assert.Equal("nicky", a.Nick);
            Assert.Equal(StringTable.GetBankName1(), a.Details[StringTable.mkw()]);   // the bank list's first entry
            Do("click MessageDialog.OnClickOk");
            Assert.Null(EngineHost.Find<RegisterPanel>());                         // the dialog's action closed the form
        }

        [Fact]
        public void A10_TermsPanelOpensForAnAccountWithoutConsentAndAgreeingLogsIntoTheLobby()
        {
            // Without consent, a correct login is routed through the terms panel instead of
            // straight to the lobby.
            AddAccount("termsman", "pass1234", "tnick", consent: false);
            Booted();
            LogIn("termsman", "pass1234");
            Panel_Atterm panel = EngineHost.Find<Panel_Atterm>();
            Assert.True(WaitFor(() => panel.isOpen));
            Assert.False(Field<bool>(EngineHost.Find<Graphic_AttermContent>(), "m_isSNSOrCompany"));   // consent mode
            Do("click Graphic_AttermContent.OnClickAllToggle true");
            // Agreeing to all the terms and passing the first-page check records consent and lets
            // the login go on to the lobby.
            Do("click Graphic_AttermContent.OnClickFirstPagesCheck");
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));
            // The consent now stands on the server's account, not only on the client.
            Assert.True(Server.Store.Find("termsman").Consent);
            // The client's player snapshot carries the nickname stored for the account.
            Assert.Equal("tnick", Global_Data.ServerInfo.Nick);
        }

        [Fact]
        public void A11_FirstLoginWithoutANicknameAsksForOneThenEntersTheLobby()
        {
            // An empty nickname makes the login ask for one before entering the lobby.
            AddAccount("nonick", "pass1234", "");
            Booted();
            LogIn("nonick", "pass1234");
            Panel_LoginNickEdit edit = EngineHost.Find<Panel_LoginNickEdit>();
            // The edit panel counts as shown once its inner Panel_Animation reports open.
            Assert.True(WaitFor(() => Field<Panel_Animation>(edit, "_panel").isOpen));
            Do("type Panel_LoginNickEdit._inputField freshnick");
            Do("click Panel_LoginNickEdit.OnClickOK");
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));
            Assert.Equal("freshnick", Global_Data.ServerInfo.Nick);
            // The new nickname reaches both the client's snapshot and the server's account.
            Assert.Equal("freshnick", Server.Store.Find("nonick").Nick);
        }

        // ---- the rules these jobs rest on ----

        [Fact]
        public void PasswordRuleOfTheTwoPageFormWantsEightToFifteenCharactersMatchingItsPattern()
        {
            TwoPageFormSecondPage();
            string pattern = StringTable.lpp();                                    // the password pattern (hidden string)
            // The pattern's first character plus six 1s gives 7 characters, one below the minimum.
            TypePassword(pattern.Substring(0, 1) + new string('1', 6), "");        // 7 characters
            Do("click Graphic_RegisterContent.OnClickFirstPage");
            AssertDialog(PopupMessages.InvalidPassword);
            Do("click MessageDialog.OnClickOk");
            // The whole pattern padded to 16 characters is one above the maximum of 15.
            TypePassword(pattern + new string('1', 16 - pattern.Length), "");      // 16 characters
            Do("click Graphic_RegisterContent.OnClickFirstPage");
            AssertDialog(PopupMessages.InvalidPassword);
            Do("click MessageDialog.OnClickOk");
            TypePassword(pattern + new string('1', 8 - pattern.Length), "");       // 8 characters: valid, so the
            Do("click Graphic_RegisterContent.OnClickFirstPage");                  // next check (confirmation) speaks
            // The dialog changes from InvalidPassword to PasswordNotConfirmed because the empty
            // confirmation is now the first check to fail.
            AssertDialog(PopupMessages.PasswordNotConfirmed);
        }

        [Fact]
        public void EmptyIdGetsTheDetailedFormsOwnErrorWithoutAskingTheServer()
        {
            Booted();
            Do("click RegisterPanel.Open");
            // Typing no text leaves the ID input empty.
            Do("type RegisterPanel.accountInput ");
            Do("click RegisterPanel.OnClickIdCheck");
            // The form answers from its own check; isId staying false means the ID was never
            // marked as checked.
            AssertDialog(StringTable.GetString753());
            Assert.False(Field<bool>(EngineHost.Find<RegisterPanel>(), "isId"));
        }

        [Fact]
        public void AlreadyUsedIdIsRefusedByTheServerAndTheFormShowsTheWebError()
        {
            AddAccount("taken1", "pass1234", "takennick");
            Booted();
            Do("click RegisterPanel.Open");
            Do("type RegisterPanel.accountInput taken1");
            Do("click RegisterPanel.OnClickIdCheck");
            // The expected text is the web error prefix followed by the numeric value of
            // ALREADYUSERID, which is how a server refusal is shown.
            AssertDialog(StringTable.GetWebErrorMessage() + (int)eErrorSymbol.ALREADYUSERID);
            Assert.False(Field<bool>(EngineHost.Find<RegisterPanel>(), "isId"));
        }

        [Fact]
        public void PasswordMismatchStopsTheDetailedFormBeforeAnythingIsSent()
        {
            DetailedFormChecked("newuser2", "nicky2");
            Do("type RegisterPanel.pwInput secret12");
            Do("type RegisterPanel.pwcInput secret13");
            Do("click RegisterPanel.OnClickRegist");
            AssertDialog(PopupMessages.PasswordMismatch);
            // One engine second gives any registration request time to reach the server before the
            // store is checked.
            EngineHost.Run(1f);
            Assert.Null(Server.Store.Find("newuser2"));
        }

        [Fact]
        public void DuplicateNicknameGetsItsOwnDialog()
        {
            AddAccount("someone", "pass1234", "dupnick");
            Booted();
            Do("click RegisterPanel.Open");
            Do("type RegisterPanel.nickInput dupnick");
            Do("click RegisterPanel.OnClickNickCheck");
            AssertDialog(StringTable.GetString785());
            // isNick stays false, so the form does not treat the duplicate nickname as checked.
            Assert.False(Field<bool>(EngineHost.Find<RegisterPanel>(), "isNick"));
        }
    }
}
