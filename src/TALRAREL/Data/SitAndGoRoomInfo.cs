using System;

namespace TALRAREL.Data
{
    // 새틀라이트
    public class SitAndGoRoomInfo
    {
        // 방이름
        public string Title;
        // 가격(하나의 티켓 가격)
        public long BuyIn;
        // 1 = 캐시, 0 티켓
        public int Paid;
        // 총 상금
        public long TotalPrice;
        // 시작 칩
        public long StartChip;
        // 시작 BB
        public long StartBB;
        // 게임방식 (Omaha, Texas)
        public string game;
        // 방 타입(Normal, Half, Turbo, SuperTurbo)
        public string Speed;
        // 3인 or 9인 
        public string up;
        // 1등 상금
        public long Rank1price;
        // 2등 상금
        public long Rank2price;
        // 3등 상금
        public long Rank3price;
        // 입장 인원
        public int UserCnt;
    }
}
