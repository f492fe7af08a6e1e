/*
 * Window that shows the saved hot words, saves edits and imports words from a file, passing all
 * the work to HotwordHelp.Instance. On load it fills the box with the saved words joined by
 * commas, then calls initHotword. Import reads the chosen file's text through AI_DocImport and
 * then shows the resulting extended words.
 */
using HotWordPrivder.AutoImport.src;
using System;
using System.Windows.Forms;

namespace HotWordPrivder
{
    /// <summary>
    /// 热词设置窗口
    /// </summary>
    public partial class HotWordForm : Form
    {
        public HotWordForm()
        {
            InitializeComponent();
        }

        private void HotWordForm_Load(object sender, EventArgs e)
        {
            txtHotword.Text = string.Join(",", HotwordHelp.Instance.getLocalHotwordStringList());
            //启动时把保存的热词同步到服务
            HotwordHelp.Instance.initHotword();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            HotwordHelp.Instance.updateUserHotword(txtHotword.Text, true, true);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            HotwordHelp.Instance.updateExtendHotword(AI_DocImport.ReadDocText(openFileDialog.FileName));
            txtExtendHotword.Text = HotwordHelp.Instance.getExtendHotwordString();
        }
    }
}
