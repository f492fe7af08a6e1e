/*
 * Runs HotwordHelp, ApiProvider and AI_DocImport against the in-memory hot word server from stubs,
 * which ServerFixture starts once for the class on a free loopback port. The test constructor
 * empties the server's lists, points config.ini's proxy address at that port and blanks the stored
 * list id, so every test starts alike. Parallel runs are disabled because the tests share
 * config.ini and the singleton instances. Syncing finishes after the save call returns, so tests
 * poll the server with WaitFor rather than asserting at once.
 */
using CommonTools;
using HotWordPrivder;
using HotWordPrivder.AutoImport.src;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HotWordPrivder.Tests
{
    /// <summary>
    /// 启动 stubs/HotwordServer 作为热词服务，config.ini 指向它
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly HotwordServer.HotwordServer Server;
        public readonly string IpAndPort = "127.0.0.1:" + FreePort();

        public ServerFixture()
        {
            Server = new HotwordServer.HotwordServer(int.Parse(IpAndPort.Split(':')[1]));
            Server.Start();
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS pick a free port, which is released at once for the
            // caller to use.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    public class HotwordTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture fixture;

        public HotwordTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            fixture.Server.Lists.Clear();
            IniRelations.writeValueBySecKey(AllSections.proxy_t, AllKeys.t_ipAndPort, fixture.IpAndPort);
            IniRelations.writeValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId, "");
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times, 100 ms apart, about ten seconds in all, then asserts the
            // condition once more so a timeout fails the test.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }

        private string[] ServerWords()
        {
            string id = IniRelations.getValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId);
            // Returns null while no list is stored under the id from config.ini, which is what
            // WaitFor callers poll on.
            return fixture.Server.Lists.TryGetValue(id, out var list) ? list["Words"].ToObject<string[]>() : null;
        }

        [Fact]
        public void SaveWritesSplitDistinctWordsToLocalFile()
        {
            HotwordHelp.Instance.updateUserHotword("人工智能，语音识别,abc,语音识别", false);

            // Both the fullwidth and the ASCII comma split words, and the repeated word is kept
            // once, in first-seen order.
            Assert.Equal(new[] { "人工智能", "语音识别", "abc" }, HotwordHelp.Instance.getLocalHotwordStringList());
            //等这次保存的同步结束，免得影响其它测试
            WaitFor(() => fixture.Server.Lists.Count == 1);
        }

        [Fact]
        public void SyncAddsThenUpdatesThenDeletesTheList()
        {
            HotwordHelp.Instance.updateUserHotword("人工智能，语音识别,abc", false);
            WaitFor(() => ServerWords() != null);
            Assert.Equal(new[] { "人工智能", "语音识别" }, ServerWords());
            string id = IniRelations.getValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId);

            HotwordHelp.Instance.updateUserHotword("深度学习", false);
            WaitFor(() => ServerWords()?.SequenceEqual(new[] { "深度学习" }) == true);
            // The second save must update the same list rather than create another, so the id is
            // unchanged and only one list exists.
            Assert.Equal(id, fixture.Server.Lists.Keys.Single());

            HotwordHelp.Instance.updateUserHotword("", false);
            // Saving empty text is expected to delete the list from the server.
            WaitFor(() => fixture.Server.Lists.IsEmpty);
        }

        [Fact]
        public async Task MissingListReadsAsAbsentAndDeletesQuietly()
        {
            IniRelations.writeValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId, "nosuchid");

            // A stored id the server doesn't know reads as absent, and deleting it must not throw.
            Assert.False(await ApiProvider.Instance.IsExistHotword());
            await ApiProvider.Instance.DeleteHotword();
        }

        [Fact]
        public async Task UnreachableServerThrowsAndKeepsStoredId()
        {
            // A port that was just freed has nothing listening on it, so requests fail to connect.
            IniRelations.writeValueBySecKey(AllSections.proxy_t, AllKeys.t_ipAndPort, "127.0.0.1:" + ServerFixture.FreePort());
            IniRelations.writeValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId, "keep");

            await Assert.ThrowsAsync<Exception>(() => ApiProvider.Instance.IsExistHotword());
            await Assert.ThrowsAsync<Exception>(() => ApiProvider.Instance.AddHotword(new[] { "人工智能" }.ToList()));
            Assert.Equal("keep", IniRelations.getValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId));
        }

        [Fact]
        public void ImportReadsTextAndDocx()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string text = Path.Combine(dir, "words.txt");
            File.WriteAllText(text, "人工智能，语音");
            string docx = Path.Combine(dir, "words.docx");
            using (ZipArchive zip = ZipFile.Open(docx, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("word/document.xml").Open(), Encoding.UTF8))
            {
                // A minimal .docx holding only word/document.xml, which is all the Word stub
                // reads; two runs in one paragraph join with no separator.
                writer.Write("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>"
                    + "<w:p><w:r><w:t>深度学习，</w:t></w:r><w:r><w:t>神经网络</w:t></w:r></w:p><w:p><w:r><w:t>热词</w:t></w:r></w:p></w:body></w:document>");
            }

            Assert.Equal("人工智能，语音", AI_DocImport.ReadDocText(text));
            // Each paragraph ends in '\r', so the two paragraphs give two of them.
            Assert.Equal("深度学习，神经网络\r热词\r", AI_DocImport.ReadDocText(docx));
            Directory.Delete(dir, true);
        }
    }
}
