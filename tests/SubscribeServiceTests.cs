/*
 * Runs SubscribeService against a live database and SecUtility directly. Each service test adds
 * rows under its own UserID, checks them through GetList and GetListCount, and deletes them by the
 * ids Insert returned, so runs sharing a database touch only their own rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrotix.Subscribe.Entities;
using Ralrotix.Subscribe.Services;
using Ralrotix.Utility.Text;
using Xunit;

namespace Ralrotix.Subscribe.Tests
{
    /// <summary>
    /// 通过 SubscribeService 对真实数据库的测试，每个测试只用自己的 UserID
    /// </summary>
    public class SubscribeServiceTests
    {
        /// <summary>
        /// Multiplying by ten frees the last digit for a per-test offset: a draw of 7 gives 70 and
        /// the tests use 71 to 74. The upper bound is exclusive, so the largest value, 999,999,990,
        /// fits in int.
        /// </summary>
        private static readonly int RunUserID = Random.Shared.Next(1, 100000000) * 10;
        private readonly SubscribeService _service = new SubscribeService();

        /// <summary>
        /// 为 userID 添加订阅，每个时间一条，返回订阅编号
        /// </summary>
        private int[] Add(int userID, params DateTime[] times)
        {
            return times.Select((time, i) => _service.Insert(new SubscribeEntity
            {
                SubscribeEmail = "s" + i + "@example.com",
                CreatedTime = time,
                UserID = userID,
                UserName = "用户" + i,
                UserEmail = "u" + i + "@example.com"
            })).ToArray();
        }

        [Fact]
        public void InsertStoresRowsAndReturnsNewIds()
        {
            int userID = RunUserID + 1;
            DateTime time = new DateTime(2026, 1, 2, 3, 4, 5);
            int[] ids = Add(userID, time, time);

            Assert.NotEqual(ids[0], ids[1]);
            // With page and size 0 the test expects every matching row, ordered by SubscribeID,
            // which must equal insertion order.
            IList<SubscribeEntity> list = _service.GetList("UserID = " + userID, "SubscribeID", 0, 0);
            Assert.Equal(ids, list.Select(e => e.SubscribeID));
            Assert.All(list, e => Assert.Equal((time, userID), (e.CreatedTime, e.UserID)));
            Assert.Equal(new[] { "s0@example.com 用户0 u0@example.com", "s1@example.com 用户1 u1@example.com" },
                list.Select(e => e.SubscribeEmail + " " + e.UserName + " " + e.UserEmail));
            _service.Delete(ids);
        }

        [Fact]
        public void DeleteRemovesAllGivenIds()
        {
            int userID = RunUserID + 2;
            int[] ids = Add(userID, DateTime.Now, DateTime.Now);

            Assert.True(_service.Delete(ids));
            Assert.Equal(0, _service.GetListCount("UserID = " + userID));
            // A second Delete of ids already removed is expected to return false.
            Assert.False(_service.Delete(ids));
        }

        [Fact]
        public void GetListCountCountsSelectedRowsAndRefusesUnlawfulWhere()
        {
            int userID = RunUserID + 3;
            int[] ids = Add(userID, DateTime.Now, DateTime.Now);

            Assert.Equal(2, _service.GetListCount("UserID = " + userID));
            Assert.Equal(1, _service.GetListCount("UserID = " + userID + " AND SubscribeEmail = 's1@example.com'"));
            Assert.True(_service.GetListCount() >= 2);
            // A refused where clause is expected to yield 0 rather than throw, and the next count
            // shows the rows survived.
            Assert.Equal(0, _service.GetListCount("1=1; DROP TABLE subscribe_subscribe"));
            Assert.Equal(2, _service.GetListCount("UserID = " + userID));
            _service.Delete(ids);
        }

        [Fact]
        public void GetListOrdersAndPages()
        {
            int userID = RunUserID + 4;
            DateTime time = new DateTime(2026, 1, 1);
            int[] ids = Add(userID, time.AddMinutes(1), time, time.AddMinutes(2));
            string where = "UserID = " + userID;

            // Times are +1, +0 and +2 minutes, so with no order given the expected newest-first
            // result is ids[2], ids[0], ids[1].
            Assert.Equal(new[] { ids[2], ids[0], ids[1] }, _service.GetList(where, null, 0, 0).Select(e => e.SubscribeID));
            // Page 2 of size 2 skips the first two rows of that order and leaves only ids[1].
            Assert.Equal(new[] { ids[1] }, _service.GetList(where, null, 2, 2).Select(e => e.SubscribeID));
            Assert.Equal(new[] { ids[1], ids[0], ids[2] }, _service.GetList(where, "CreatedTime ASC", 1, 3).Select(e => e.SubscribeID));
            Assert.Single(_service.GetList(null, 1, 1));
            // An order text of 256 characters is expected to give an empty list, like the UNION
            // where below.
            Assert.Empty(_service.GetList(where, new string('x', 256), 1, 3));
            Assert.Empty(_service.GetList(where + " UNION SELECT 1", null, 1, 3));
            _service.Delete(ids);
        }

        [Fact]
        public void CheckParameterRules()
        {
            string param = null;
            SecUtility.CheckParameter(ref param, false, false, false, true, 255, "p");
            Assert.Null(param);
            Assert.Throws<ArgumentNullException>(() => SecUtility.CheckParameter(ref param, true, false, false, false, 0, "p"));

            param = "  UserID = 3 AND SubscribeEmail LIKE '%@example.com'  ";
            SecUtility.CheckParameter(ref param, true, true, true, true, 255, "p");
            Assert.Equal("UserID = 3 AND SubscribeEmail LIKE '%@example.com'", param);

            param = "CreatedTime ASC, SubscribeID DESC";
            SecUtility.CheckParameter(ref param, false, false, false, false, 255, "p");

            foreach (string refused in new[] { "1=1; DROP TABLE subscribe_subscribe", "1=1 -- x", "1=1 /* x", "1=1 union select 1" })
            {
                // A copy is passed because a foreach variable cannot be passed by ref.
                string text = refused;
                Assert.Throws<ArgumentException>(() => SecUtility.CheckParameter(ref text, false, false, false, true, 255, "p"));
            }
            param = "UpdatedBy = 1 OR Created = 2";
            SecUtility.CheckParameter(ref param, false, false, false, true, 255, "p");

            string empty = "   ", comma = "a,b", longText = new string('x', 256);
            Assert.Throws<ArgumentException>(() => SecUtility.CheckParameter(ref empty, false, true, false, false, 0, "p"));
            Assert.Throws<ArgumentException>(() => SecUtility.CheckParameter(ref comma, false, false, true, false, 0, "p"));
            Assert.Throws<ArgumentException>(() => SecUtility.CheckParameter(ref longText, false, false, false, false, 255, "p"));
            // The same 256-character text passes once maxSize is 0, which turns the length limit
            // off.
            SecUtility.CheckParameter(ref longText, false, false, false, false, 0, "p");
        }
    }
}
