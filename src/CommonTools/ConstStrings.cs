using System;
using System.IO;

namespace CommonTools
{
    /// <summary>
    /// 热词文件的路径，都在程序所在目录下
    /// </summary>
    public static class ConstStrings
    {
        /// <summary>
        /// 热词文件夹
        /// </summary>
        public static readonly string HotWordFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HotWord");

        /// <summary>
        /// 用户热词文件，一行一个热词
        /// </summary>
        public static readonly string LocalHotWordTextPath = Path.Combine(HotWordFolderPath, "LocalHotWord.txt");

        /// <summary>
        /// 全部热词文件
        /// </summary>
        public static readonly string TotalHotWordTextPath = Path.Combine(HotWordFolderPath, "TotalHotWord.txt");
    }
}
