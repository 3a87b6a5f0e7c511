/*
 * Converts today's weekday, or a given weekday number, into the timetable's numbering and labels.
 * Days run from 1 for Monday to 7 for Sunday, and each has a Chinese weekday name. getDayOfWeek
 * feeds MainFormManager's slot arithmetic, so changing its numbering shifts every computed TimeID.
 */
using System;
using System.Windows.Forms;
using TimeHelper.DAL;
using TimeHelper.Models;

namespace TimeHelper.Bll
{
    public class TimeManager
    {
        public static int getDayOfWeek()
        {
            //默认为周一
            int day = 1;
            System.DateTime dt = System.DateTime.Now;
            // DayOfWeek.ToString() yields the enum's English member names, which do not vary with
            // culture. Sunday maps to 7 rather than 0, so the week runs from Monday 1 to Sunday 7.
            switch (dt.DayOfWeek.ToString())
            {
                case "Sunday":
                    day = 7;
                    break;
                case "Monday":
                    day = 1;
                    break;
                case "Tuesday":
                    day = 2;
                    break;
                case "Wednesday":
                    day = 3;
                    break;
                case "Thursday":
                    day = 4;
                    break;
                case "Friday":
                    day = 5;
                    break;
                case "Saturday":
                    day = 6;
                    break;
            }
            return day;
        }

        public static string getDayOfWeekstr()
        {
            string day = null;
            System.DateTime dt = System.DateTime.Now;
            // Returns the Chinese name for today's weekday. The seven cases cover every DayOfWeek
            // value, so the initial null is always replaced.
            switch (dt.DayOfWeek.ToString())
            {
                case "Sunday":
                    day = "星期天";
                    break;
                case "Monday":
                    day = "星期一";
                    break;
                case "Tuesday":
                    day = "星期二";
                    break;
                case "Wednesday":
                    day = "星期三";
                    break;
                case "Thursday":
                    day = "星期四";
                    break;
                case "Friday":
                    day = "星期五";
                    break;
                case "Saturday":
                    day = "星期六";
                    break;
            }
            return day;
        }

        public static string getDayOfWeekstr(int dayofweek)
        {
            string day = null;
            // Uses the same 1–7 numbering as getDayOfWeek. Any other number, such as 0, yields
            // null.
            switch (dayofweek)
            {
                case 7:
                    day = "星期天";
                    break;
                case 1:
                    day = "星期一";
                    break;
                case 2:
                    day = "星期二";
                    break;
                case 3:
                    day = "星期三";
                    break;
                case 4:
                    day = "星期四";
                    break;
                case 5:
                    day = "星期五";
                    break;
                case 6:
                    day = "星期六";
                    break;
            }
            return day;
        }
    }
}
