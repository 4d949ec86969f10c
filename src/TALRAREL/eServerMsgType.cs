/*
 * Server message codes stored as short, with explicit hex values: None is 0, and the rest run from
 * 0x22 to 0x2F.
 */
namespace TALRAREL
{
    public enum eServerMsgType : short
    {
        None = 0,

        DebugMsg = 0x22,

        StairSort = 0x23,
        /// <summary>
        /// 0x24 and 0x25 have no member, so MoveWindowTo is 0x26 (38).
        /// </summary>
        MoveWindowTo = 0x26,
        TileSort = 0x27,
        UpdateCard = 0x28,
        UpdateMoneyUnit = 0x29,
        UpdateTableColor = 0x2A,
        UpdateSetting = 0x2B,
        UpdateEmoticonList = 0x2C,
        UpdateCardType = 0x2D,
        UpdateMoney = 0x2E,
        InviteFriend = 0x2F,
    }
}
