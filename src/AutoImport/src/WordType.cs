/*
 * Lists the file extensions that AI_DocImport sends to the Word reader.
 */
using System;
using System.Collections.Generic;

namespace HotWordPrivder.AutoImport.src
{
    class WordType
    {
        public WordType() { }

        /// <summary>
        /// Entries include the leading dot because Path.GetExtension returns it.
        /// </summary>
        public static List<string> Type = new List<string>
        {
            ".doc",
            ".docx"
        }; 
    }
}
