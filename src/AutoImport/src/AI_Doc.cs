/*
 * Reads the full text of a .doc or .docx file through Word automation. It first opens the file
 * with kernel32 _lopen to see whether another process holds it, and it stops with a message box if
 * so. Otherwise it starts a hidden Word instance, reads the document content and quits Word.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace HotWordPrivder.AutoImport.src
{
    class AI_Doc : AI_File
    {

        private const int OF_READWRITE = 2;
        private const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// _lopen returns this value when the file cannot be opened.
        /// </summary>
        private static readonly IntPtr HFILE_ERROR = new IntPtr(-1);

        [DllImport("kernel32.dll")]
        private static extern IntPtr _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        public AI_Doc(string filePath) : base(filePath)
        {

        }

        public override string ReadDocText()
        {
            string message = "";
            //判断文件是否已经被打开
            if (IsFileOpened(filePath))
            {
                // The user is warned and an empty string is returned, so callers get "" instead of
                // an exception.
                MessageBox.Show("文件已经被打开，请关闭后再导入文件");
                return message;
            }

            // A new Word process starts on every call and is ended in the finally block below.
            Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.Application();  //Word程序  
            Microsoft.Office.Interop.Word.Document doc = null;  //Word文件，即Word文档  
            object Nothing = System.Reflection.Missing.Value;   //用来当做参数传递，忽略参数
            wordApp.Visible = false;   //设置Word后台运行
            //文件路径  
            object path = filePath;
            // If Open or reading the content throws, the exception still propagates, but the
            // finally block quits Word so the process does not stay behind.
            try
            {
                //打开文件  
                doc = wordApp.Documents.Open(ref path, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing);
                //读取Word文件中的内容   

                message = doc.Content.Text;
                //关闭word文档  
                doc.Close(ref Nothing, ref Nothing, ref Nothing);
            }
            finally
            {
                //退出Word程序  
                wordApp.Quit(ref Nothing, ref Nothing, ref Nothing);
            }

            return message;
        }

        //判断文章是否打开
        private bool IsFileOpened(string filePath)
        {
            // Asks for read-write access. Failure is taken to mean the file is in use, though a
            // missing or read-only file fails the same way.
            IntPtr vHandle = _lopen(filePath, OF_READWRITE | OF_SHARE_DENY_NONE);
            if (vHandle == HFILE_ERROR)
            {
                return true;
            }
            // The probe handle is closed at once so it does not itself lock the file before Word
            // opens it.
            CloseHandle(vHandle);
            return false;
        }

    }
}
