/*
 * Keeps the hall screen's red-dot badge counts as integer properties. Each one is stored through
 * the base class's keyed SET and read back through GET. The key is the property's own name, 0 is
 * passed to GET as the second argument, and the result is cast to Int32.
 */
namespace Cyrador.Game
{
	using System;
    using hs.framework.data;

    //表示大厅右下角的小红点的数量信息
    public class HallHotPointInfo  : DependencyObject
    {
        public HallHotPointInfo()
		{
		}

        //显示所有的小红点数量
        public int allPointNum
        {
            set
            {
                // The key here must match the key used in this property's getter, or the value
                // written is never read back.
                SET("allPointNum", value);
            }
            get
            {
                // This cast requires GET to return a value that converts to Int32.
                return (Int32)GET("allPointNum", 0);
            }
        }

        //道具商店
        public  int  propPointNum
        {
            set
            {
                SET("propPointNum", value);
            }
            get
            {
                return (Int32)GET("propPointNum", 0);
            }
        }

        //好友邮件

        public  int  emailFriPointNum
        {
            set
            {
                SET("emailFriPointNum", value);
            }
            get
            {
                return (Int32)GET("emailFriPointNum", 0);
            }
        }


        //系统邮件
        public  int  emailSysPointNum
        {
            set
            {
                SET("emailSysPointNum", value);
            }
            get
            {
                return (Int32)GET("emailSysPointNum", 0);
            }
        }

        //全部邮件
        public  int  emailAllPointNum
        {
            set
            {
                // This total is stored on its own: nothing here derives it from the friend and
                // system mail counts, so callers must set it as well.
                SET("emailAllPointNum", value);
            }
            get
            {
                return (Int32)GET("emailAllPointNum", 0);
            }
        }


        //活动中心
        public  int  activePointNum
        {
            set
            {
                SET("activePointNum", value);
            }
            get
            {
                return (Int32)GET("activePointNum", 0);
            }
        }

    }
}
