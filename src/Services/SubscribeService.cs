/*
 * Public entry point for subscriptions that forwards each call to one privately held
 * SubscribeRepository. Insert and Delete pass straight through, while the count and list methods
 * first run their WHERE and ORDER BY strings through SecUtility.CheckParameter and return an empty
 * result instead of throwing if that check fails. The overloads without a filter pass an empty
 * string, which the repository treats as no WHERE clause.
 */
using System.Collections.Generic;
using Ralrotix.Subscribe.Repositories;
using Ralrotix.Subscribe.Entities;
using Ralrotix.Utility.Text;
using System.ComponentModel.DataAnnotations;

namespace Ralrotix.Subscribe.Services
{
    public class SubscribeService
    {
        private readonly SubscribeRepository _repository = new SubscribeRepository();
        
        /// <summary>
        /// 添加订阅信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>返回订阅编号</returns>
        public int Insert(SubscribeEntity entity)
        {
            return _repository.Insert(entity);
        }

        /// <summary>
        /// 删除订阅信息，支持同时删除多个订阅
        /// </summary>
        /// <param name="SubscribeID"></param>
        /// <returns></returns>
        public bool Delete(params int[] SubscribeID)
        {
            return _repository.Delete(SubscribeID);
        }

        /// <summary>
        /// 获取订阅信息总数
        /// </summary>
        /// <returns></returns>
        public int GetListCount()
        {
            return GetListCount(string.Empty);
        }

        /// <summary>
        /// 获取订阅信息总数
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public int GetListCount(string strWhere)
        {
            // Any exception from the check is swallowed and reported as a count of 0, so callers
            // cannot tell a rejected filter from an empty table.
            try
            {
                //验证SQL语句为一个参数，检查Where语句是否合法
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
            }
            catch
            {
                return 0;
            }

            return _repository.GetListCount(strWhere);
        }

        /// <summary>
        /// 获取订阅信息
        /// </summary>
        /// <param name="filedOrder"></param>
        /// <returns></returns>
        public IList<SubscribeEntity> GetList(string filedOrder, int PageIndex, int PageSize)
        {
            return GetList(string.Empty, filedOrder, PageIndex, PageSize);
        }
        /// <summary>
        /// 获取订阅信息
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public IList<SubscribeEntity> GetList(string strWhere, string filedOrder, int PageIndex, int PageSize)
        {
            // strWhere and filedOrder are passed by ref, so the repository receives whatever text
            // the check leaves in them; a failure on either gives an empty list.
            try
            {
                //验证SQL语句为一个参数，检查Where语句是否合法
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
                SecUtility.CheckParameter(ref filedOrder, false, false, false, false, 255, "filedOrder");
            }
            catch
            {
                return new List<SubscribeEntity>();
            }

            return _repository.GetList(strWhere, filedOrder, PageIndex, PageSize);
        }
    }
}
