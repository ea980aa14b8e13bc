/*
 * Plain serializable holder for one subscription row; the repository fills its six properties from
 * columns of the same names, and each Display attribute gives a property its label.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Ralrotix.Subscribe.Entities
{
    [Serializable]
    public class SubscribeEntity
    {
        [Display(Name = "订阅编号")]
        public int SubscribeID { get; set; }

        [Display(Name = "订阅邮件地址")]
        public string SubscribeEmail { get; set; }

        [Display(Name = "订阅时间")]
        public DateTime CreatedTime { get; set; }

        [Display(Name = "订阅用户编号")]
        public int UserID { get; set; }

        [Display(Name = "订阅用户名")]
        public string UserName { get; set; }

        [Display(Name = "订阅用户邮件地址")]
        public string UserEmail { get; set; }
    }
}
