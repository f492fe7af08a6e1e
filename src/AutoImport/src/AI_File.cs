/*
 * Base for the file readers: stores the path, and each subclass returns the text from it.
 */
using MyLog.Log4;
using System.Windows.Forms;

namespace HotWordPrivder.AutoImport.src
{
    abstract class AI_File
    {
        protected string filePath;

        public abstract string ReadDocText();

        public AI_File(string filePath)
        {
            this.filePath = filePath;
        }
    }
}
