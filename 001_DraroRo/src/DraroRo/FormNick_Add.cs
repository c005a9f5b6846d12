/*
 * Dialog that adds or edits one shop (a ShopNicks row: NickName, GroupID, IsActive, IP) on whichever
 * database Helper.bSqlite_server selects; MainForm's tree shows it as IP-NickName under its group.
 * Inint(-1, "") starts a new shop; any other id loads that row. The group picker lists the Groups
 * rows. Saving inserts or updates the row and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LinqToDB;

namespace DraroRo
{
    public partial class FormNick_Add : Form
    {
        private int iID = -1;

        public FormNick_Add()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The second argument is "" at every call; the dialog does not read it.
        /// </summary>
        public void Inint(int id, string s)
        {
            iID = id;
            long groupID = -1;
            cmbGroup.Items.Clear();
            if (!Helper.bSqlite_server)
            {
                foreach (Groups group in Helper.db.Groups.OrderBy(x => x.SortOrder))
                {
                    cmbGroup.Items.Add(new KeyValuePair<long, string>(group.id, group.GroupName));
                }
                if (id != -1)
                {
                    ShopNicks nick = Helper.db.ShopNicks.First(x => x.id == id);
                    txtNickName.Text = nick.NickName;
                    txtIP.Text = nick.IP;
                    cekIsActive.Checked = nick.IsActive ?? false;
                    groupID = nick.GroupID ?? -1;
                }
            }
            else
            {
                foreach (Groups_sqlite group in Helper.db_sqlite.Groups_sqlite.OrderBy(x => x.SortOrder))
                {
                    cmbGroup.Items.Add(new KeyValuePair<long, string>(group.id, group.GroupName));
                }
                if (id != -1)
                {
                    ShopNicks_sqlite nick = Helper.db_sqlite.ShopNicks_sqlite.First(x => x.id == id);
                    txtNickName.Text = nick.NickName;
                    txtIP.Text = nick.IP;
                    cekIsActive.Checked = nick.IsActive ?? false;
                    groupID = nick.GroupID ?? -1;
                }
            }
            // A new shop starts in the first group; an edited one in its own group.
            cmbGroup.SelectedIndex = cmbGroup.Items.Count > 0 ? 0 : -1;
            for (int i = 0; i < cmbGroup.Items.Count; i++)
            {
                if (((KeyValuePair<long, string>)cmbGroup.Items[i]).Key == groupID)
                {
                    cmbGroup.SelectedIndex = i;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string nickName = txtNickName.Text.Trim();
            string ip = txtIP.Text.Trim();
            bool isActive = cekIsActive.Checked;
            if (nickName == "")
            {
                MessageBox.Show("请输入店铺名称！");
                return;
            }
            if (cmbGroup.SelectedItem == null)
            {
                MessageBox.Show("请先新建分组！");
                return;
            }
            long groupID = ((KeyValuePair<long, string>)cmbGroup.SelectedItem).Key;
            if (!Helper.bSqlite_server)
            {
                ShopNicks nick = iID == -1 ? new ShopNicks() : Helper.db.ShopNicks.First(x => x.id == iID);
                nick.NickName = nickName;
                nick.IP = ip;
                nick.IsActive = isActive;
                nick.GroupID = (int)groupID;
                if (iID == -1)
                {
                    Helper.db.ShopNicks.InsertOnSubmit(nick);
                }
                Helper.db.SubmitChanges();
            }
            else if (iID == -1)
            {
                Helper.db_sqlite.Insert(new ShopNicks_sqlite { NickName = nickName, IP = ip, IsActive = isActive, GroupID = groupID });
            }
            else
            {
                Helper.db_sqlite.ShopNicks_sqlite.Where(x => x.id == iID).Set(x => x.NickName, nickName).Set(x => x.IP, ip)
                    .Set(x => x.IsActive, isActive).Set(x => x.GroupID, groupID).Update();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
