/*
 * Names the two supported input document kinds: Word and plain text.
 */
using CommonTools;
using HotWordPrivder;
using HotWordPrivder.AutoImport.src;
using Microsoft.Office.Interop.Word;

namespace HotWordPrivder.AutoImport.src
{
    public enum DocType
    {
        Word,
        Text
    }
}
