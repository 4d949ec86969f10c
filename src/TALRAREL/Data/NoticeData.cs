/*
 * One notice entry with banner flags, titles, images and dates; left and right may point at
 * further notices, which links entries into a chain.
 */
namespace TALRAREL.Data
{
    public class NoticeData
    {
        public int idx;
        // Banner Y/N
        public int Banner;
        // new N/Y
        public int new2;
        public string Title;
        public string SubTitle;
        // Main 썸네일
        public string Img;
        public string BannerImg;
        public string startDate;
        public string enddate;
        // 앱 등록일
        public string RegDate;
        public NoticeData left;
        public NoticeData right;
    }
}
