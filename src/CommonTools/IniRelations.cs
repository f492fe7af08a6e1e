/*
 * Reads and writes single values in config.ini beside the program, keyed by the AllSections and
 * AllKeys names, so the enum member names must match the INI text exactly. Each call rereads the
 * whole file and edits its lines in memory. Writes then rewrite the whole file as UTF-8 without a
 * byte order mark. One lock serialises all calls within the process, and FindKey locates a key
 * inside a section for both reads and writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CommonTools
{
    /// <summary>
    /// 配置文件的节，名字即 INI 中的节名
    /// </summary>
    public enum AllSections
    {
        proxy_t,
        hotwordSetting_g
    }

    /// <summary>
    /// 配置文件的键，名字即 INI 中的键名
    /// </summary>
    public enum AllKeys
    {
        t_ipAndPort,
        g_hotwordId
    }

    /// <summary>
    /// 读写程序所在目录下的 config.ini
    /// </summary>
    public static class IniRelations
    {
        private static readonly string iniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
        private static readonly object iniLock = new object();

        /// <summary>
        /// 读取值，节或键不存在时返回空字符串
        /// </summary>
        public static string getValueBySecKey(AllSections section, AllKeys key)
        {
            lock (iniLock)
            {
                List<string> lines = ReadLines();
                int index = FindKey(lines, section.ToString(), key.ToString());
                if (index < 0)
                {
                    return "";
                }
                // Everything after the first '=' is the value, so 'a=b=c' yields 'b=c', with
                // surrounding spaces trimmed.
                return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// 写入值，节或键不存在时添加
        /// </summary>
        public static void writeValueBySecKey(AllSections section, AllKeys key, string value)
        {
            lock (iniLock)
            {
                List<string> lines = ReadLines();
                string line = key + "=" + value;
                int index = FindKey(lines, section.ToString(), key.ToString());
                if (index >= 0)
                {
                    lines[index] = line;
                }
                else
                {
                    // The header is compared after trimming, and if a section appears twice the
                    // new key goes under the first one.
                    int sectionIndex = lines.FindIndex(o => o.Trim() == "[" + section + "]");
                    if (sectionIndex < 0)
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(line);
                    }
                    else
                    {
                        // The new key goes directly under the header, ahead of the keys already in
                        // that section.
                        lines.Insert(sectionIndex + 1, line);
                    }
                }
                File.WriteAllLines(iniPath, lines, new UTF8Encoding(false));
            }
        }

        private static List<string> ReadLines()
        {
            if (!File.Exists(iniPath))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(iniPath, Encoding.UTF8));
        }

        /// <summary>
        /// 返回节中键所在的行号，找不到返回 -1
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (text.StartsWith("["))
                {
                    // Any line starting with '[' ends the current section, and only an exact
                    // header match starts the wanted one.
                    inSection = text == "[" + section + "]";
                }
                else if (inSection && text.IndexOf('=') > 0 && text.Substring(0, text.IndexOf('=')).Trim() == key)
                {
                    // A line counts as a key only if '=' is not its first character, and keys are
                    // compared after trimming, so 'g_hotwordId = x' matches.
                    return i;
                }
            }
            return -1;
        }
    }
}
