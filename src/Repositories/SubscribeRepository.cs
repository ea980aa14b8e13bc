/*
 * Builds MySQL statements for the subscribe_subscribe table, runs them through MySQLPlus, and maps
 * rows to and from SubscribeEntity. Only Insert binds values as parameters; Delete formats integer
 * IDs into an IN list, and GetListCount and GetList append caller-supplied WHERE and ORDER BY text
 * as it stands. The class holds no state, so its methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using Ralrotix.Subscribe.Entities;
using Ralrotix.Utility;

namespace Ralrotix.Subscribe.Repositories
{
    internal sealed class SubscribeRepository
    {
        public SubscribeRepository()
        { }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        internal int Insert(SubscribeEntity entity)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO subscribe_subscribe(");
            strSql.Append("SubscribeEmail,CreatedTime,UserID,UserName,UserEmail");
            strSql.Append(") VALUES (");
            strSql.Append("?SubscribeEmail,?CreatedTime,?UserID,?UserName,?UserEmail");
            strSql.Append(");");
            strSql.Append(" SELECT LAST_INSERT_ID();");
            MySqlParameter[] parameters = {
					new MySqlParameter("?SubscribeEmail", MySqlDbType.VarChar,255),
					new MySqlParameter("?CreatedTime", MySqlDbType.DateTime),
					new MySqlParameter("?UserID", MySqlDbType.Int32),
					new MySqlParameter("?UserName", MySqlDbType.VarChar,255),
					new MySqlParameter("?UserEmail", MySqlDbType.VarChar,255)};
            // Values are set by array position, so they must stay in the same order as the
            // parameter list above.
            parameters[0].Value = entity.SubscribeEmail;
            parameters[1].Value = entity.CreatedTime;
            parameters[2].Value = entity.UserID;
            parameters[3].Value = entity.UserName;
            parameters[4].Value = entity.UserEmail;

            object obj = MySQLPlus.ExecuteScalar(strSql, parameters);
            return int.Parse(obj.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        internal bool Delete(params int[] SubscribeID)
        { 
            // An empty call returns false without touching the database, since an empty IN () list
            // would not be valid SQL.
            if (SubscribeID.Length == 0)
                return false;

            #region 构造编号集合
            StringBuilder IDCollection = new StringBuilder("(");
            foreach (int ID in SubscribeID)
            {
                IDCollection.AppendFormat("{0},", ID.ToString());
            }
            // Each ID is written with a trailing comma; for IDs 3 and 7 the builder holds "(3,7,",
            // the last comma is cut, and the closing bracket gives "(3,7)".
            if (IDCollection.Length > 1)
                IDCollection.Length -= 1;

            IDCollection.Append(")"); 
            #endregion

            StringBuilder strSql = new StringBuilder();
            strSql.Append(" DELETE FROM subscribe_subscribe");
            strSql.AppendFormat(" WHERE SubscribeID IN {0}", IDCollection.ToString());
            // Returns true when at least one row was deleted, so IDs that match nothing give
            // false.
            return MySQLPlus.ExecuteNonQuery(strSql) > 0;
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        internal int GetListCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     Count(*)");
            strSql.Append(" FROM subscribe_subscribe");
            // strWhere is appended as raw SQL after WHERE; null or empty counts every row.
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            object obj = MySQLPlus.ExecuteScalar(strSql);
            return int.Parse(obj.ToString());
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="PageIndex"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        internal IList<SubscribeEntity> GetList(string strWhere, string filedOrder, int PageIndex, int PageSize)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append(" SubscribeID,SubscribeEmail,CreatedTime,UserID,UserName,UserEmail");
            strSql.Append(" FROM subscribe_subscribe ");
            if (!string.IsNullOrEmpty(strWhere))
                strSql.AppendFormat(" WHERE {0} ", strWhere);

            // Without an explicit order, newest subscriptions come first.
            if (!string.IsNullOrEmpty(filedOrder))
                strSql.Append(" ORDER BY " + filedOrder);
            else
                strSql.Append(" ORDER BY CreatedTime DESC");

            // PageIndex is 1-based: page 3 of size 20 gives LIMIT 40,20; a zero in either argument
            // skips LIMIT and returns every matching row.
            if (PageIndex != 0 && PageSize != 0)
                strSql.AppendFormat("   LIMIT {0},{1}", (PageIndex - 1) * PageSize, PageSize);

            List<SubscribeEntity> listEntities = new List<SubscribeEntity>();

            using (MySqlDataReader dr = MySQLPlus.ExecuteReader(strSql))
            {
                while (dr.Read())
                {
                    // Columns are read by position in SELECT order; NULLs become 0 or empty
                    // strings, and a NULL CreatedTime becomes the current local time.
                    SubscribeEntity entity = new SubscribeEntity
                    {
                        SubscribeID = dr.IsDBNull(0) ? 0 : dr.GetInt32(0),
                        SubscribeEmail = dr.IsDBNull(1) ? string.Empty : dr.GetString(1),
                        CreatedTime = dr.IsDBNull(2) ? DateTime.Now : dr.GetDateTime(2),
                        UserID = dr.IsDBNull(3) ? 0 : dr.GetInt32(3),
                        UserName = dr.IsDBNull(4) ? string.Empty : dr.GetString(4),
                        UserEmail = dr.IsDBNull(5) ? string.Empty : dr.GetString(5)
                    };
                    listEntities.Add(entity);
                }
            }
            return listEntities;
        }
    }
}
