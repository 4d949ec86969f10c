/*
 * A full notice with content and link, plus a list of NoticeContent items that each carry their
 * own title, image, content, link, broadcast type and SortOrder.
 */
namespace TALRAREL.Data
{
    public class NoticeDetailData
    {
        public int New;
        public int Idx;
        public string Img;
        public string Title;
        public string SubTitle;
        public string Content;
        public string Link;
        public string startdate;
        public string enddate;
        // 공지사항 등록 일자
        public string RegDate;
        public NoticeContent[] list;
    }

    public class NoticeContent
    {
        public int idx;
        public string Title;
        public string Img;
        public string Content;
        public string Link;
        public int BroadCastType;
        public string RegDate;
        public int SortOrder;
    }
}
