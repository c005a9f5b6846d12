/*
 * Dialog that adds or edits one shop group (a Groups row: GroupName, SortOrder) on whichever
 * database Helper.bSqlite_server selects. Inint(-1) starts a new group; any other id loads that
 * row. Saving inserts or updates the row and closes with DialogResult.OK, after which MainForm
 * rebuilds its tree.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LinqToDB;

namespace DraroRo
{
    public partial class FormGroup_Add : Form
    {
        private int iID = -1;

        public FormGroup_Add()
        {
            InitializeComponent();
        }

        public void Inint(int id)
        {
            iID = id;
            if (id == -1)
            {
                return;
            }
            if (!Helper.bSqlite_server)
            {
                Groups group = Helper.db.Groups.First(x => x.id == id);
                txtGroupName.Text = group.GroupName;
                txtSortOrder.Text = group.SortOrder;
            }
            else
            {
                Groups_sqlite group = Helper.db_sqlite.Groups_sqlite.First(x => x.id == id);
                txtGroupName.Text = group.GroupName;
                txtSortOrder.Text = group.SortOrder;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string groupName = txtGroupName.Text.Trim();
            string sortOrder = txtSortOrder.Text.Trim();
            if (groupName == "")
            {
                MessageBox.Show("请输入分组名称！");
                return;
            }
            if (!Helper.bSqlite_server)
            {
                Groups group = iID == -1 ? new Groups() : Helper.db.Groups.First(x => x.id == iID);
                group.GroupName = groupName;
                group.SortOrder = sortOrder;
                if (iID == -1)
                {
                    Helper.db.Groups.InsertOnSubmit(group);
                }
                Helper.db.SubmitChanges();
            }
            else if (iID == -1)
            {
                Helper.db_sqlite.Insert(new Groups_sqlite { GroupName = groupName, SortOrder = sortOrder });
            }
            else
            {
                Helper.db_sqlite.Groups_sqlite.Where(x => x.id == iID).Set(x => x.GroupName, groupName).Set(x => x.SortOrder, sortOrder).Update();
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
