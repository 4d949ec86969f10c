/*
 * Keeps the pad's value as a long, capped by MaxSetting.MaxValue (500 by default). Every
 * assignment through inputMoney redraws IFMoney and t_inputNumber. Button handlers change the
 * number arithmetically, while SetInputText parses text given from outside. Assigning MaxSetting
 * resets the value to zero.
 */
using TALRAREL.Sound;
using App.Resources;
using UnityEngine;
using UnityEngine.UI;

#region 키패드 설정값 구조체

public struct PadSetting
{
    private long _maxValue;

    public long MaxValue
    {
        get
        {
            return _maxValue;
        }
    }

    public PadSetting(long m_maxvalue)
    {
        _maxValue = m_maxvalue;
    }
}

#endregion 키패드 설정값 구조체

public class Logic_NumberPad : Logic_KeyPad
{
    [SerializeField] protected Text t_inputNumber;

    private PadSetting padSetting = new PadSetting(500);

    private long m_inputMoney = 0;
    /// <summary>
    /// Each assignment redraws both displays through RefreshDisplay.
    /// </summary>
    private long inputMoney
    {
        get { return m_inputMoney; }
        set
        {
            m_inputMoney = value;
            RefreshDisplay();
        }
    }

    public string GetInputText()
    {
        return GetInputMoneyText();
    }

    public long GetValue()
    {
        return inputMoney;
    }


    public long SetValue(long setMoney)
    {
        // Not clamped to MaxValue, unlike the other setters.
        return inputMoney = setMoney;
    }


    public void SetInputText(string str)
    {
        IFMoney.text = str;
        if (str != StringTable.GetString127())
        {
            t_inputNumber.text = string.Format(StringTable.GetString158(), long.Parse(str.Replace(StringTable.GetString317(), StringTable.GetString127())));
        }
        else
        {
            t_inputNumber.text = StringTable.GetString316();
        }

        // Writes the field directly, bypassing the setter, and leaves 0 when parsing fails; only
        // the clamp below goes through the setter.
        long.TryParse(str.Replace(StringTable.GetString317(), StringTable.GetString127()), out m_inputMoney);

        if (m_inputMoney > MaxSetting.MaxValue)
        {
            inputMoney = MaxSetting.MaxValue;
        }

        RefreshDisplay();
    }

    // 숫자 최대금액 정하기
    public PadSetting MaxSetting
    {
        get { return padSetting; }
        set
        {
            padSetting = value;
            OnClickReset();
            RefreshDisplay();
        }
    }

    public long GetCurrentValue()
    {
        return inputMoney;
    }


    #region 클릭 이벤트

    public override void OnClickNum(string m_inputValue)
    {
        long canChangeNum = 0;
        long tempMoney = inputMoney;
        bool ischange = long.TryParse(m_inputValue, out canChangeNum);

        // tempMoney was read before this reset, so the result below is still computed from the
        // earlier value.
        if (!ischange)
        {
            OnClickReset();
        }

        if (m_inputValue == StringTable.GetString316())
        {
            tempMoney *= 10;
        }
        else if (m_inputValue == StringTable.GetString318())
        {
            tempMoney *= 100;
        }
        else
        {
            // Appends digits: with the value at 12, "3" gives 123, and "7" at 99 gives 997, which
            // is clamped to 500.
            tempMoney = long.Parse(tempMoney.ToString() + canChangeNum.ToString());
        }

        if (tempMoney <= MaxSetting.MaxValue)
        {
            inputMoney = tempMoney;
        }
        else
        {
            inputMoney = MaxSetting.MaxValue;
        }
    }

    public override void OnClickReset()
    {
        inputMoney = 0;
    }

    public void OnClickMax()
    {
        inputMoney = MaxSetting.MaxValue;
    }

    public override void OnClickDelete()
    {
        // Drops the last digit by integer division, so 123 becomes 12 and values below 10 become
        // 0.
        if (inputMoney >= 10)
        {
            inputMoney /= 10;
        }
        else
        {
            OnClickReset();
        }
    }

    #endregion 클릭 이벤트

    /// <summary>
    /// 인풋 텍스트에 천 단위 , 찍기
    /// </summary>
    private string GetInputMoneyText()
    {
        // Zero is shown as a fixed string rather than as the formatted number.
        if (inputMoney != 0)
        {
            return string.Format(StringTable.GetString158(), inputMoney);
        }

        return StringTable.GetString316();
    }

    public void RefreshDisplay()
    {
        // IFMoney gets the raw digits without raising its change event.
        IFMoney.SetTextWithoutNotify(inputMoney.ToString());
        t_inputNumber.text = GetInputMoneyText();
    }
}
