/*
 * Given local and server word lists, ContrastText returns the local words absent from the server
 * list, keeping local order and any local duplicates; each check scans the server list.
 */
using System.Collections.Generic;
using System.Linq;

namespace CommonTools
{
    /// <summary>
    /// 对比本地热词与服务器热词
    /// </summary>
    public class TextContrast
    {
        private readonly List<string> localText;
        private readonly List<string> serverText;

        public TextContrast(List<string> localText, List<string> serverText)
        {
            this.localText = localText;
            this.serverText = serverText;
        }

        /// <summary>
        /// 返回服务器没有的本地热词，保持原顺序
        /// </summary>
        public List<string> ContrastText()
        {
            return localText.Where(o => !serverText.Contains(o)).ToList();
        }
    }
}
