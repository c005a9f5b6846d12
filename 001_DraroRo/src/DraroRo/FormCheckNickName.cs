/*
 * Dialog that picks a shop from the ShopNicks rows of whichever database Helper.bSqlite_server
 * selects. The list shows IP-NickName like MainForm's tree; choosing one (button or double-click)
 * puts its NickName into selectNickName, which stays "" when the dialog closes without a choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraroRo
{
    public partial class FormCheckNickName : Form
    {
        public string selectNickName = "";
        private List<string> listNickName = new List<string>();

        public FormCheckNickName()
        {
            InitializeComponent();
            if (!Helper.bSqlite_server)
            {
                foreach (ShopNicks nick in Helper.db.ShopNicks.OrderBy(x => x.GroupID).ThenBy(x => x.NickName))
                {
                    listNickName.Add(nick.NickName);
                    listBoxNick.Items.Add(nick.IP + "-" + nick.NickName);
                }
            }
            else
            {
                foreach (ShopNicks_sqlite nick in Helper.db_sqlite.ShopNicks_sqlite.OrderBy(x => x.GroupID).ThenBy(x => x.NickName))
                {
                    listNickName.Add(nick.NickName);
                    listBoxNick.Items.Add(nick.IP + "-" + nick.NickName);
                }
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (listBoxNick.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一个店铺！");
                return;
            }
            selectNickName = listNickName[listBoxNick.SelectedIndex] ?? "";
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
