using System;

namespace TALRAREL.Lobby
{
    /// <summary>
    /// One deposit/withdraw request of the shop's history list. Type 0 is a deposit (PostDW sends 0
    /// for a deposit) and any other value a withdrawal; State is the server's state text.
    /// </summary>
    [Serializable]
    public class DWData
    {
        public int Type;
        public string State;
    }
}
