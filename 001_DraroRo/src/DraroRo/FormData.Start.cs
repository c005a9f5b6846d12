/*
 * The Start of FormData's data-package job and the small handlers its layout wires. The job runs in
 * three steps, one per radio: 1、生成数据文件 writes the ticked pairs as a pending list (.mxtemp1)
 * beside the package the user names; 2、下载图片 hands the pending lists the user picks to the
 * worker, which fetches their pictures and turns each into its .mx package; 3、处理图片 hands a
 * package to the worker to read back for review. The hidden XX mode builds a package from the
 * ticked pairs in one go (the worker's category match, then the completion handler's review).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DraroRo
{
    public partial class FormData : Form
    {
        /// <summary>
        /// 开始: fills what the worker reads for the chosen mode (listTempFiles, txtPath_TU_JX,
        /// listId_For_Upload with dic_item_itemcg from the ticked rows) and starts it; the button
        /// stays off until the completion handler turns it on again.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            listTempFiles.Clear();
            listId_For_Upload.Clear();
            dic_item_itemcg.Clear();
            if (Rad_Upload_Dispatch_PL.Checked || Rad_Upload_Dispatch_JX_CL.Checked)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = Rad_Upload_Dispatch_PL.Checked ? "(*.mxtemp1)|*.mxtemp1" : "MX|*.mx";
                ofd.Multiselect = Rad_Upload_Dispatch_PL.Checked;
                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (Rad_Upload_Dispatch_PL.Checked)
                {
                    listTempFiles.AddRange(ofd.FileNames);
                }
                else
                {
                    txtPath_TU_JX.Text = ofd.FileName;
                }
            }
            else
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                foreach (DataGridViewRow row in dataGridViewProduct_JX.Rows)
                {
                    if (Convert.ToBoolean(row.Cells[0].Value))
                    {
                        rows.Add(row);
                        listId_For_Upload.Add(row.Cells[1].Value.ToString());
                        dic_item_itemcg[row.Cells[1].Value.ToString()] = row.Cells[3].Value.ToString();
                    }
                }
                if (rows.Count == 0 || strNickName == "")
                {
                    txtUrlForUpload_Mes.AppendText(rows.Count == 0 ? "请勾选列表中的产品！\r\n" : "请选择一个分配的店铺\r\n");
                    return;
                }
                txtPath_TU_JX.Text = "";
                button47_Click(sender, e);
                if (txtPath_TU_JX.Text == "")
                {
                    return;
                }
                if (rad_createFile.Checked)
                {
                    txtUrlForUpload_Mes.AppendText(WriteTempList(rows) + "生成成功！\r\n");
                    return;
                }
            }
            button27.Enabled = false;
            progressBar_Upload.Visible = true;
            backgroundWorker_Url_UploadXJ.RunWorkerAsync();
        }

        /// <summary>
        /// Writes the pairs to the pending list named after txtPath_TU_JX (".mxtemp1"), UTF-16, in
        /// the layout the completion handler gives a package: the MD5 of the shop, then one record
        /// per pair, fields joined by "@@" and records ended by "##": id1, title, the two price
        /// factors, listing type, time and interval (as the schedule radios say, spread over the day
        /// by default), "id2_price2-price1", price ("0", not known yet) and, when the row has them,
        /// its title keywords. A pair without a title would lose fields and is left out.
        /// </summary>
        private string WriteTempList(List<DataGridViewRow> rows)
        {
            string path = Path.ChangeExtension(txtPath_TU_JX.Text, ".mxtemp1");
            string content = Helper.GetMD5(strNickName) + "##";
            int timeSpan = Math.Min(3600, (rows.Count < 15 ? 28800 : 36000) / rows.Count);
            DateTime Start_dt = Convert.ToDateTime(DateTime.Now.ToString(rows.Count < 15 ? "yyyy-MM-dd 15:00:00" : "yyyy-MM-dd 9:00:00"));
            int intXHD = 0;
            foreach (DataGridViewRow row in rows)
            {
                if (Convert.ToString(row.Cells[5].Value) == "")
                {
                    txtUrlForUpload_Mes.AppendText(row.Cells[1].Value + "没有标题，未加入！\r\n");
                    continue;
                }
                content += row.Cells[1].Value + "@@" + row.Cells[5].Value + "@@" + numCS_URL.Value + "@@" + numSJ_URL.Value + "@@";
                if (radType_Url0.Checked || radCKValue2.Checked)
                {
                    content += (radType_Url0.Checked ? "0@@" : "2@@") + datetimeUrl.Value + "@@" + (int)numUrl.Value + "@@";
                }
                else if (radType_UrlType1.Checked)
                {
                    content += "1@@" + datetimeUrl.Value + "@@" + (int)numUrl.Value * (intXHD++) + "@@";
                }
                else
                {
                    content += "1@@" + Start_dt + "@@1@@";
                    Start_dt = Start_dt.AddSeconds(timeSpan);
                    if (Start_dt.Hour == 12 || Start_dt.Hour == 13 || Start_dt.Hour == 14)
                    {
                        Start_dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 15:00:00"));
                    }
                    if (Start_dt.Hour == 18)
                    {
                        Start_dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 19:00:00"));
                    }
                }
                content += row.Cells[3].Value + "_" + row.Cells[4].Value + "-" + row.Cells[2].Value + "@@0";
                content += (Convert.ToString(row.Cells[6].Value) == "" ? "" : "@@" + row.Cells[6].Value) + "##";
            }
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.Unicode))
            {
                sw.Write(content);
            }
            return path;
        }

        /// <summary>
        /// 添加采购: the purchase source alone becomes the pair (ReCheckRow has copied it into
        /// product 1), added to the list like 产品加入列表.
        /// </summary>
        private void button2_Click_2(object sender, EventArgs e)
        {
            this.button50_Click(sender, e);
        }

        /// <summary>
        /// The chosen shop is the one the worker and the package header use.
        /// </summary>
        private void txtNick_ForTaskSearch_TextChanged(object sender, EventArgs e)
        {
            strNickName = txtNick_ForTaskSearch.Text.Trim();
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the list's count again, e.g. after rows were removed from the grid.
        /// </summary>
        private void labGridCount_Click(object sender, EventArgs e)
        {
            labGridCount.Text = "列表数量:" + dataGridViewProduct_JX.Rows.Count;
        }

        /// <summary>
        /// A secondary window: closing hides it and keeps its state, as FormData2 does.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }
    }
}
