/*
 * Item record whose properties read and write keyed values through GET and SET, using each
 * property's name as the key.
 */
using hs.framework.data;

namespace GardeVio
{
    /// <summary>
    /// When nothing has been set, string properties read as string.Empty rather than null, and
    /// numeric ones read as 0.
    /// </summary>
    public class SmileObj : DependencyObject
    {
        public const int XUANCAI = 7;
        public const int MOFA = 8;

        /// <summary>
        /// 道具名称
        /// </summary>
        public string name { get { return (string)GET("name", string.Empty); } set { SET("name", value); } }

        /// <summary>
        /// 道具类型
        /// </summary>
        public string purpose { get { return (string)GET("purpose", string.Empty); } set { SET("purpose", value); } }

        /// <summary>
        /// 道具费用
        /// </summary>
        public int price { get { return (int)GET("price", 0); } set { SET("price", value); } }

        /// <summary>
        /// 道具ID
        /// </summary>
        public string pid { get { return (string)GET("pid", string.Empty); } set { SET("pid", value); } }

        /// <summary>
        /// 有效期
        /// </summary>
        public int deadline { get { return (int)GET("deadline", 0); } set { SET("deadline", value); } }
    }
}
