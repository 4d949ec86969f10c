/*
 * Edits IFMoney as plain text; Logic_NumberPad overrides all three handlers to work on a number
 * instead.
 */
using App.Resources;
using UnityEngine;
using UnityEngine.UI;

public class Logic_KeyPad : MonoBehaviour
{
    [SerializeField] public InputField IFMoney;

    /// <summary>
    /// 입력 숫자
    /// </summary>
    public virtual void OnClickNum(string m_inputValue)
    {
        // Appends the button's text as given, with no length or value check.
        IFMoney.text += m_inputValue;
    }

    /// <summary>
    /// 지우기
    /// </summary>
    public virtual void OnClickDelete()
    {
        // Empty text is left unchanged.
        if (IFMoney.text.Length > 0)
        {
            IFMoney.text = IFMoney.text.Substring(0, IFMoney.text.Length - 1);
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public virtual void OnClickReset()
    {
        IFMoney.text = StringTable.GetString127();
    }
}
