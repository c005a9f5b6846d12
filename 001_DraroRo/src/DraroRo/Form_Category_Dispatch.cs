/*
 * Dialog that assigns Taobao categories to a shop (NickCategory rows: nickname, tbcategoryid,
 * tbcategoryname, itype) on whichever database Helper.bSqlite_server selects. Two modes:
 * - setWords(categories, nick), while a data package is made: lists the matched categories that the
 *   shop does not sell yet, with their item counts. On OK the items of the ticked categories are
 *   handed back in CheckItemIdList and the ticked categories are added to the shop (itype 0), so
 *   the next package takes them without asking. IgronItemIdList holds the ids of every other item,
 *   also when the dialog is cancelled or not shown.
 * - setWords(nick, b, itype), from MainForm's shop tree: lists every category known to
 *   NickCategory, ticked where the shop has it with this itype. On OK the shop's rows of this itype
 *   become exactly the ticked categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LinqToDB;

namespace DraroRo
{
    public partial class Form_Category_Dispatch : Form
    {
        public List<NewTitleMatch_Taobao> CheckItemIdList = new List<NewTitleMatch_Taobao>();
        private Dictionary<Name_Value, List<NewTitleMatch_Taobao>> dicCategory = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>();
        private string strNickName = "";
        private int iType = 0;
        /// <summary>
        /// Set by the tree's form of setWords: OK then also removes the unticked categories.
        /// </summary>
        private bool bReassign = false;

        public Form_Category_Dispatch()
        {
            InitializeComponent();
        }

        public IEnumerable<string> IgronItemIdList
        {
            get { return dicCategory.Values.SelectMany(x => x).Where(x => !CheckItemIdList.Contains(x)).Select(x => x.itemid).ToList(); }
        }

        public void setWords(Dictionary<Name_Value, List<NewTitleMatch_Taobao>> dic, string nickName)
        {
            dicCategory = dic;
            strNickName = nickName;
            foreach (KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> pair in dic)
            {
                int iRow = dgvCategory.Rows.Add(false, pair.Key.t1, pair.Key.t2, pair.Value.Count);
                dgvCategory.Rows[iRow].Tag = pair.Value;
            }
        }

        /// <summary>
        /// The second argument is false at every call; the dialog does not read it.
        /// </summary>
        public void setWords(string nickName, bool b, int itype)
        {
            strNickName = nickName;
            iType = itype;
            bReassign = true;
            Dictionary<string, string> dicAll = new Dictionary<string, string>();
            HashSet<string> listHave = new HashSet<string>();
            if (!Helper.bSqlite_server)
            {
                foreach (NickCategory sub in Helper.db.NickCategory.Where(x => x.tbcategoryid != null).ToList())
                {
                    if (!dicAll.ContainsKey(sub.tbcategoryid)) dicAll.Add(sub.tbcategoryid, sub.tbcategoryname);
                    if (sub.nickname == nickName && sub.itype == itype) listHave.Add(sub.tbcategoryid);
                }
            }
            else
            {
                foreach (NickCategory_sqlite sub in Helper.db_sqlite.NickCategory_sqlite.Where(x => x.tbcategoryid != null).ToList())
                {
                    if (!dicAll.ContainsKey(sub.tbcategoryid)) dicAll.Add(sub.tbcategoryid, sub.tbcategoryname);
                    if (sub.nickname == nickName && sub.itype == itype) listHave.Add(sub.tbcategoryid);
                }
            }
            foreach (KeyValuePair<string, string> pair in dicAll.OrderBy(x => x.Value))
            {
                dgvCategory.Rows.Add(listHave.Contains(pair.Key), pair.Key, pair.Value, "");
            }
        }

        public int getRowCount()
        {
            return dgvCategory.Rows.Count;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            dgvCategory.EndEdit();
            Dictionary<string, string> dicChecked = new Dictionary<string, string>();
            CheckItemIdList.Clear();
            foreach (DataGridViewRow row in dgvCategory.Rows)
            {
                if (Convert.ToBoolean(row.Cells[0].Value))
                {
                    dicChecked[row.Cells[1].Value.ToString()] = Convert.ToString(row.Cells[2].Value);
                    if (row.Tag != null)
                    {
                        CheckItemIdList.AddRange((List<NewTitleMatch_Taobao>)row.Tag);
                    }
                }
            }
            if (strNickName != "")
            {
                SaveCategories(dicChecked);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Adds the ticked categories the shop lacks (of this itype) and, in the tree's mode, removes
        /// the shop's other categories of this itype.
        /// </summary>
        private void SaveCategories(Dictionary<string, string> dicChecked)
        {
            List<string> listID = dicChecked.Keys.ToList();
            if (!Helper.bSqlite_server)
            {
                List<NickCategory> listHave = Helper.db.NickCategory.Where(x => x.nickname == strNickName && x.itype == iType).ToList();
                if (bReassign)
                {
                    Helper.db.NickCategory.DeleteAllOnSubmit(listHave.Where(x => !listID.Contains(x.tbcategoryid)));
                }
                foreach (KeyValuePair<string, string> pair in dicChecked.Where(x => !listHave.Any(y => y.tbcategoryid == x.Key)))
                {
                    Helper.db.NickCategory.InsertOnSubmit(new NickCategory { nickname = strNickName, tbcategoryid = pair.Key, tbcategoryname = pair.Value, itype = iType });
                }
                Helper.db.SubmitChanges();
            }
            else
            {
                List<string> listHave = Helper.db_sqlite.NickCategory_sqlite.Where(x => x.nickname == strNickName && x.itype == iType).Select(x => x.tbcategoryid).ToList();
                if (bReassign)
                {
                    Helper.db_sqlite.NickCategory_sqlite.Where(x => x.nickname == strNickName && x.itype == iType && !listID.Contains(x.tbcategoryid)).Delete();
                }
                foreach (KeyValuePair<string, string> pair in dicChecked.Where(x => !listHave.Contains(x.Key)))
                {
                    Helper.db_sqlite.Insert(new NickCategory_sqlite { nickname = strNickName, tbcategoryid = pair.Key, tbcategoryname = pair.Value, itype = iType });
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
