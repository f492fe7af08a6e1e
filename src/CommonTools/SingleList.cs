/*
 * Extends List<T> with an add that skips items already present, using the list's Contains
 * equality; plain Add and AddRange still allow duplicates.
 */
using System.Collections.Generic;

namespace CommonTools.Model
{
    /// <summary>
    /// 不含重复项的列表
    /// </summary>
    public class SingleList<T> : List<T>
    {
        /// <summary>
        /// 只添加列表中还没有的项
        /// </summary>
        public void SingleAddRange(IEnumerable<T> collection)
        {
            foreach (T item in collection)
            {
                if (!Contains(item))
                {
                    Add(item);
                }
            }
        }
    }
}
