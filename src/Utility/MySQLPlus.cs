/*
 * Wraps MySQL access in static helpers that each open their own connection from the
 * MYSQL_CONNECTION_STRING environment variable; ExecuteScalar and ExecuteNonQuery close it before
 * returning, while ExecuteReader hands the open connection over to the returned reader. Only
 * ExecuteScalar binds parameters; the other two run the SQL text as given.
 */
using System;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;

namespace Ralrotix.Utility
{
    /// <summary>
    /// MySQL 数据库访问类，连接字符串取自环境变量 MYSQL_CONNECTION_STRING
    /// </summary>
    public static class MySQLPlus
    {
        /// <summary>
        /// 打开一个新的数据库连接
        /// </summary>
        private static MySqlConnection OpenConnection()
        {
            MySqlConnection connection = new MySqlConnection(Environment.GetEnvironmentVariable("MYSQL_CONNECTION_STRING"));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// 执行SQL语句，返回第一行第一列的值
        /// </summary>
        public static object ExecuteScalar(StringBuilder strSql, params MySqlParameter[] parameters)
        {
            using (MySqlConnection connection = OpenConnection())
            using (MySqlCommand cmd = new MySqlCommand(strSql.ToString(), connection))
            {
                cmd.Parameters.AddRange(parameters);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的行数
        /// </summary>
        public static int ExecuteNonQuery(StringBuilder strSql)
        {
            using (MySqlConnection connection = OpenConnection())
            using (MySqlCommand cmd = new MySqlCommand(strSql.ToString(), connection))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回 MySqlDataReader，关闭 Reader 时一并关闭连接
        /// </summary>
        public static MySqlDataReader ExecuteReader(StringBuilder strSql)
        {
            MySqlConnection connection = OpenConnection();
            try
            {
                MySqlCommand cmd = new MySqlCommand(strSql.ToString(), connection);
                // CloseConnection ties the connection's lifetime to the reader, so the caller must
                // close or dispose the reader or the connection stays open.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If the command fails before a reader exists, nothing else holds the connection,
                // so it is closed here and the original exception is rethrown.
                connection.Close();
                throw;
            }
        }
    }
}
