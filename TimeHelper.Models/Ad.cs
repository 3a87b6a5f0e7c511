/*
 * Holds one advertisement as four strings: title, mark, content and link, each a plain field with
 * no checks. The tests expect AdManager.Ads to be keyed by mark, and MainForm shows only the
 * titles.
 */
namespace TimeHelper.Models
{
    /// <summary>
    /// 广告项, one item of the ad list that AdManager loads.
    /// </summary>
    public class Ad
    {
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string mark;
        public string Mark
        {
            get { return mark; }
            set { mark = value; }
        }
        private string content;
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        private string link;
        public string Link
        {
            get { return link; }
            set { link = value; }
        }
    }
}
