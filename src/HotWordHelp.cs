/*
 * Keeps a hotword list in sync with a server. User words are stored one per line in a local UTF-8
 * file, and extra words are held only in memory. The two sets are merged, filtered to pure
 * Chinese, and pushed through ApiProvider. The shared instance creates the folder and file when it
 * is built, so later reads can open the file. Each update method first stores its words, in the
 * file or in the in-memory list, and then calls initHotword to resync.
 */
using CommonTools;
using CommonTools.Model;
using MyLog.Log4;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HotWordPrivder
{
    public class HotwordHelp
    {
        /// <summary>
        /// Shared instance created when the type loads; the constructor is public, so other
        /// instances with their own extra-word lists can also be made.
        /// </summary>
        private static readonly HotwordHelp _instance = new HotwordHelp();
        /// <summary>
        /// Extra words set by updateExtendHotword; never written to disk, and also used as the lock
        /// object around their replacement.
        /// </summary>
        private SingleList<string> extendHotwords;
        public static HotwordHelp Instance
        {
            get
            {
                return _instance;
            }
        }

        private readonly int hotwordMaxCount = 1000;
        /// <summary>
        /// Creating the folder and file here lets getLocalHotwordStringList open the file later;
        /// failures are only logged.
        /// </summary>
        public HotwordHelp()
        {
            extendHotwords = new SingleList<string>();
            CreateASRFile();
        }

        /// <summary>
        /// Returns every line of the local file unfiltered, blank lines included, in file order.
        /// </summary>
        public List<string> getLocalHotwordStringList()
        {
            List<string> asrHotwordList = new List<string>(100);
            using (StreamReader sr = new StreamReader(ConstStrings.LocalHotWordTextPath, Encoding.UTF8))
            {
                string text;
                while ((text = sr.ReadLine()) != null)
                {
                    asrHotwordList.Add(text);
                }
            }
            return asrHotwordList;
        }

        /// <summary>
        /// Appends a comma after each word, e.g. ["a","b"] gives "a,b," and an empty list gives "";
        /// on any exception it logs and returns what was built so far.
        /// </summary>
        public string getExtendHotwordString()
        {
            string extendHotwordString = "";
            try
            {
                foreach (string h in extendHotwords)
                {
                    extendHotwordString = extendHotwordString + h + ",";
                }
            }catch(Exception e)
            {
                Log.Error(e.ToString());
            }
            return extendHotwordString;
        }

        /// <summary>
        /// With isAsyn the work is queued on a task and this returns at once; otherwise act() runs
        /// inline, but since the lambda is async and typed as Action, the caller still stops
        /// waiting at its first await.
        /// </summary>
        public async void initHotword(bool isAsyn = true, bool showError = false)
        {
            Action act = async () =>
            {
                SingleList<string> localHotWords = new SingleList<string>();
                localHotWords.SingleAddRange(this.getLocalHotwordStringList());
                // updateExtendHotword may be replacing the extra words; copy them under its lock.
                lock (extendHotwords)
                {
                    localHotWords.SingleAddRange(extendHotwords);
                }
                // Drops words that are not entirely Chinese, e.g. "abc", "" or " 中", so blanks and
                // untrimmed split pieces never reach the server.
                localHotWords.RemoveAll(o => !checkIsChinese(o));
                try
                {
                    // If the server already has hotwords, it replaces them, or deletes them when
                    // nothing is left; if it has none, it adds only a non-empty list.
                    if (await ApiProvider.Instance.IsExistHotword())
                    {
                        if (localHotWords.Count > 0)
                            await ApiProvider.Instance.UpdateHotword(localHotWords);
                        else
                            await ApiProvider.Instance.DeleteHotword();
                    }else
                    {
                        if (localHotWords.Count > 0)
                            await ApiProvider.Instance.AddHotword(localHotWords);
                    }
                    
                }
                catch (Exception e)
                {
                    // showError only controls the dialog; the failure is always logged.
                    if(showError)
                    {
                        MessageBox.Show("添加热词出错");
                    }
                    
                    Log.Error("添加热词出错", e.ToString());
                }
            };
            if (isAsyn)
            {
                Task.Factory.StartNew(act);
            }
            else
            {
                act();
            }
        }

        /// <summary>
        /// Replaces all extra words with the split input, then resyncs without an error dialog.
        /// </summary>
        public void updateExtendHotword(string hotword, bool isAsyn = true)
        {
            lock (extendHotwords)
            {
                extendHotwords.Clear();
                extendHotwords.SingleAddRange(SplitHotword(hotword));
            }
            this.initHotword(isAsyn);
        }

        public void updateUserHotword(string hotword, bool isAsyn = true,  bool isShowError = false)
        {
            this.updateUserHotword(SplitHotword(hotword),isAsyn,isShowError);
        }

        /// <summary>
        /// Overwrites the local file with the distinct words on the caller's thread, so a write
        /// error propagates before any resync starts.
        /// </summary>
        public void updateUserHotword(List<string> hotword, bool isAsyn = true, bool isShowError = false)
        {
            this.SaveLocalHotWord(hotword);
            this.initHotword(isAsyn, isShowError);
        }

        private void LogError(Exception ex)
        {
            Log.Error(ex.ToString());
        }

        private void CreateASRFile()
        {
            try
            {
                if (!Directory.Exists(ConstStrings.HotWordFolderPath))
                {
                    Directory.CreateDirectory(ConstStrings.HotWordFolderPath);
                }
                if (!File.Exists(ConstStrings.LocalHotWordTextPath))
                {
                    // File.Create returns an open stream; closing it frees the file for later
                    // readers and writers.
                    File.Create(ConstStrings.LocalHotWordTextPath).Close();
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }


        private List<string> ContrastLocalAndServerHotWord(List<string> localHotWord,List<string> serverHotWord)
        {
            TextContrast textContrast = new TextContrast(localHotWord,serverHotWord);
            return textContrast.ContrastText();
        }
        /// <summary>
        /// Splits on ASCII and full-width commas without trimming, so "a, b" yields " b" and "a,,b"
        /// yields an empty entry.
        /// </summary>
        private List<string> SplitHotword(string hotword)
        {
            hotword = hotword.Replace('，', ',');
            List<string> resultArrays = new List<string>();
            var hotwordArrays = hotword.Split(',');
            foreach (var word in hotwordArrays)
            {
                resultArrays.Add(word);
            }
            return resultArrays;
        }


        public void SaveLocalHotWord(List<string> hotword)
        {
            writeToFile(ConstStrings.LocalHotWordTextPath, hotword);
        }

        public bool checkIsChinese(string str)
        {
            // The whole string must be ideographs from U+4E00 to U+9FA5; "+" needs at least one,
            // so an empty string fails.
            Regex r = new Regex(@"^[\u4e00-\u9fa5]+$");
            if (r.IsMatch(str))
            {
                return true;
            }
            return false;
        }

        private void SaveTotalHotWord(List<string> hotWord)
        {
            try
            {
                List<string> resultHotword = new List<string>();
                foreach (var word in hotWord)
                {
                    // Keeps at most hotwordMaxCount (1000) words, each pure Chinese and no longer
                    // than 4 chars; later words over the cap are skipped.
                    if (checkIsChinese(word) && resultHotword.Count < hotwordMaxCount && word.Count() <= 4)
                    {
                        resultHotword.Add(word);
                    }
                }
                writeToFile(ConstStrings.TotalHotWordTextPath, resultHotword);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }
        private void writeToFile(string filePath, List<string> arrays)
        {
            // Duplicates are dropped, keeping the first occurrence in order, and the file is
            // overwritten rather than appended.
            List<string> distinctList = arrays.Distinct().ToList();
            using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                foreach (var text in distinctList)
                {
                    sw.WriteLine(text);
                }
            }
        }
    }
}
