/*
 * A debug panel that load-tests lobby login and picks a server to join. StartLoginTest reads a bot
 * count and an optional lobby address, then a coroutine spawns LoginLogoutDebugTest objects under
 * a content parent and keeps them in logintestPool so ClearLoginBots can stop and destroy them.
 * OnServerSelected writes the server choice and login settings into Global_Data before it starts
 * the API check routine.
 */
using TALRAREL.Data;
using TALRAREL.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugTest : MonoBehaviour
{
    [SerializeField] private InputField customIP;

    [SerializeField] private InputField loginbotCountField;
    [SerializeField] private int loginbotCount;

    [SerializeField] GameObject logintestContent;
    [SerializeField] private List<GameObject> logintestPool;

    [SerializeField] private GameObject LLTObj;

    [SerializeField] private InputField commandInputField;

    [SerializeField] private Toggle[] toggles;

    [SerializeField] private Dropdown Serverdropdown;

    [SerializeField]
    private Dropdown autodrop;

    void Awake()
    {       
    }

    private void Update()
    {
     
    }

    public void LoadStartScene()
    {
        SceneManager.LoadScene("TurnIn_Update_Test3");
    }

    public void StartLoginTest()
    {
        // An empty field keeps the previous loginbotCount, while non-numeric text makes int.Parse
        // throw before any bot starts.
        if(loginbotCountField.text != "")
        {
            loginbotCount = int.Parse(loginbotCountField.text);
        }

        if (customIP.text != "")
        {
            // The typed address becomes the lobby endpoint, on port 50603, that the bots later
            // look up by server type.
            Global_Data.UpsertServer(new ServerEndpoint(ServerType.Lobby, 50603, customIP.text, true));
        }

        StartCoroutine(LoginCoTest());
    }

    public void ClearLoginBots()
    {
        foreach (var i in logintestPool)
        {
            i.GetComponent<LoginLogoutDebugTest>().StopBot();
            Destroy(i);

        }
        logintestPool.Clear();
    }

    IEnumerator LoginCoTest()
    {
        // Bot ids run from 2000 upward, so a count of 3 gives 2000, 2001 and 2002; yielding each
        // pass spawns one bot per frame.
        for(int i = 2000; i < 2000 + loginbotCount; i++ )
        {
            GameObject go = Instantiate(LLTObj);
            go.gameObject.transform.parent = logintestContent.transform;
            go.GetComponent<LoginLogoutDebugTest>().StartBot(i);
            logintestPool.Add(go);
            yield return null;
        }

    }

    public void ResetTestState()
    {

    }

    public void OnServerSelected(int idx)
    {
        string dropdownText = autodrop.captionText.text;
        string token = "ASDF";

        if (idx == 0) // == None 과 같은 말임
        {
            return;
        }

        Global_Data.SavedIndex = Serverdropdown != null ? Serverdropdown.value : 0; // Serverdropdown(서버 선택 Dropdown) 값이 null이 아니면 Serverdropdown.value를 대입하고 null이면 0대입.)
        Global_Data.ServerInfo.Tag = dropdownText;
        Global_Data.LastLoginToken = token;
        Global_Data.LoginSocialType = SocialType.Company;
        NetworkClient.RunRoutine(NetworkRoutines.CheckApiRoutine());

        Screen.SetResolution(640, 330, false);
    }
}
