/*
 * Two keyed records for tasks, both storing every value through GET and SET under the property's
 * name. TaskInfo carries a task's progress count, claim state, total and reward gold and item.
 * TaskTextInfo carries the task's title and description. Both records have a tid property.
 */
using hs.framework.data;

namespace GardeVio
{
    public class TaskInfo : DependencyObject
    {
        /// <summary>
        ///领取任务奖励送的金币
        /// </summary>
        public long bgold
        {
            // The default is written as 0L so that, whenever GET hands this default back, the
            // (long) cast unboxes a long; a boxed int there would throw InvalidCastException.
            get { return (long)GET("bgold", 0L); }
            set { SET("bgold", value); }
        }

        /// <summary>
        /// 领取任务奖励送的道具
        /// </summary>
        public int bprop
        {
            get { return (int)GET("bprop", default(int)); }
            set { SET("bprop", value); }
        }

        /// <summary>
        /// 当前完成次数
        /// </summary>
        public int num
        {
            get { return (int)GET("num", default(int)); }
            set { SET("num", value); }
        }

        /// <summary>
        /// 0未完成 1已完成未领取 2已经领取
        /// </summary>
        public int state
        {
            get { return (int)GET("state", default(int)); }
            set { SET("state", value); }
        }

        /// <summary>
        /// 任务id
        /// </summary>
        public int tid
        {
            get { return (int)GET("tid", default(int)); }
            set { SET("tid", value); }
        }

        /// <summary>
        ///任务总共完成次数
        /// </summary>
        public string total
        {
            // Unlike num, the total is kept as a string that defaults to empty, so comparing num
            // with it needs a parse, and an unset total will not parse as a number.
            get { return (string)GET("total", string.Empty); }
            set { SET("total", value); }
        }
    }

    public class TaskTextInfo : DependencyObject
    {
        public int tid
        {
            get { return (int)GET("tid", default(int)); }
            set { SET("tid", value); }
        }

        public string title
        {
            // title and desc default to empty strings, so text that has not been set reads as
            // empty rather than null.
            get { return (string)GET("title", string.Empty); }
            set { SET("title", value); }
        }

        public string desc
        {
            get { return (string)GET("desc", string.Empty); }
            set { SET("desc", value); }
        }
    }
}
