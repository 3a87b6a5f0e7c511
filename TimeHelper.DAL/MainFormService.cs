/*
 * Reads and updates rows of the TimeTables worksheet through DBHelper's shared connection.
 * GetTimeTableList turns reader rows into Timetable objects, UpdateTimeTable rewrites the row
 * chosen by TimeID, and GetImportantTimeIdByTimeSlot looks up a TimeID from a time slot and
 * weekday. String values are passed as positional OLE DB parameters, and integers are formatted
 * into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using TimeHelper.Models;

namespace TimeHelper.DAL
{
    /// <summary>
    /// 主窗体服务
    /// </summary>
    public class MainFormService
    {
        /// <summary>
        /// 获得全部
        /// </summary>
        /// <returns></returns>
        public static List<TimeHelper.Models.Timetable> GetTimeTableList(string TimeID)
        {
            List<TimeHelper.Models.Timetable> tableplanlist = new List<Models.Timetable>();
            Timetable tableplan = null;
            // With 1=1 in place, the optional filter can be appended as " and ..." in every case.
            // A null or empty TimeID returns every row.
            string Constr = "select * from [TimeTables$] where 1=1 ";
            List<OleDbParameter> paramlist = new List<OleDbParameter>();
            if (!string.IsNullOrEmpty(TimeID))
            {
                Constr += " and TimeID=?";
                // OLE DB binds each ? by position, not by its @ name, so parameters must be added
                // in the same order as the ? marks.
                paramlist.Add(new OleDbParameter("@TimeID", TimeID));
            }
            OleDbDataReader dr = DBHelper.OGetDataReader(Constr, System.Data.CommandType.Text, paramlist.ToArray());
            try
            {
                while (dr.Read())
                {
                    tableplan = new Timetable();
                    // int.Parse throws on an empty or non-numeric cell, so one bad row ends the
                    // whole read, and the finally block still closes the reader.
                    tableplan.TimeID = int.Parse(dr["TimeID"].ToString());
                    tableplan.Title = dr["Title"].ToString();
                    tableplan.Content = dr["Content"].ToString();
                    tableplan.Dayinweek = int.Parse(dr["Dayinweek"].ToString());
                    tableplan.Timeslot = dr["Timeslot"].ToString();
                    tableplan.IsRemind = int.Parse(dr["IsRemind"].ToString());
                    tableplan.IsImportant = int.Parse(dr["IsImportant"].ToString());
                    tableplanlist.Add(tableplan);
                }
            }
            finally
            {
                // Closing the reader also closes the shared connection, because OGetDataReader
                // opened it with CloseConnection.
                dr.Close();
            }
            return tableplanlist;
        }
        /// <summary>
        /// 更新时间表一条数据
        /// </summary>
        /// <returns></returns>
        public static int UpdateTimeTable(int TimeID, string Title, string Content, string Timeslot, int dayofweek, int IsRemind, int IsImportant)
        {
            string sql = "Update [TimeTables$] set Title=?,Content=?,Dayinweek={0},Timeslot=?,IsRemind={1},IsImportant={2} where TimeID={3}";
            // For example, TimeID=3, dayofweek=2, IsRemind=1 and IsImportant=0 produce
            // "Dayinweek=2,IsRemind=1,IsImportant=0 where TimeID=3". The three ? marks are left
            // for Title, Content and Timeslot, in that order.
            sql = string.Format(sql, dayofweek, IsRemind, IsImportant, TimeID);
            OleDbParameter[] cmdparams = new OleDbParameter[]
            {
                new OleDbParameter("@Title", Title ?? string.Empty),
                new OleDbParameter("@Content", Content ?? string.Empty),
                new OleDbParameter("@Timeslot", Timeslot.ToString())
            };
            return DBHelper.oExecuteNonQuery(sql, System.Data.CommandType.Text, cmdparams);
        }
        /// <summary>
        /// 获得时间表的重要程度TimeID根据时间段
        /// </summary>
        /// <param name="timeslot"></param>
        /// <param name="dayinweek"></param>
        /// <returns></returns>
        public static int GetImportantTimeIdByTimeSlot(string timeslot, int dayinweek)
        {
            string constr = string.Format("Select TimeID from [TimeTables$] where Timeslot=? and Dayinweek={0}", dayinweek);
            string timeid = DBHelper.OGetExecuteScalar(constr, System.Data.CommandType.Text, new OleDbParameter("@Timeslot", timeslot ?? string.Empty));
            // This returns the TimeID of the first matching row. With no match, the scalar call
            // throws instead of returning 0.
            return Convert.ToInt32(timeid);
        }
    }
}
