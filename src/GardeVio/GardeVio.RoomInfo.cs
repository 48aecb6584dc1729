/*
 * Holds a table's settings as keyed values on a DependencyObject: each property's getter calls GET
 * with its own name as key and a typed default, and its setter calls SET under that same key.
 * sorttableid is the one property that changes its value before storing it.
 */
using hs.framework.data;

namespace GardeVio
{
    public class RoomInfo : DependencyObject
    {
        /// <summary>
        /// 牌桌号 32-0
        /// </summary>
        public string tableid { get { return (string)GET("tableid", default(string)); } set { SET("tableid", value); } }

        public string sorttableid
        {
            get { return (string)GET("sorttableid", default(string)); }
            set
            {
                // Swaps the characters at positions 1 and 2 before storing, so setting "abcd"
                // stores "acbd". The getter then returns this swapped form, not what was assigned.
                // The value needs at least three characters; a shorter or null string throws here.
                char[] chars = value.ToCharArray();
                char c = chars[1];
                chars[1] = chars[2];
                chars[2] = c;
                string chars1 = new string(chars);
                SET("sorttableid", chars1);
            }
        }

        /// <summary>
        /// 房间类型
        /// </summary>
        public int roomtype { get { return (int)GET("roomtype", (int)default(int)); } set { SET("roomtype", value); } }

        /// <summary>
        /// 小盲注值 10
        /// </summary>
        public long smallBlind { get { return (long)GET("smallBlind", 0L); } set { SET("smallBlind", value); } }

        /// <summary>
        /// 最小携带金额 440
        /// </summary>
        public long minBuyIn { get { return (long)GET("minBuyIn", 0L); } set { SET("minBuyIn", value); } }

        /// <summary>
        /// 最大携带金额 8000
        /// </summary>
        public long maxBuyIn { get { return (long)GET("maxBuyIn", 0L); } set { SET("maxBuyIn", value); } }

        /// <summary>
        /// 操作时间
        /// </summary>
        public int outstime { get { return (int)GET("outstime", 0); } set { SET("outstime", value); } }

        /// <summary>
        /// 座位数 10
        /// </summary>
        public int maxPos
        {
            // An unset seat count reads as 0.
            get { return (int)GET("maxPos", (int)0); }
            set { SET("maxPos", value); }
        }

        /// <summary>
        /// 房间名字 6523
        /// </summary>
        public int tablename { get { return (int)GET("tablename", default(int)); } set { SET("tablename", value); } }

        /// <summary>
        /// 在线人数
        /// </summary>
        public int onlinenum { get { return (int)GET("onlinenum", default(int)); } set { SET("onlinenum", value); } }
    }
}
