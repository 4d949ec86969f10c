// The messages of the local lobby-to-table link (namespace ServerMessages), reconstructed from
// their callers, which hand them to ConnectionManager: money refresh, settings, friend invite.
using System;

namespace ServerMessages
{
    /// <summary>
    /// Asks the other side to reload the user's money; it carries nothing.
    /// </summary>
    [Serializable]
    public class UpdateMoneyMessage
    {
    };

    /// <summary>
    /// A sound/vibration/hand-rank setting: SettingIndex 0 effects, 1 music, 2 voice,
    /// 3 vibration, 4 hand rank.
    /// </summary>
    [Serializable]
    public class UpdateSettingMessage
    {
        public int SettingIndex;
        public bool SettingEnabled;
    };

    [Serializable]
    public class UpdateCardMessage
    {
        public int CardIndex;
    };

    [Serializable]
    public class UpdateCardTypeMessage
    {
        public int CardType;
    };

    [Serializable]
    public class UpdateTableColorMessage
    {
        public int TableColor;
    };

    /// <summary>
    /// A friend invite from a table: the room config with the sender's index and nick, and the
    /// invited user's index in Result.
    /// </summary>
    [Serializable]
    public class InviteFriendMessage
    {
        public RoomResponse Request;

        public InviteFriendMessage(RoomResponse request)
        {
            Request = request;
        }
    };
}
