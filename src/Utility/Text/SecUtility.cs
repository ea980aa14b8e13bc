/*
 * Checks a caller's string in place: null either throws or returns unchecked, otherwise the value
 * is trimmed and then tested for emptiness, commas, length and SQL separators or keywords, each
 * check switched by its own flag.
 */
using System;
using System.Text.RegularExpressions;

namespace Ralrotix.Utility.Text
{
    /// <summary>
    /// 参数安全检查类
    /// </summary>
    public static class SecUtility
    {
        /// <summary>
        /// 会结束或注释掉 Where 语句、或带入其他语句的内容
        /// </summary>
        private static readonly Regex SqlInjection = new Regex(@";|--|/\*|\b(INSERT|UPDATE|DELETE|DROP|TRUNCATE|ALTER|CREATE|EXEC|UNION)\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// 检查参数是否合法，去掉首尾空白，不合法时抛出异常
        /// </summary>
        public static void CheckParameter(ref string param, bool checkForNull, bool checkIfEmpty, bool checkForCommas, bool checkForSqlInjection, int maxSize, string paramName)
        {
            if (param == null)
            {
                if (checkForNull)
                    throw new ArgumentNullException(paramName);
                return;
            }

            // Trimming comes first and reaches the caller through ref even if a later check
            // throws, so "   " counts as empty.
            param = param.Trim();
            if (checkIfEmpty && param.Length == 0)
                throw new ArgumentException("参数不能为空", paramName);
            if (checkForCommas && param.Contains(","))
                throw new ArgumentException("参数不能包含逗号", paramName);
            if (maxSize > 0 && param.Length > maxSize)
                throw new ArgumentException("参数长度不能超过 " + maxSize, paramName);
            if (checkForSqlInjection && SqlInjection.IsMatch(param))
                throw new ArgumentException("参数包含非法的SQL语句", paramName);
        }
    }
}
