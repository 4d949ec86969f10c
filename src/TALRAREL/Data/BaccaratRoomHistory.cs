/*
 * A room id paired with its history values, stored as unsigned integers.
 */
using App.Resources;

namespace TALRAREL.Data
{
    public class BaccaratRoomHistory
    {
        public string roomid = StringTable.GetString127();
        public uint[] history;
    }
}
