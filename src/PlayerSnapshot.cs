/*
 * Holds one player's identity, currencies and nickname styling, and turns the nickname into
 * display strings. The two protocol constructors copy selected fields from their playerinfo types,
 * and only the GameProtocol one also copies Gem; any field not copied keeps its default. The four
 * Format methods share one pattern: a head text, then a piece chosen by NickColor, then Nick, then
 * a tail text, all taken from StringTable.
 */
using App.Resources;

public class PlayerSnapshot
{
    public int UserIdx;
    public string Tag;
    public string Extra;
    public int Avatar;
    public long Money;
    public long Gold;
    public long Bank;
    public int Gem;
    public string Nick;
    public int NickColor;
    public string Note;
    public int Rank;
    public long Ticket;
    public string bno;
    public string Site;
    public long JackpotHigh;
    public long JackpotLow;

    public PlayerSnapshot()
    {
    }

    /// <summary>
    /// Only the user index and the tag; every other value starts empty.
    /// </summary>
    public PlayerSnapshot(int userIdx, string tag)
    {
        UserIdx = userIdx;
        Tag = tag;
    }

    /// <summary>
    /// Gem, Bank, Ticket and the other fields not listed keep their defaults, so Gem stays 0 when
    /// built from this type.
    /// </summary>
    public PlayerSnapshot(gd.playerinfo info, string tag)
    {
        UserIdx = info.UserIdx;
        Tag = tag;
        Avatar = info.Avata;
        Money = info.Money;
        Gold = info.Gold;
        Nick = info.Nick;
        NickColor = info.NickColor;
    }

    public PlayerSnapshot(GameProtocol.playerinfo info, string tag)
    {
        UserIdx = info.UserIdx;
        Tag = tag;
        Avatar = info.Avata;
        Money = info.Money;
        Gold = info.Gold;
        Gem = info.Gem;
        Nick = info.Nick;
        NickColor = info.NickColor;
    }

    // true면 머니, false면 골드
    public long GetAmount(bool isMoney)
    {
        return isMoney ? Money : Gold;
    }

    /// <summary>
    /// Same result as GetAmount, and GetCurrencyAmount below is identical too, so a change to the
    /// Money or Gold choice has to be made in all three.
    /// </summary>
    public long GetBalance(bool isMoney)
    {
        return isMoney ? Money : Gold;
    }

    public long GetCurrencyAmount(bool isMoney)
    {
        return isMoney ? Money : Gold;
    }

    /// <summary>
    /// NickColor 0 to 3 each add their own piece to the head, and any other value adds a fallback
    /// piece; for NickColor 2 the result is GetText8863 + GetText8867 + Nick + GetText8864.
    /// </summary>
    public string FormatNickWithColor()
    {
        string head = StringTable.GetText8863();
        string tail = StringTable.GetText8864();
        switch (NickColor)
        {
            case 0: head += StringTable.GetText8865(); break;
            case 1: head += StringTable.GetText8866(); break;
            case 2: head += StringTable.GetText8867(); break;
            case 3: head += StringTable.GetText8868(); break;
            default: head += StringTable.GetText8869(); break;
        }
        return head + Nick + tail;
    }

    public string FormatNickBracketed()
    {
        string head = StringTable.GetText8870();
        string tail = StringTable.GetString124();
        switch (NickColor)
        {
            case 0: head += StringTable.GetText8871(); break;
            case 1: head += StringTable.GetText8872(); break;
            case 2: head += StringTable.GetText8873(); break;
            case 3: head += StringTable.GetText8874(); break;
            // Unlike the other three formatters, the fallback here reuses the case 0 piece, so a
            // color outside 0 to 3 renders like color 0.
            default: head += StringTable.GetText8871(); break;
        }
        return head + Nick + tail;
    }

    public string FormatNickStyled()
    {
        string head = StringTable.GetText8875();
        string tail = StringTable.GetText8876();
        switch (NickColor)
        {
            case 0: head += StringTable.GetText8877(); break;
            case 1: head += StringTable.GetText8878(); break;
            case 2: head += StringTable.GetText8879(); break;
            case 3: head += StringTable.GetText8880(); break;
            default: head += StringTable.GetText8881(); break;
        }
        return head + Nick + tail;
    }

    public string FormatNickBold()
    {
        string head = StringTable.GetText8882();
        string tail = StringTable.GetText8883();
        switch (NickColor)
        {
            case 0: head += StringTable.GetText8884(); break;
            case 1: head += StringTable.GetText8885(); break;
            case 2: head += StringTable.GetText8886(); break;
            case 3: head += StringTable.GetText8887(); break;
            default: head += StringTable.GetText8888(); break;
        }
        return head + Nick + tail;
    }
}
