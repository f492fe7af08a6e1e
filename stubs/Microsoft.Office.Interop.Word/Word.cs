// 替身：代替 Word 自动化（Microsoft.Office.Interop.Word），Word 在这里无法运行。
// 只含 AI_Doc 调用的成员；Documents.Open 用 System.IO.Compression 和 System.Xml 读取 .docx 的文字，
// 读不了的文件（如旧的二进制 .doc）抛出异常，与 Word 打不开文件时一样。
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public bool Visible { get; set; }

        public Documents Documents { get; } = new Documents();

        /// <summary>
        /// Quit does nothing in this stub, unlike Word, where it closes the Word application.
        /// </summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }

    public class Documents
    {
        /// <summary>
        /// Every argument but fileName is ignored here, while Word applies options such as readOnly
        /// and visible.
        /// </summary>
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
            ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
            ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible,
            ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog, ref object xmlTransform)
        {
            using (ZipArchive zip = ZipFile.OpenRead((string)fileName))
            {
                ZipArchiveEntry entry = zip.GetEntry("word/document.xml");
                if (entry == null)
                {
                    throw new IOException("无法打开文件 " + fileName);
                }
                XmlDocument xml = new XmlDocument();
                using (Stream stream = entry.Open())
                {
                    xml.Load(stream);
                }
                XmlNamespaceManager ns = new XmlNamespaceManager(xml.NameTable);
                ns.AddNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                //每段文字之后跟一个 "\r"，与 Word 的 Content.Text 一样
                StringBuilder text = new StringBuilder();
                foreach (XmlNode paragraph in xml.SelectNodes("//w:body//w:p", ns))
                {
                    foreach (XmlNode run in paragraph.SelectNodes(".//w:t", ns))
                    {
                        text.Append(run.InnerText);
                    }
                    text.Append('\r');
                }
                return new Document(text.ToString());
            }
        }
    }

    public class Document
    {
        public Document(string text)
        {
            Content = new Range { Text = text };
        }

        public Range Content { get; }

        /// <summary>
        /// Close does nothing here, unlike Word, where it closes the open document.
        /// </summary>
        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }

    public class Range
    {
        public string Text { get; set; }
    }
}
