/*
 * Runs statements against the Excel workbook in the user's application data folder in three ways:
 * as a single scalar returned as text, as a forward-only reader, or as a non-query that returns a
 * row count. All three share one static OleDbConnection, built once from the Jet connection
 * string. Each method opens that connection before its command and closes it afterwards, so calls
 * must not overlap, and a reader keeps the connection open until the caller closes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace TimeHelper.DAL
{
    /// <summary>
    /// 连接数据库的类，微软OLEDB操作Excel数据库
    /// </summary>
    public class DBHelper
    {
        public static string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\drarolin\\db.xls";
        /// <summary>
        /// HDR=YES makes the first row of each sheet the column names, which is why callers can
        /// query [Sheet$] as a table and select its columns by name.
        /// </summary>
        public static string OleConstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties ='Excel 8.0;HDR=YES;IMEX=2'";
        public static OleDbConnection Olecon = new OleDbConnection(OleConstring);
        /// <summary>
        /// 执行第一行第一列,大多用保存和更新后的主键返回
        /// </summary>
        /// <param name="constr"></param>
        /// <param name="cmdType"></param>
        /// <param name="cmdparams"></param>
        /// <returns></returns>
        public static string OGetExecuteScalar(string constr, CommandType cmdType, params OleDbParameter[] cmdparams)
        {
            OleDbCommand Olecmd = new OleDbCommand(constr, Olecon);
            if (cmdparams != null)
            {
                Olecmd.Parameters.AddRange(cmdparams);
            }
            if (Olecon.State != ConnectionState.Open)
            {
                Olecon.Open();
            }
            try
            {
                // ExecuteScalar returns null when the query yields no row, and ToString then
                // throws a NullReferenceException. A blank cell comes back as DBNull, whose text
                // is an empty string.
                string result = Olecmd.ExecuteScalar().ToString();
                // Clearing detaches the OleDbParameter objects, because a parameter can belong to
                // only one collection at a time.
                Olecmd.Parameters.Clear();
                return result;
            }
            finally
            {
                Olecon.Close();
            }
        }
        /// <summary>
        /// 执行读取流
        /// </summary>
        /// <param name="constr"></param>
        /// <param name="cmdType"></param>
        /// <returns></returns>
        public static OleDbDataReader OGetDataReader(string constr, CommandType cmdType, params OleDbParameter[] cmdparams)
        {
            OleDbCommand Olecmd = new OleDbCommand(constr, Olecon);
            if (cmdparams != null)
            {
                Olecmd.Parameters.AddRange(cmdparams);
            }
            try
            {
                // This opens without checking the connection's state, so if a reader left the
                // connection open, Open throws. The catch closes the connection and rethrows.
                Olecon.Open();
                // With CloseConnection, closing the reader also closes the shared connection, so
                // the caller must close the reader.
                OleDbDataReader dr = Olecmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                Olecmd.Parameters.Clear();
                return dr;
            }
            catch
            {
                Olecon.Close();
                throw;
            }
        }
        /// <summary>
        /// ExecuteNonQuery修改数据库无返回
        /// </summary>
        public static int oExecuteNonQuery(string constr, CommandType cmdType, params OleDbParameter[] cmdparams)
        {
            OleDbCommand oleCmd = new OleDbCommand(constr, Olecon);
            if (cmdparams != null)
            {
                oleCmd.Parameters.AddRange(cmdparams);
            }
            //打开连接
            if (Olecon.State != ConnectionState.Open)
            {
                Olecon.Open();
            }
            try
            {
                // This is the number of rows the statement changed.
                int result = oleCmd.ExecuteNonQuery();
                oleCmd.Parameters.Clear();
                return result;
            }
            finally
            {
                Olecon.Close();
            }
        }
    }
}
