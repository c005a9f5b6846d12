/*
 * Runs the keyword-collection workflow of the main window and the shop and task maintenance around
 * it. The collect button checks that every seed line carries a "##" suffix, may show a login
 * dialog, then starts backgroundWorkerWW. The worker empties the download folder and can expand
 * and filter seeds through getWords_Online_XH. It shuffles the result and hands it, with the
 * filter control values, to Helper.GetUrl_JX3. Reports tagged 0 go to the message box and reports
 * tagged 1 go to the result box, which is flushed to a file every 1000 lines. Other handlers
 * reassign shop categories from treeView1 and set bPP to -12 on task rows, using whichever
 * database Helper.bSqlite_server selects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LinqToDB;

namespace DraroRo
{
    public partial class MainForm : Form
    {
        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reassigns the category of the shop in the selected tree node; root nodes (Level 0) are
        /// ignored. The Tag is cast to ShopNicks or ShopNicks_sqlite according to
        /// Helper.bSqlite_server, so the tree must have been built under the same flag. setWords
        /// gets mode 0, and the tree is rebuilt only when the dialog returns OK.
        /// </summary>
        private void 重新分配类目ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                var selNode = treeView1.SelectedNode;
                if (selNode.Level != 0)
                {
                    if (!Helper.bSqlite_server)
                    {
                        var sn = (ShopNicks)selNode.Tag;
                        var fom = new Form_Category_Dispatch();
                        fom.setWords(sn.NickName, false, 0);
                        if (fom.ShowDialog() == DialogResult.OK)
                        {
                            IniTree();
                        }
                    }
                    else
                    {
                        var sn = (ShopNicks_sqlite)selNode.Tag;
                        var fom = new Form_Category_Dispatch();
                        fom.setWords(sn.NickName, false, 0);
                        if (fom.ShowDialog() == DialogResult.OK)
                        {
                            IniTree();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles mouse-down rather than click, so the context-menu handlers read the
        /// right-clicked node from SelectedNode instead of the previously selected one.
        /// </summary>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            //只有右键才会选择
            if (e.Button == MouseButtons.Right)
            {
                TreeNode theNode = this.treeView1.GetNodeAt(e.X, e.Y);
                if (theNode != null)
                {
                    this.treeView1.SelectedNode = theNode;
                }
            }
        }

        /// <summary>
        /// Depth-first expansion of one keyword through online suggestions. mustin is added to
        /// listSearchKeyword before any recursion, so a suggestion cycle (A suggests B, B suggests
        /// A) ends at the Contains check. With the product-count filter on, a keyword already
        /// inside the range is accepted without expanding it further. Otherwise its suggestions are
        /// expanded, and only leaf keywords (those with no suggestions) can reach listResult.
        /// </summary>
        public void getWords_Online_XH(string mustin, string notin, ref List<string> listResult, ref List<string> listSearchKeyword)
        {
            string online_words = Helper.GetWords_Online(mustin, "");//返回换行分割字符串
            listSearchKeyword.Add(mustin);
            if (cek_totalp.Checked)
            {
                var pc = Helper.getProductCountFromKeyword(Helper.getSearchKeyWord(mustin), false, true);
                // An empty count abandons this keyword and its whole branch, and nothing is
                // reported.
                if (string.IsNullOrEmpty(pc))
                {
                    return;
                }
                // pc must parse as a decimal; any other text makes decimal.Parse throw out of the
                // worker.
                decimal cou = decimal.Parse(pc);
                // Both bounds are exclusive; with num_totalp 5000 and num_totalp2 100, a count of
                // 3000 is accepted here, while 8000 or 100 falls through to expansion.
                if (cou < num_totalp.Value && cou > num_totalp2.Value)
                {
                    listResult.Add(mustin);
                    backgroundWorkerWW.ReportProgress(0, mustin + "-" + pc.ToString() + "个产品,OK...");
                    return;
                }
            }
            if (online_words.Trim() != "")
            {
                foreach (string word in online_words.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))//根据搜索下拉框获取关键词
                {
                    if (!listSearchKeyword.Contains(word))
                    {                     
                        // listSearchKeyword is shared across the whole run, so a suggestion
                        // already searched from any seed is never expanded twice.
                        getWords_Online_XH(word, "", ref listResult, ref listSearchKeyword);
                    }
                }
            }
            else
            {
                // Guards against adding the same leaf twice when it is reached through different
                // paths.
                if (!listResult.Contains(mustin))
                {
                    if (cek_totalp.Checked)
                    {
                        // A leaf is rechecked against the same range; out-of-range leaves are only
                        // reported as abandoned and are not added.
                        var pc = Helper.getProductCountFromKeyword(Helper.getSearchKeyWord(mustin), false, true);
                        if (string.IsNullOrEmpty(pc))
                        {
                            return;
                        }
                        decimal cou = decimal.Parse(pc);
                        if (cou < num_totalp.Value && cou > num_totalp2.Value)
                        {
                            listResult.Add(mustin);
                            backgroundWorkerWW.ReportProgress(0, mustin + "-" + pc.ToString() + "个产品,OK...");
                        }
                        else
                        {
                            backgroundWorkerWW.ReportProgress(0, mustin + "-" + pc.ToString() + "个产品,放弃！");
                        }
                    }
                    else
                    {
                        // Without the count filter, every new leaf is accepted.
                        listResult.Add(mustin);
                    }
                }
            }
        }

        /// <summary>
        /// Worker body: prepares the keyword list from textBoxContainWW and starts collection with
        /// the current control values.
        /// </summary>
        private void backgroundWorkerWW_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string> iWordsWW = textBoxContainWW.Lines.ToList();
            iWordsWW.Remove("");

            List<string> iWordsWW1 = new List<string>();
            List<string> listSearchKeywordWW = new List<string>();
            #region 清除临时文件夹文件
            backgroundWorkerWW.ReportProgress(0, "正在临时文件...");
            // The download folder under the application base is created if missing, then every
            // file that getFiles lists in it is deleted before collecting.
            string cuPath2 = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "download\\";
            if (!Directory.Exists(cuPath2))
            {
                Directory.CreateDirectory(cuPath2);
            }


            List<string> files = new List<string>();
            getFiles(new DirectoryInfo(cuPath2), ref files, false, false);
            foreach (string file in files)
            {
                File.Delete(file);
            }
            backgroundWorkerWW.ReportProgress(0, "临时文件完毕");
            #endregion

            // Expansion runs when either suggestion output or the product-count filter is checked;
            // otherwise seeds are used as typed.
            if (cekKeyWord_Out.Checked || cek_totalp.Checked)//需要先扩展关键词
            {
                backgroundWorkerWW.ReportProgress(0, "正在进行关键词扩展...");
                foreach (string word in iWordsWW)
                {
                    // Each seed passes through Helper.getSearchKeyWord before expansion. Results
                    // collect in one list across all seeds.
                    getWords_Online_XH(Helper.getSearchKeyWord(word), "", ref iWordsWW1, ref listSearchKeywordWW);
                    // After each seed, entries still lacking "##" get "##" plus
                    // Helper.getSearchNickName(word), so new results are tagged with the current
                    // seed's value while earlier tags stay. Because listSearchKeywordWW is shared,
                    // a keyword reachable from two seeds is collected only under the first.
                    for (int k = 0; k < iWordsWW1.Count; k++)
                    {
                        if (iWordsWW1[k].IndexOf("##") == -1)
                        {
                            iWordsWW1[k] = iWordsWW1[k] + "##" + Helper.getSearchNickName(word);
                        }
                    }
                }
                //洗词
                iWordsWW1 = iWordsWW1.OrderBy((x) => Guid.NewGuid()).ToList();
                // The list has already been put in random order, by sorting on a fresh Guid per
                // entry.
                backgroundWorkerWW.ReportProgress(0, "关键词扩展完毕，最后得" + iWordsWW1.Count + "个关键词");
            }
            else
            {
                // The raw lines already carry "##", which buttonCJWW_Click enforces before
                // starting.
                iWordsWW1 = iWordsWW;
            }
            // Defaults to 1 and becomes 3 only when radType3 is checked.
            int iWWverType = 1;//1无界 3 1688
            if (radType3.Checked)
            {
                iWWverType = 3;
            }

            // Every filter value is read from the controls at this point. The trailing literal
            // arguments are passed unchanged on every run.
            Helper.GetUrl_JX3(iWordsWW1.ToArray(),
new Dictionary<string, string>()
, false,
(int)numericUpDownPageCount_JX.Value,
(int)numericUpDownSingleSaleCount_JX1.Value,
(int)numericUpDownSingleSaleCount_JX2.Value,
(int)numericUpDown_JX_Cha.Value,
numericUpDownPrice_JX.Value,
numericUpDownMaxPrice_JX.Value,
numericUpDownPrice_JX2.Value,
txtNotContain.Lines.ToList(),
cek_Today.Checked,
iWWverType,
(int)num_salecount1_today.Value, (int)numDRS.Value, false, 72, false, 10);
        }

        /// <summary>
        /// Runs on the UI thread; the tag in ProgressPercentage chooses the target box.
        /// </summary>
        private void backgroundWorkerWW_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                // Clears the message log once it passes 10000 characters, so the log cannot grow
                // without limit during long runs.
                if (textBoxMessageWW.Text.Length > 10000)
                {
                    textBoxMessageWW.Text = "";
                }
                textBoxMessageWW.AppendText(e.UserState.ToString() + "\r\n");
            }
            if (e.ProgressPercentage == 1)
            {
                // At 1000 lines, the results are written to the auto-save folder and the box is
                // cleared. The name combines yyyyMMdd and DateTime.Now.Ticks, so files saved on
                // the same day stay distinct. With no folder set, the box is cleared without
                // saving. If the write throws, the clear is skipped and the lines stay for the
                // next attempt.
                if (textBoxResultWW.Lines.Count() >= 1000)
                {
                    try
                    {
                        if (txtAutoSaveWW.Text.Trim() != "")
                        {
                            Stream sReadWW = new FileStream(txtAutoSaveWW.Text + "\\采集结果" + DateTime.Now.ToString("yyyyMMdd") + DateTime.Now.Ticks + ".txt", FileMode.Create);
                            // Encoding.Default writes in the system ANSI code page, the same as
                            // the manual export.
                            TextWriter myWriteWW = new StreamWriter(sReadWW, System.Text.Encoding.Default);
                            myWriteWW.Write(Program.Join(textBoxResultWW.Lines.ToList(), "\r\n"));
                            myWriteWW.Flush();
                            myWriteWW.Close();
                            sReadWW.Close();
                        }
                        textBoxResultWW.Text = "";
                    }
                    catch
                    {
                    }
                }
                textBoxResultWW.AppendText(e.UserState.ToString() + "\r\n");
            }
        }

        /// <summary>
        /// Runs after normal completion, cancellation and a worker error; re-enabling the button
        /// is what allows a new run.
        /// </summary>
        private void backgroundWorkerWW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)//完成或取消更新数据库
        {
            if (e.Error != null)
            {
                textBoxMessageWW.AppendText("产生错误:" + e.Error.Message + "\r\n");
            }
            else
            {
                textBoxMessageWW.AppendText("采集完成！\r\n");
            }

            buttonCJWW.Enabled = true;
        }

        /// <summary>
        /// Validates the input, then starts the worker.
        /// </summary>
        private void buttonCJWW_Click(object sender, EventArgs e)
        {
            if (textBoxContainWW.Text.Trim() == "")
            {
                textBoxMessageWW.AppendText("关键词不可为空！\r\n");
                return;
            }
            #region 判断关键词必须按要求
            bool bok = true;
            foreach (var line in textBoxContainWW.Lines.ToList())
            {
                // Blank lines are allowed, but every non-blank line must contain "##"; the first
                // line without it stops the start.
                if (!string.IsNullOrEmpty(line.Trim()) && (!line.Contains("##")))
                {
                    bok = false;
                    break;
                }
            }
            if (!bok)
            {
                textBoxMessageWW.AppendText("关键词必须都指定店铺！\r\n");
                return;
            }
            #endregion

            #region 判断需要登录淘宝
            // The login dialog is modal and must be closed before collection starts; its result is
            // not checked.
            if (radType1.Checked)
            {
                TB_Login tb_Login = new TB_Login("https://delivery.taobao.com/user/template_list.htm", true);//，调用API需要登录淘宝
                tb_Login.Text = "淘宝图片搜索同款要求登录淘宝账号，如果不登录，图片搜索无效！";
                tb_Login.ShowDialog();
            }
            #endregion
            // The button stays disabled until RunWorkerCompleted, which prevents a second
            // RunWorkerAsync on a busy worker.
            buttonCJWW.Enabled = false;

            ResultWW.Clear();
            // Helper.bgWW is pointed at this worker before it starts.
            Helper.bgWW = backgroundWorkerWW;
            backgroundWorkerWW.RunWorkerAsync();
        }

        /// <summary>
        /// Exports every line of the result box to the chosen file, overwriting it, in the same
        /// encoding as the auto-save.
        /// </summary>
        private void button40_Click_1(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "保存文件";
            sfd.Filter = "(*txt)|*.txt";
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Stream sReadWW = new FileStream(sfd.FileName, FileMode.Create);
                TextWriter myWriteWW = new StreamWriter(sReadWW, System.Text.Encoding.Default);
                myWriteWW.Write(Program.Join(textBoxResultWW.Lines.ToList(), "\r\n"));
                myWriteWW.Flush();
                myWriteWW.Close();
                sReadWW.Close();
            }
        }

        private void button42_Click(object sender, EventArgs e)
        {
            // CancelAsync only requests cancellation. The button is re-enabled later, in
            // RunWorkerCompleted.
            if (backgroundWorkerWW.IsBusy)
            {
                backgroundWorkerWW.CancelAsync();
            }
        }
        /// <summary>
        /// Like the handler above, but passes mode 1 to setWords.
        /// </summary>
        private void 重新分配1688产品类目ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                var selNode = treeView1.SelectedNode;
                if (selNode.Level != 0)
                {
                    string nickName = Helper.bSqlite_server ? ((ShopNicks_sqlite)selNode.Tag).NickName : ((ShopNicks)selNode.Tag).NickName;
                    Form_Category_Dispatch fom = new Form_Category_Dispatch();
                    fom.setWords(nickName, false, 1);
                    if (fom.ShowDialog() == DialogResult.OK)
                    {
                        IniTree();
                    }
                }
            }
        }

        private void radSingleLB_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cek2_CheckedChanged(object sender, EventArgs e)
        {

        }
 
        private void backgroundWorkerItem_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
     
        }

        private void label63_Click(object sender, EventArgs e)
        {

        }

        private void numericUpDownSinglePrice_ValueChanged(object sender, EventArgs e)
        {

        }

        private void label72_Click(object sender, EventArgs e)
        {

        }

        private void radWW_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces the seed lines with whatever ShowWords returns for them.
        /// </summary>
        private void button44_Click(object sender, EventArgs e)
        {
            textBoxContainWW.Lines = ShowWords(textBoxContainWW.Lines.ToList()).ToArray();
        }

        private void label73_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the folder that the progress handler uses for the 1000-line auto-save.
        /// </summary>
        private void button45_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txtAutoSaveWW.Text = fbd.SelectedPath;
            }
        }

        private void label56_Click(object sender, EventArgs e)
        {

        }

        private void checkBox15_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox610_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1115_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1620_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void label76_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A right-click moves the selection to the clicked row so the row menu acts on it. A
        /// left-click selects the row and runs ReCheckRow. Errors are swallowed, including a header
        /// click, where RowIndex is -1 and Rows[-1] throws.
        /// </summary>
        private void dataGridView2_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && e.RowIndex > -1 && e.ColumnIndex > -1)
                {
                    //取消当前的选中记录
                    this.dataGridView2.CurrentRow.Selected = false;
                    //选中鼠标点击处的记录
                    this.dataGridView2.Rows[e.RowIndex].Selected = true;
                }
                else if (e.Button == MouseButtons.Left)
                {
                    //选中鼠标点击处的记录
                    this.dataGridView2.Rows[e.RowIndex].Selected = true;
                    // Once the grid has finished with this click: ReCheckRow may remove the clicked row.
                    BeginInvoke(new Action<int>(ReCheckRow), e.RowIndex);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Reloads the task list filtered by the trimmed task name, clearing the count label first.
        /// </summary>
        private void button46_Click(object sender, EventArgs e)
        {
            labCount.Text = "";
            IniTaskList_CJ(txtTaskName1.Text.Trim());
        }

        /// <summary>
        /// Sets bPP to -12 on the current grid row's task. Cell 0 holds the id, and cell 2 is split
        /// on '@'. With exactly two parts, the item id is the text before the first '|' of the
        /// first part, so "123|x@y" gives "123".
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (dataGridView2.CurrentRow != null)
            {
                var a = new acr();
                a.id = (dataGridView2.CurrentRow.Cells[0].Value.ToString());
                a.itemid = "";
                var ww = dataGridView2.CurrentRow.Cells[2].Value.ToString().Split('@').ToList();
                if (ww.Count == 2)
                {
                    var ssss = ww[0].Split('|');
                    a.itemid = ssss[0];
                }
                // With no item id, only the row with that id is updated.
                if (string.IsNullOrEmpty(a.itemid))
                {
                    //整行删除
                    if (!Helper.bSqlite_server)
                    {
                        var cr = Helper.db.ClientTask.FirstOrDefault(x => x.id == int.Parse(a.id));
                        if (cr != null)
                        {
                            cr.bPP = -12;
                            Helper.db.SubmitChanges();
                            IniTaskList_CJ(txtTaskName1.Text.Trim());
                        }
                    }
                    else
                    {
                        if (Helper.db_sqlite.ClientTask_sqlite.FirstOrDefault(x => x.id == int.Parse(a.id)) != null)
                        {
                            // linq2db's Set/Update issues one UPDATE without loading entities; the
                            // FirstOrDefault check skips the reload when no row matches.
                            Helper.db_sqlite.ClientTask_sqlite.Where(x => x.id == int.Parse(a.id)).Set(x => x.bPP, (long?)-12).Update();
                            IniTaskList_CJ(txtTaskName1.Text.Trim());
                        }
                    }
                    return;
                }
                if (!Helper.bSqlite_server)
                {
                    // Contains matches substrings, so item id "123" also updates tasks whose
                    // OfferId contains "91234".
                    foreach (var cr in Helper.db.ClientTask.Where(x => x.OfferId.Contains(a.itemid)))
                    {
                        cr.bPP = -12;
                    }
                    Helper.db.SubmitChanges();
                    IniTaskList_CJ(txtTaskName1.Text.Trim());
                }
                else
                {
                    Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(a.itemid)).Set(x => x.bPP, (long?)-12).Update();
                    IniTaskList_CJ(txtTaskName1.Text.Trim());
                }
            }
        }

        private void tabPage12_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only records the chosen .mx path in txtPath_TU_JX; no file is written here.
        /// </summary>
        private void button47_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog() { Filter = "MX|*.mx" };
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                txtPath_TU_JX.Text = sfd.FileName;
            }
        }

 
        private void button48_Click(object sender, EventArgs e)
        {
            txtOnlineLong.Text = "";
            txtOnlineLongNot.Text = "";
            textBox1.Text = "";
        }

        /// <summary>
        /// Requires the include text, and the exclude text is passed as the second argument. The
        /// result replaces textBox1, and any exception is swallowed, leaving the previous text.
        /// </summary>
        private void button49_Click(object sender, EventArgs e)
        {
            if (txtOnlineLong.Text.Trim() == "")
            {
                MessageBox.Show("长属包含词不为空。");
                return;
            }
            try
            {
                textBox1.Text = Helper.GetWords_Online(txtOnlineLong.Text.Trim(), txtOnlineLongNot.Text.Trim());
                
            }
            catch
            {
            }
        }

        private void textBox8_TextChanged(object sender, EventArgs e)
        {

        }

        private void label89_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Holds the row id and item id read from the grid in toolStripMenuItem1_Click.
        /// </summary>
        public class acr
        {
            public string id;
            public string itemid;
        }

    }
}
