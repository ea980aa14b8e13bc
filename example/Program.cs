/*
 * Subscribes each command-line argument as an email, used as both subscription and user email,
 * keeps the returned ids, prints the total count and the first page of up to ten rows, then
 * deletes exactly those ids and prints the count again.
 */
using System;
using System.Collections.Generic;
using Ralrotix.Subscribe.Entities;
using Ralrotix.Subscribe.Services;

namespace Ralrotix.Subscribe.Example
{
    /// <summary>
    /// 示例：订阅命令行给出的邮件地址，列出订阅，再全部退订
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            SubscribeService service = new SubscribeService();
            List<int> ids = new List<int>();
            foreach (string email in args)
            {
                int id = service.Insert(new SubscribeEntity { SubscribeEmail = email, CreatedTime = DateTime.Now, UserEmail = email });
                ids.Add(id);
                Console.WriteLine("Subscribed {0}: {1}", email, id);
            }

            Console.WriteLine("Count: {0}", service.GetListCount());
            // A null where with page 1 and size 10 lists rows of every user, not only the ones
            // added above.
            foreach (SubscribeEntity entity in service.GetList(null, 1, 10))
            {
                Console.WriteLine("{0} {1} {2:yyyy-MM-dd HH:mm:ss}", entity.SubscribeID, entity.SubscribeEmail, entity.CreatedTime);
            }

            Console.WriteLine("Delete: {0}", service.Delete(ids.ToArray()));
            Console.WriteLine("Count: {0}", service.GetListCount());
        }
    }
}
