/*
 * Holds one half-hour task of the week as plain fields with no checks. The tests expect 336 rows,
 * which is 7 days of 48 slots. A task's TimeID is (Dayinweek − 1) × 48 plus the slot number
 * counted from 1, so day 3 at "08:00-08:30" (slot 17) is 96 + 17 = 113. IsRemind and IsImportant
 * are ints, and the code treats 1 as set.
 */
namespace TimeHelper.Models
{
    /// <summary>
    /// 时间表, one half-hour slot of the week, a row of the TimeTables sheet.
    /// </summary>
    public class Timetable
    {
        private int timeID;
        public int TimeID
        {
            get { return timeID; }
            set { timeID = value; }
        }
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string content;
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        private int dayinweek;
        public int Dayinweek
        {
            get { return dayinweek; }
            set { dayinweek = value; }
        }
        private string timeslot;
        public string Timeslot
        {
            get { return timeslot; }
            set { timeslot = value; }
        }
        private int isRemind;
        public int IsRemind
        {
            get { return isRemind; }
            set { isRemind = value; }
        }
        private int isImportant;
        public int IsImportant
        {
            get { return isImportant; }
            set { isImportant = value; }
        }
    }
}
