/*
 * Reads a file as text with File.OpenText. Any exception is logged and an empty string is
 * returned, and the reader is closed in every case.
 */
using System;
using System.IO;
using MyLog.Log4;
using System.Windows.Forms;

namespace HotWordPrivder.AutoImport.src
{
    class AI_Text : AI_File
    {
        public AI_Text(string filePath) : base(filePath)
        {

        }

        public override string ReadDocText()
        {
            StreamReader sr = null;
            string message = "";
            try
            {
                sr = File.OpenText(filePath);
                message = sr.ReadToEnd();
                return message;
            }
            catch (Exception ex)
            {
                // Errors are logged rather than thrown, so callers cannot tell a failed read from
                // an empty file.
                Log.Error(ex.ToString());
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return message;
        }
    }
}
