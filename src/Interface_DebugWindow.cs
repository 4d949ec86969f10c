/*
 * Mirrors each Unity log message into an on-screen list while the window object is assigned. Awake
 * subscribes to Application.logMessageReceived and resets the list. Each message gets a new
 * Content_Logger entry, which receives a callback that shows text in a shared input field.
 */
using System;
using App.Resources;
using UnityEngine;
using UnityEngine.UI;

public class Interface_DebugWindow : MonoBehaviour
{
    public struct DebugLogMessage
    {
        public LogType _logType;
        public string _message;
    }

    [SerializeField]
    private GameObject _windowObject;
    [SerializeField]
    private Graphic_List _logList;
    [SerializeField]
    private InputField _logDisplay;

    private void Awake()
    {
        Application.logMessageReceived += Int_LogMessageReceived;

        _logList.Refresh();
    }

    void Int_LogMessageReceived(string message, string stackTrace, LogType type)
    {
        if (null == _windowObject)
            return;

        // 필요에 따라 로그 메시지를 처리하거나 화면에 출력할 수 있습니다.
        switch(type)
        {
            // Errors, asserts and exceptions share one opening string and warnings use another,
            // with the same closing string for both; other log types are listed unchanged.
            case LogType.Error:
            case LogType.Assert:
            case LogType.Exception:
                {
                    message = StringTable.GetString123() + message + StringTable.GetString124();
                }
                break;

            case LogType.Warning:
                {
                    message = StringTable.GetString125() + message + StringTable.GetString124();
                }
                break;
        }

        _logList.AcquireComponent<Content_Logger>().SetData(Int_SetLogDisplayText, message);
    }

    void Int_SetLogDisplayText(string message)
    {
        _logDisplay.text = message;
    }

    public void OnClickToggleWindow()
    {
        _windowObject.gameObject.SetActive(!_windowObject.gameObject.activeSelf);
    }
}
