/*
 * A lobby connection that acts as a load-test bot and logs in over and over. StartBot sets the bot
 * id and token and starts the delayed connect coroutine; the TCP_Lobby base then calls SendLogin.
 * When the login reply arrives, RecvLogin resets the connection and schedules another connect, so
 * each bot keeps looping until StopBot is called.
 */
using System.Collections;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TALRAREL.Network;
using TALRAREL.Tcp;
using System.Collections.Generic;
using System.Resources;
using System;
using System.Runtime.InteropServices;
using App.Resources;
using TALRAREL.Data;

public class LoginLogoutDebugTest : TCP_Lobby
{
    string id = "", accessToken = "";
    Coroutine loginCo;
    const string CLASS_NAME = "LoginLogoutDebugTest";

    public void StartBot(int count)
    {
        id = "bot_" + count.ToString();
        accessToken = "ASDF";
        loginCo = StartCoroutine(LoginCourotine());
    }

    public void StopBot()
    {
        StopCoroutine(loginCo);
        loginCo = null;

        ResetConnection();
    }

    /// <summary>
    /// A random 0.5 to 1 second delay spreads out bots that start in the same burst; then the bot connects to the
    /// lobby, and the connection sends its login.
    /// </summary>
    IEnumerator LoginCourotine()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));

        Global_Data.LoginSocialType = SocialType.Company;
        ConnectToServer(Global_Data.FindServerByType(ServerType.Lobby));
    }
    protected override void SendLogin()
    {
        HoldemUtility.NoOpTaggedLogD("SendLogin", StringTable.GetString134(), false);

        GameProtocol.cs_login packet;
        packet = new GameProtocol.cs_login();
        // The size written in the header and the byte count passed to SendBytes both come from the
        // marshalled size of cs_login.
        packet.Header.nSize = Marshal.SizeOf(typeof(GameProtocol.cs_login));
        packet.Header.nType = 1001;
        packet.UserID = id;
        packet.UserPwd = accessToken;
        packet.nVersion = 202309072;

        SendBytes(StructToBytes(packet), packet.Header.nSize);
    }

    protected override void RecvLogin(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD("SendLogin", "Name : " + id, false);

        // StopBot stops the running coroutine and resets the connection before the next cycle
        // begins.
        StopBot();

        loginCo = StartCoroutine(LoginCourotine());
    }
}
