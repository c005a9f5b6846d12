/*
 * Filters, resolves and exports product-matching rows on FormData. ReCheckRow reads the top row of
 * dataGridView2, where one cell holds '@'-separated entries of the form id|price|sales|title. It
 * drops rows whose price is outside NPrice1..Nprice2, copies the first two entries into two sets
 * of text boxes and, when more entries follow, opens a picker dialog. The dialog's answer runs an
 * add, mark or delete handler. The mark and delete handlers change task rows either through
 * Helper.db or through Helper.db_sqlite, depending on Helper.bSqlite_server, then call
 * IniTaskList_CJ and ReCheckRow again, so the grid is worked through from the top. Separately,
 * checked rows of dataGridViewProduct_JX are written to and read back from a '#'- and
 * '|'-delimited .mxtemp text file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using LinqToDB;
using LinqToDB.Data;
using DraroRo;

namespace DraroRo
{
    public partial class FormData : Form
    {
        /// <summary>
        /// Checks one row of dataGridView2, the first by default. button1_Click_1 and
        /// button1_Click_2 both end by calling this again with index 0, so each answer in a dialog
        /// moves processing on to whatever row is then on top.
        /// </summary>
        public void ReCheckRow(int iRowIndex = 0)
        {
            // Any parsing or indexing exception ends the check with a message box, leaving the text
            // boxes filled only as far as they had got.
            try
            {
                if (this.dataGridView2.Rows.Count > 0)
                {
                    //113704235837|175.00元|6000人付款|换零钱多个硬币币往花盆里投币祈愿许愿币钱袋子女钱罐便携少女公仔小摆件@187015883835|165.00元|22330人付款|投币电子许愿币创意许愿罐金盖时钟儿童玩具硬币钱罐女孩公仔摆件礼物@981927181481|165.00元|小于10人付款|ins网红许愿罐创意自动许愿币储蓄罐游戏机萌宠时钟儿童生日礼物@112159985523|150.00元|3000人付款|创意时钟许愿币女孩生日礼物花朵小公主玩具惊喜一分到账钱罐投币储蓄罐
                    List<string> lstPorductInfoTemp = this.dataGridView2.Rows[iRowIndex].Cells[2].Value.ToString().Split('@').ToList();
                    // ccs is the price part of the first entry; an entry without a '|' makes this
                    // index throw, which the outer catch absorbs.
                    var ccs = lstPorductInfoTemp[0].Split('|')[1];
                    // The first entry's price decides when there are at least two entries and that
                    // price is not empty; otherwise the second entry's price is used. For example
                    // "A|10|5|t@B|20|3|u" has two entries and ccs "10", so 10 is tested.
                    if (lstPorductInfoTemp.Count >= 2 && !string.IsNullOrEmpty(ccs))
                    {
                        decimal dprice = decimal.Parse(lstPorductInfoTemp[0].Split('|')[1]);
                        // Both bounds are inclusive: with NPrice1 = 10 and Nprice2 = 100, prices
                        // 9.5 and 120 remove the row, while 10 and 100 keep it.
                        if (dprice < this.NPrice1.Value || dprice > this.Nprice2.Value)
                        {
                            this.dataGridView2.Rows.RemoveAt(iRowIndex);
                            // Recursing with the default index 0 rechecks the new top row, so
                            // consecutive out-of-range rows are all removed before any is shown;
                            // this stops at the first in-range row or when the grid is empty.
                            ReCheckRow();
                            return;
                        }
                    }
                    else
                    {
                        decimal dprice = decimal.Parse(lstPorductInfoTemp[1].Split('|')[1]);
                        if (dprice < this.NPrice1.Value || dprice > this.Nprice2.Value)
                        {
                            this.dataGridView2.Rows.RemoveAt(iRowIndex);
                            ReCheckRow();
                            return;
                        }
                    }

                    // Exactly two entries fill both sets directly, with no dialog; in each entry
                    // [0] is the id, [1] the price, [2] the sales count and [3] the title.
                    if (lstPorductInfoTemp.Count == 2)//只有两个默认第一个是上家，第二个是采购
                    {
                        string[] porduct1 = lstPorductInfoTemp[0].Split('|');
                        this.txttitle1.Text = porduct1[3].ToString();
                        this.txtid1.Text = porduct1[0];
                        this.txtprice1.Text = porduct1[1];
                        this.txtsale1.Text = porduct1[2];

                        string[] porduct2 = lstPorductInfoTemp[1].Split('|');
                        this.txttitle2.Text = porduct2[3].ToString();
                        this.txtid2.Text = porduct2[0];
                        this.txtprice2.Text = porduct2[1];
                        this.txtsale2.Text = porduct2[2];
                    }
                    else if (lstPorductInfoTemp.Count > 2)//弹出可选
                    {
                        string[] porduct1 = lstPorductInfoTemp[0].Split('|');
                        this.txttitle1.Text = porduct1[3].ToString();
                        this.txtid1.Text = porduct1[0];
                        this.txtprice1.Text = porduct1[1];
                        this.txtsale1.Text = porduct1[2];

                        string[] porduct2 = lstPorductInfoTemp[1].Split('|');
                        this.txttitle2.Text = porduct2[3].ToString();
                        this.txtid2.Text = porduct2[0];
                        this.txtprice2.Text = porduct2[1];
                        this.txtsale2.Text = porduct2[2];


                        List<SearchEntiry> lstCaiGou = new List<SearchEntiry>();
                        // Entries from the third onward become candidates. One with fewer than
                        // four fields, or whose price or sales count fails to parse, is skipped by
                        // the continue or the empty catch, so lstCaiGou can be shorter than the
                        // entry count minus two.
                        for (int i = 2; i < lstPorductInfoTemp.Count; i++)
                        {
                            try
                            {
                                string[] porduct3 = lstPorductInfoTemp[i].Split('|');
                                if (porduct3.Length < 4)
                                {
                                    continue;
                                }
                                SearchEntiry en = new SearchEntiry();
                                en.title = porduct3[3].ToString();
                                en.itemid = porduct3[0];
                                en.price = decimal.Parse(porduct3[1]);
                                en.salecount = int.Parse(porduct3[2]);
                                lstCaiGou.Add(en);
                            }
                            catch { }
                        }

                        // A dialog opens only if some candidate parsed, or if the first id box is
                        // empty while the second is filled; otherwise the row stays shown and
                        // nothing else happens.
                        if (lstCaiGou.Count > 0 || (this.txtid2.Text != "" && this.txtid1.Text == ""))//没有合适的就跳过去
                        {
                            try
                            {

                                // With the first id filled and the second empty, the first product
                                // is the reference and the parsed candidates are offered as its
                                // match.
                                if (this.txtid1.Text != "" && this.txtid2.Text == "")//无上家
                                {

                                    var Newfrm = new FormCheckItem();
                                    Newfrm.Text = "寻找上家，顶部的是标题！！";
                                    Newfrm.setBtnText("没有合适的产品2！");

                                    SearchEntiry en = new SearchEntiry();
                                    en.title = this.txttitle1.Text;
                                    // These parses read back the text just copied into the boxes,
                                    // so a non-numeric price or sales count throws here and
                                    // reaches the message box below.
                                    en.price = decimal.Parse(this.txtprice1.Text.Trim());
                                    en.salecount = int.Parse(this.txtsale1.Text.Trim());
                                    en.itemid = this.txtid1.Text.Trim();

                                    Newfrm.setData(en, lstCaiGou);
                                    var resu = Newfrm.ShowDialog();
                                    // OK copies the chosen candidate into the second set and the
                                    // dialog's title into txttitle1 before the add handler runs;
                                    // No marks the row's tasks through button1_Click_1; any other
                                    // result leaves the row as it is.
                                    if (resu == DialogResult.OK)
                                    {
                                        this.txttitle1.Text = Newfrm.resultTitle;
                                        this.txttitle2.Text = Newfrm.resultEntity.title;
                                        this.txtprice2.Text = Newfrm.resultEntity.price.ToString();
                                        this.txtsale2.Text = Newfrm.resultEntity.salecount.ToString();
                                        this.txtid2.Text = Newfrm.resultEntity.itemid.ToString();
                                        /////添加上家
                                        this.button50_Click(null, null);
                                    }
                                    else if (resu == DialogResult.No)
                                    {
                                        this.button1_Click_1(null, null);
                                    }
                                }
                                else if (this.txtid2.Text != "" && this.txtid1.Text == "")//无采购
                                {


                                    // With the second id filled and the first empty, the second
                                    // product is the reference and only the candidates' titles are
                                    // passed to the dialog.
                                    var Newfrm = new FormCheckItem_split();
                                    Newfrm.Text = "注意：组建合适的标题，" + this.txtid2.Text + "是采购的上家！！";
                                    Newfrm.setBtnText("放弃该产品！");
                                    Newfrm.setManuTitle();

                                    SearchEntiry en = new SearchEntiry();
                                    en.title = this.txttitle2.Text;
                                    en.price = decimal.Parse(this.txtprice2.Text.Trim());
                                    en.salecount = int.Parse(this.txtsale2.Text.Trim());
                                    en.itemid = this.txtid2.Text.Trim();
                                    List<string> lstCaiGou1 = new List<string>();
                                    foreach (var it in lstCaiGou)
                                    {
                                        lstCaiGou1.Add(it.title);
                                    }
                                    Newfrm.setData(en, lstCaiGou1);
                                    var resu = Newfrm.ShowDialog();
                                    // OK copies the second product's id, price and sales into the
                                    // first set along with the dialog's title, so both sets
                                    // describe one item before button2_Click_2 runs. No deletes
                                    // the matching tasks through button1_Click_2.
                                    if (resu == DialogResult.OK)
                                    {
                                        this.txttitle1.Text = Newfrm.resultTitle;
                                        this.txtprice1.Text = this.txtprice2.Text.Trim();
                                        this.txtsale1.Text = this.txtsale2.Text.Trim();
                                        this.txtid1.Text = this.txtid2.Text.Trim();

                                        this.button2_Click_2(null, null);//添加采购 
                                    }
                                    else if (resu == DialogResult.No)
                                    {
                                        this.button1_Click_2(null, null);
                                    }
                                }
                            }
                            catch (Exception exx)
                            {
                                // Errors on the dialog path are shown in full, as in the outer
                                // catch.
                                MessageBox.Show(exx.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception exx)
            {
                MessageBox.Show(exx.ToString());
            }
        }
        /// <summary>
        /// Writes each checked row of dataGridViewProduct_JX to the chosen .mxtemp file in the
        /// system default ANSI code page. Cells are joined by '|' and records by '#' through
        /// Program.Join.
        /// </summary>
        private void btnOut_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefile = new SaveFileDialog();
            savefile.Title = "保存文件";
            savefile.Filter = "(*.mxtemp)|*.mxtemp";
            if (savefile.ShowDialog() == DialogResult.OK)
            {
                // With an empty grid no file is created and no message appears.
                if (this.dataGridViewProduct_JX.Rows.Count > 0)
                {
                    // FileMode.Create overwrites an existing file of the same name.
                    FileStream SaveTaskFile = new FileStream(savefile.FileName, FileMode.Create);
                    StreamWriter wrd = new StreamWriter(SaveTaskFile, Encoding.Default);

                    List<string> lstAll = new List<string>();
                    foreach (DataGridViewRow dgr in this.dataGridViewProduct_JX.Rows)
                    {
                        try
                        {
                            // A row whose first cell is not a boolean throws and is left out by the
                            // catch without notice; null cells 1 to 5 are written as empty fields.
                            var ccx = (bool)dgr.Cells[0].Value;
                            if (ccx)
                            {
                                // Cell 6 is optional: a null there gives a five-field record,
                                // otherwise six fields, e.g. cells a,b,c,d,e,null become
                                // "a|b|c|d|e".
                                if (dgr.Cells[6].Value == null)
                                {
                                    lstAll.Add(Convert.ToString(dgr.Cells[1].Value) + "|" + Convert.ToString(dgr.Cells[2].Value) + "|" + Convert.ToString(dgr.Cells[3].Value) + "|" + Convert.ToString(dgr.Cells[4].Value) + "|" + Convert.ToString(dgr.Cells[5].Value));
                                }
                                else
                                {
                                    lstAll.Add(Convert.ToString(dgr.Cells[1].Value) + "|" + Convert.ToString(dgr.Cells[2].Value) + "|" + Convert.ToString(dgr.Cells[3].Value) + "|" + Convert.ToString(dgr.Cells[4].Value) + "|" + Convert.ToString(dgr.Cells[5].Value) + "|" + dgr.Cells[6].Value.ToString());
                                }
                            }
                        }
                        catch { }
                    }
                    wrd.Write(DraroRo.Program.Join(lstAll, "#"));
                    wrd.Flush();
                    // Closing the writer also closes SaveTaskFile, so the next Close is a repeated
                    // call, which Stream allows.
                    wrd.Close();
                    SaveTaskFile.Close();

                    this.txtUrlForUpload_Mes.AppendText("导出成功！\r\n");
                }
            }
        }

        /// <summary>
        /// Appends the records of a .mxtemp file, such as one written by btnOut_Click, to
        /// dataGridViewProduct_JX, each added as checked; rows already in the grid are kept.
        /// </summary>
        private void btnIn_Click(object sender, EventArgs e)
        {
            OpenFileDialog openfile = new OpenFileDialog();
            openfile.Filter = "*.mxtemp|*.mxtemp";
            if (openfile.ShowDialog() == DialogResult.OK)
            {
                using (StreamReader rd = new StreamReader(openfile.FileName, Encoding.Default))
                {
                    var content = rd.ReadToEnd();
                    // Records with 4, 5 or 6 '|'-separated fields are added, and a four-field
                    // record gets an empty fifth cell. Any other count, such as the single empty
                    // piece after a trailing '#', is ignored.
                    foreach (string proinfo in content.Split('#').ToList())
                    {
                        var lstInfo = proinfo.Split('|').ToList();
                        if (lstInfo.Count == 4)
                        {
                            this.dataGridViewProduct_JX.Rows.Add(true, lstInfo[0], lstInfo[1], lstInfo[2], lstInfo[3], "");
                            this.labGridCount.Text = "列表数量:" + this.dataGridViewProduct_JX.Rows.Count;
                        }
                        else if (lstInfo.Count == 5)
                        {
                            this.dataGridViewProduct_JX.Rows.Add(true, lstInfo[0], lstInfo[1], lstInfo[2], lstInfo[3], lstInfo[4]);
                            this.labGridCount.Text = "列表数量:" + this.dataGridViewProduct_JX.Rows.Count;
                        }
                        else if (lstInfo.Count == 6)
                        {
                            this.dataGridViewProduct_JX.Rows.Add(true, lstInfo[0], lstInfo[1], lstInfo[2], lstInfo[3], lstInfo[4], lstInfo[5]);
                            this.labGridCount.Text = "列表数量:" + this.dataGridViewProduct_JX.Rows.Count;
                        }
                    }
                }
                // This message appears whenever the file was read, even if no record had an
                // accepted field count.
                this.txtUrlForUpload_Mes.AppendText("导入成功！\r\n");

            }
        }

        private void Rad_Upload_Dispatch_JX_CL_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets bPP to -12 on the tasks behind dataGridView2's current row, reloads the list named
        /// in txtTaskName1 and rechecks the top row; ReCheckRow calls this for a No answer.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            if (this.dataGridView2.CurrentRow != null)
            {
                string id = this.dataGridView2.CurrentRow.Cells[0].Value.ToString();
                string itemid = "";
                var lstAL = this.dataGridView2.CurrentRow.Cells[2].Value.ToString().Split('@').ToList();
                // Only a row with exactly two entries yields an item id, taken from the first
                // entry. Any other count leaves itemid empty, and the task is then found by the
                // row id in cell 0.
                if (lstAL.Count == 2)
                {
                    var qqc = lstAL[0].Split('|');
                    itemid = qqc[0];
                }

                if (string.IsNullOrEmpty(itemid))//采购
                {
                    // When Helper.bSqlite_server is false, Helper.db tracks the change until
                    // SubmitChanges; when it is true, linq2db's Set and Update on Helper.db_sqlite
                    // send one UPDATE at once.
                    if (!Helper.bSqlite_server)
                    {
                        var tis = Helper.db.ClientTask.FirstOrDefault(x => x.id == int.Parse(id));
                        if (tis != null)
                        {
                            tis.bPP = -12;
                            Helper.db.SubmitChanges();

                            this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                        }
                    }
                    else
                    {
                        var it = Helper.db_sqlite.ClientTask_sqlite.FirstOrDefault(x => x.id == int.Parse(id));
                        if (it != null)
                        {
                            // The lookup above only checks that the id exists; this update is a
                            // separate statement filtered on the same id.
                            Helper.db_sqlite.ClientTask_sqlite.Where(x => x.id == int.Parse(id)).Set(x => x.bPP, -12).Update();

                            this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                        }
                    }
                }
                else
                {
                    if (!Helper.bSqlite_server)
                    {
                        //OfferId=产品ID，detailurl=采购ID
                        foreach (var idinfo in Helper.db.ClientTask.Where(x => x.OfferId.Contains(itemid)))
                        {
                            // Tracked tasks change in memory only; the server sees them after the
                            // SubmitChanges below.
                            idinfo.bPP = -12;
                        }
                        Helper.db.SubmitChanges();
                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                    else
                    {
                        // Contains is a substring match, so every task whose OfferId includes
                        // itemid anywhere is marked, not only an exact match.
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(itemid)).Set(x => x.bPP, -12).Update();

                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                }
            }
            // Runs even when no row is current, so the top row is always rechecked.
            this.ReCheckRow();
        }

        /// <summary>
        /// Deletes every task whose OfferId contains txtid2's text, then reloads and rechecks.
        /// ReCheckRow calls it only when txtid2 is filled; an empty txtid2 would make the filter
        /// match every task with a non-null OfferId.
        /// </summary>
        private void button1_Click_2(object sender, EventArgs e)
        {
            if (!Helper.bSqlite_server)
            {
                var lstData = Helper.db.ClientTask.Where(x => x.OfferId.Contains(this.txtid2.Text.Trim()));
                // The query stays deferred until DeleteAllOnSubmit enumerates it, and the rows are
                // removed when SubmitChanges runs.
                Helper.db.ClientTask.DeleteAllOnSubmit(lstData);
                Helper.db.SubmitChanges();

                this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
            }
            else
            {
                // linq2db's Delete runs at once and returns the affected row count, held in
                // lstData.
                var lstData = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(this.txtid2.Text.Trim())).Delete();
                this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
            }
            this.ReCheckRow();
        }

        private void cek_RGCG_Search_CheckedChanged(object sender, EventArgs e)
        {
            // Checked, txtid2 turns red with white text; unchecked, it copies txtid1's colors so
            // both boxes look alike again.
            if (this.cek_RGCG_Search.Checked)
            {
                this.txtid2.BackColor = Color.Red;
                this.txtid2.ForeColor = Color.White;
            }
            else
            {
                this.txtid2.BackColor = this.txtid1.BackColor;
                this.txtid2.ForeColor = this.txtid1.ForeColor;
            }
        }
    }
}
