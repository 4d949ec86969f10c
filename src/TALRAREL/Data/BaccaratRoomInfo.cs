/*
 * One baccarat room's listing: number, name, type, id, client and maximum client counts, min and
 * max, and category.
 */
using App.Resources;

namespace TALRAREL.Data
{
    public class BaccaratRoomInfo
    {
        public int room_number;
        public string room_name = StringTable.GetString127();
        public string room_type = StringTable.GetString127();
        public string room_id = StringTable.GetString127();
        public int client_cnt;
        public int max_client_cnt;
        public long min;
        public long max;
        public long category;
    }
}
