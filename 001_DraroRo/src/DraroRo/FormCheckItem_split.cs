/*
 * Dialog that builds the title for a product whose purchase source is known. The top box starts
 * with the source's title; the list below holds the candidate titles, and double-clicking one puts
 * it into the box. After setManuTitle the box can be edited freely, so a title can be composed
 * from pieces. OK hands the box's text back as resultTitle; the extra button (caption from
 * setBtnText) closes with DialogResult.No, which the caller takes as "drop this product".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DraroRo
{
    public partial class FormCheckItem_split : Form
    {
        public string resultTitle = "";

        public FormCheckItem_split()
        {
            InitializeComponent();
        }

        public void setBtnText(string text)
        {
            btnNo.Text = text;
        }

        public void setManuTitle()
        {
            txtTitle.ReadOnly = false;
        }

        public void setData(SearchEntiry entity, List<string> listTitle)
        {
            txtTitle.Text = entity.title;
            labInfo.Text = "ID：" + entity.itemid + "  价格：" + entity.price + "  销量：" + entity.salecount;
            listBoxTitles.Items.Add(entity.title);
            foreach (string title in listTitle)
            {
                listBoxTitles.Items.Add(title);
            }
        }

        private void listBoxTitles_DoubleClick(object sender, EventArgs e)
        {
            if (listBoxTitles.SelectedItem != null)
            {
                txtTitle.Text = listBoxTitles.SelectedItem.ToString();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtTitle.Text.Trim() == "")
            {
                MessageBox.Show("请输入标题！");
                return;
            }
            resultTitle = txtTitle.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }
    }
}
