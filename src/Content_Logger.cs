using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the debug window's log list: shows its message, and a click hands the message to
/// the callback given with it.
/// </summary>
public class Content_Logger : MonoBehaviour
{
    [SerializeField]
    private Text _message;
    [SerializeField]
    private Button _button;

    private Action<string> _onClick;
    private string _text;

    private void Awake()
    {
        _button.onClick.AddListener(OnClickEntry);
    }

    public void SetData(Action<string> onClick, string message)
    {
        _onClick = onClick;
        _text = message;
        _message.text = message;
    }

    void OnClickEntry()
    {
        if (_onClick != null)
            _onClick(_text);
    }
}
