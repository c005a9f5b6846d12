/*
 * Lists up to 1000 collected task records of one kind, newest first, in dataGridView2, and shows
 * how many rows it added in labCount. IniTaskList_CJ first collects the category IDs linked to the
 * nickname typed in txtNick_ForTaskSearch. It then picks one of eight nearly identical query
 * branches: nickname given or not, keyword given or not, and the server context (Helper.db) or the
 * SQLite context (Helper.db_sqlite) as chosen by Helper.bSqlite_server. Every branch runs the same
 * loop, which reads a price out of each task's OfferId and adds the row only if that price lies
 * between NPrice1 and Nprice2 inclusive.
 */
using LinqToDB;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
namespace DraroRo
{
	public partial class FormData : Form
	{
		/// <summary>
		/// Rebuilds the grid from scratch for the current checkbox, nickname, price-range and
		/// database settings; keyword adds a taskName substring filter only when it is not the
		/// empty string.
		/// </summary>
		public void IniTaskList_CJ(string keyword)
		{
			// Clears old rows first, so the count shown at the end covers only this search.
			dataGridView2.Rows.Clear();
			// Distinct category IDs for the typed nickname; it stays empty when no nickname is
			// entered.
			List<string> listCatID = new List<string>();
			// Kind of task to list, compared against bPP: -11 by default, or -13 when
			// cek_RGCG_Search is ticked.
			int iType = -11;
			if (cek_RGCG_Search.Checked == true)
			{
				iType = -13;
			}
			// The lookup compares nickname with the trimmed textbox text, as the task queries
			// below match taskName against it.
			if (txtNick_ForTaskSearch.Text != "")
			{
				if (Helper.bSqlite_server==false)
				{
					// Iterating the query runs it against the server; the Contains check keeps
					// listCatID free of duplicates.
					var dbs = Helper.db.NickCategory.Where(x => x.nickname == txtNick_ForTaskSearch.Text.Trim());
					foreach (var item in dbs)
					{
						if (!listCatID.Contains(item.tbcategoryid))
						{ listCatID.Add(item.tbcategoryid); }
					}
				}
				else
				{
					// Same lookup against the SQLite context, which uses its own
					// NickCategory_sqlite table.
					var dbs = Helper.db_sqlite.NickCategory_sqlite.Where(x => x.nickname == txtNick_ForTaskSearch.Text.Trim());
					foreach (var item in dbs)
					{
						if (!listCatID.Contains(item.tbcategoryid))
						{
							listCatID.Add(item.tbcategoryid);
						}
					}
				}
			}
			// With a nickname, a task must also contain the trimmed nickname in taskName and,
			// unless cek_NOClass is ticked, belong to one of the collected categories.
			if (txtNick_ForTaskSearch.Text!="")
			{
				IQueryable<ClientTask> db2;
				// An empty keyword leaves out the keyword condition entirely.
				if (keyword == "")
				{
					if (Helper.bSqlite_server == false)
					{
						// A task matches a category if either color_global, compared as a string,
						// or cid is in listCatID; an empty listCatID therefore matches no task in
						// this query.
						db2 = Helper.db.ClientTask.Where(x => x.bPP == (int?)iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
						// When ticked, the query is replaced by one without the category
						// condition; the first query is deferred, so it is never sent.
						if (cek_NOClass.Checked)
						{
							db2 = Helper.db.ClientTask.Where(x => x.bPP == (int?)iType &&  x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
						}
						// Caps the read at the 1000 newest matches, so the price filter below runs
						// on at most 1000 tasks.
						db2 = db2.Take(1000);
						foreach (ClientTask item in db2)
						{

							// OfferId is split on '@' into two parts, and each part is split on
							// '|'; only the first two fields of each part are used.
							List<string> strings = new List<string>(item.OfferId.Split('@'));

							// An OfferId without '@', a price that fails decimal.Parse, or a part
							// with no second '|' field throws here; the empty catch then skips
							// that task silently.
							try
							{
								string[] offerinfo = strings[0].Split('|');
								string[] offerinfo_dir = strings[1].Split('|');
								// If the first fields of the two parts differ, the price comes
								// from the first part, otherwise from the second. Example:
								// "A|12.5@B|9" tests 12.5, while "A|12.5@A|9" tests 9.
								if (offerinfo[0] != offerinfo_dir[0])
								{
									// The bounds are inclusive on both ends: with NPrice1 = 10 and
									// Nprice2 = 20, the prices 10 and 20 both pass and 20.01 does
									// not.
									if (decimal.Parse(offerinfo[1]) >= NPrice1.Value && decimal.Parse(offerinfo[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}

								}
								else
								{
									// Same inclusive range test, applied to the price in the
									// second part.
									if (decimal.Parse(offerinfo_dir[1]) >= NPrice1.Value && decimal.Parse(offerinfo_dir[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
							}
							catch { }
						}
						// labCount reports the number of grid rows, with an extra note that only
						// the first 1000 are shown when that number exceeds 1000.
						if (dataGridView2.Rows.Count > 1000)
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条,只显示前1000条！";
						}
						else
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
						}
					}
					else
					{
						// SQLite version of the nickname query; bPP is compared as long? here,
						// while the server context compares it as int?.
						IQueryable<ClientTask_sqlite> db2_sqlite = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.bPP == (long?)iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
						if (cek_NOClass.Checked)
						{
							db2_sqlite = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.bPP == (long?)iType &&  x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
						}
						db2_sqlite = db2_sqlite.Take(1000);

						foreach (ClientTask_sqlite item in db2_sqlite)
						{
							List<string> strings = new List<string>(item.OfferId.Split('@'));

							try
							{
								string[] offerinfo = strings[0].Split('|');
								string[] offerinfo_dir = strings[1].Split('|');
								if (offerinfo[0] != offerinfo_dir[0])
								{
									if (decimal.Parse(offerinfo[1]) >= NPrice1.Value && decimal.Parse(offerinfo[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
								else
								{
									if (decimal.Parse(offerinfo_dir[1]) >= NPrice1.Value && decimal.Parse(offerinfo_dir[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
							}
							catch { }
						}
						if (dataGridView2.Rows.Count > 1000)
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条,只显示前1000条！";
						}
						else
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
						}
					}
				}
				else
				{
					// Same as the keyword-less branch above, plus a taskName.Contains(keyword)
					// condition.
					if (Helper.bSqlite_server == false)
					{
						// With both filters, taskName must contain the keyword and the trimmed
						// nickname, in either order.
						db2 = Helper.db.ClientTask.Where(x => x.bPP == (int?)iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(keyword) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
						if (cek_NOClass.Checked)
						{
							// A ticked cek_NOClass again drops only the category condition; the
							// keyword and nickname conditions still apply.
							db2 = Helper.db.ClientTask.Where(x => x.bPP == (int?)iType &&  x.taskName.Contains(keyword) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
						}


						db2 = db2.Take(1000);
						foreach (ClientTask item in db2)
						{
							List<string> strings = new List<string>(item.OfferId.Split('@'));

							try
							{
								string[] offerinfo = strings[0].Split('|');
								string[] offerinfo_dir = strings[1].Split('|');
								if (offerinfo[0] != offerinfo_dir[0])
								{
									if (decimal.Parse(offerinfo[1]) >= NPrice1.Value && decimal.Parse(offerinfo[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}

								}
								else
								{
									if (decimal.Parse(offerinfo_dir[1]) >= NPrice1.Value && decimal.Parse(offerinfo_dir[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
							}
							catch { }
						}
						if (dataGridView2.Rows.Count > 1000)
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条,只显示前1000条！";
						}
						else
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
						}
					}
					else
					{
						// SQLite form of the keyword-and-nickname query, built the same way as the
						// server form above.
						IQueryable<ClientTask_sqlite> db2_sqlite = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.bPP == (long?)iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(keyword) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
						if (cek_NOClass.Checked)
						{
							db2_sqlite = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.bPP == (long?)iType &&  x.taskName.Contains(keyword) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
						}
						db2_sqlite = db2_sqlite.Take(1000);

						foreach (ClientTask_sqlite item in db2_sqlite)
						{
							List<string> strings = new List<string>(item.OfferId.Split('@'));

							try
							{
								string[] offerinfo = strings[0].Split('|');
								string[] offerinfo_dir = strings[1].Split('|');
								if (offerinfo[0] != offerinfo_dir[0])
								{
									if (decimal.Parse(offerinfo[1]) >= NPrice1.Value && decimal.Parse(offerinfo[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
								else
								{
									if (decimal.Parse(offerinfo_dir[1]) >= NPrice1.Value && decimal.Parse(offerinfo_dir[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
							}
							catch { }
						}
						if (dataGridView2.Rows.Count > 1000)
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条,只显示前1000条！";
						}
						else
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
						}
					}
				}
			}
			else
			{
				// With no nickname, the category lookup is skipped and only bPP, the optional
				// keyword and the price range filter the tasks.
				if (keyword == "")
				{
					if (Helper.bSqlite_server == false)
					{
						// The ordering and the 1000 cap are applied in the foreach expression, so
						// they still run in the query.
						var db1 = Helper.db.ClientTask.Where(x=>x.bPP == (int?)iType);
						foreach (var item in db1.OrderByDescending(x => x.Createtime).Take(1000))
						{
							List<string> strings = new List<string>(item.OfferId.Split('@'));

							try
							{
								string[] offerinfo = strings[0].Split('|');
								string[] offerinfo_dir = strings[1].Split('|');
								if (offerinfo[0] != offerinfo_dir[0])
								{
									if (decimal.Parse(offerinfo[1]) >= NPrice1.Value && decimal.Parse(offerinfo[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}

								}
								else
								{
									if (decimal.Parse(offerinfo_dir[1]) >= NPrice1.Value && decimal.Parse(offerinfo_dir[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
							}
							catch { }
						}
						if (dataGridView2.Rows.Count > 1000)
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条,只显示前1000条！";
						}
						else
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
						}
					}
					else
					{
						// SQLite counterpart of the unfiltered listing, with the same newest-first
						// order and 1000 cap.
						var db1_sqlite = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.bPP == (long?)iType);
						foreach (var item in db1_sqlite.OrderByDescending(x => x.Createtime).Take(1000))
						{
							List<string> strings = new List<string>(item.OfferId.Split('@'));

							try
							{
								string[] offerinfo = strings[0].Split('|');
								string[] offerinfo_dir = strings[1].Split('|');
								if (offerinfo[0] != offerinfo_dir[0])
								{
									if (decimal.Parse(offerinfo[1]) >= NPrice1.Value && decimal.Parse(offerinfo[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
								else
								{
									if (decimal.Parse(offerinfo_dir[1]) >= NPrice1.Value && decimal.Parse(offerinfo_dir[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
							}
							catch { }
						}
						if (dataGridView2.Rows.Count > 1000)
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条,只显示前1000条！";
						}
						else
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
						}
					}
				}
				else
				{
					if (Helper.bSqlite_server == false)
					{
						// Keyword-only query; the order and cap are part of the query itself.
						var db1 = Helper.db.ClientTask.Where(x =>x.bPP==(int?)iType && x.taskName.Contains(keyword)).OrderByDescending(x => x.Createtime).Take(1000);
						foreach (var item in db1)
						{
							List<string> strings = new List<string>(item.OfferId.Split('@'));
							try
							{
								string[] offerinfo = strings[0].Split('|');
								string[] offerinfo_dir = strings[1].Split('|');
								if (offerinfo[0] != offerinfo_dir[0])
								{
									if (decimal.Parse(offerinfo[1]) >= NPrice1.Value && decimal.Parse(offerinfo[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}

								}
								else
								{
									if (decimal.Parse(offerinfo_dir[1]) >= NPrice1.Value && decimal.Parse(offerinfo_dir[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
							}
							catch { }
						}
						if (dataGridView2.Rows.Count > 1000)
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条,只显示前1000条！";
						}
						else
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
						}
					}
					else
					{
						// SQLite keyword-only query; the order and cap are part of the query itself.
						var db1_sqlite = Helper.db_sqlite.ClientTask_sqlite.Where(x =>x.bPP==(long?)iType && x.taskName.Contains(keyword)).OrderByDescending(x => x.Createtime).Take(1000);
						// At most 1000 tasks are read here and passed through the price filter.
						foreach (var item in db1_sqlite)
						{
							List<string> strings = new List<string>(item.OfferId.Split('@'));
							try
							{
								string[] offerinfo = strings[0].Split('|');
								string[] offerinfo_dir = strings[1].Split('|');
								if (offerinfo[0] != offerinfo_dir[0])
								{
									if (decimal.Parse(offerinfo[1]) >= NPrice1.Value && decimal.Parse(offerinfo[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
								else
								{
									if (decimal.Parse(offerinfo_dir[1]) >= NPrice1.Value && decimal.Parse(offerinfo_dir[1]) <= Nprice2.Value)
									{
										dataGridView2.Rows.Add(item.id.ToString(), item.taskName.ToString(), item.OfferId);
									}
								}
							}
							catch { }
						}
						if (dataGridView2.Rows.Count > 1000)
						{
							// Same row-count message as in the other branches, shown after the
							// SQLite keyword-only listing.
							labCount.Text = "共" + dataGridView2.Rows.Count + "条,只显示前1000条！";
						}
						else
						{
							labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
						}
					}
				}
			}
		}
	}
}
