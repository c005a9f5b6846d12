/*
 * Dialog that pairs a product with a purchase source. The top box holds the product's title, which
 * the user may edit; the grid lists the candidate products (title, price, sales, id). OK, or a
 * double-click on a candidate, hands back the title as resultTitle and the chosen candidate as
 * resultEntity. The extra button (caption from setBtnText) closes with DialogResult.No, which the
 * caller takes as "no suitable product".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DraroRo
{
    public partial class FormCheckItem : Form
    {
        public string resultTitle = "";
        public SearchEntiry resultEntity = null;

        public FormCheckItem()
        {
            InitializeComponent();
        }

        public void setBtnText(string text)
        {
            btnNo.Text = text;
        }

        public void setData(SearchEntiry entity, List<SearchEntiry> list)
        {
            txtTitle.Text = entity.title;
            labInfo.Text = "ID：" + entity.itemid + "  价格：" + entity.price + "  销量：" + entity.salecount;
            foreach (SearchEntiry sub in list)
            {
                int iRow = dgvItems.Rows.Add(sub.title, sub.price, sub.salecount, sub.itemid);
                dgvItems.Rows[iRow].Tag = sub;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dgvItems.CurrentRow == null)
            {
                MessageBox.Show("请选择一个产品！");
                return;
            }
            resultTitle = txtTitle.Text.Trim();
            resultEntity = (SearchEntiry)dgvItems.CurrentRow.Tag;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void dgvItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                btnOK_Click(sender, e);
            }
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }
    }
}
