/*
 * Picks a reader by file extension and returns the file's text: a case-insensitive match against
 * the Word extensions uses Word automation, and any other extension is read as plain text.
 */
using System;
using System.Linq;
using System.IO;
using System.Web;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace HotWordPrivder.AutoImport.src
{
    public class AI_DocImport
    {
        public static string ReadDocText(string filePath)
        {
            //解析文档的后缀格式
            AI_File ai = null;
            DocType docType = AnalysisDocType(filePath);
            if (docType == DocType.Word)
            {
                ai = new AI_Doc(filePath);
            }
            else
            {
                ai = new AI_Text(filePath);
            }
            // Dispatches to AI_Doc or AI_Text through the shared abstract method.
            return ai.ReadDocText();
        }

        //分析文档类型
        public static DocType AnalysisDocType(string filePath)
        {
            //后缀名
            string extension = Path.GetExtension(filePath);
            //判断是否是Word文档
            if (WordType.Type.Contains(extension, StringComparer.OrdinalIgnoreCase))
            {
                return DocType.Word;
            }
            // Any extension that is not in the list, including none, falls back to plain text.
            return DocType.Text;
        }


    }
}
