/*
 * Fills the task grid from whichever store Helper.bSqlite_server selects: Helper.db through LINQ
 * to SQL or Helper.db_sqlite through linq2db, with each query written once per store.
 * IniTaskList_CJ first turns the entered nickname into a list of category ids with no repeats. It
 * then picks one of four filter shapes depending on whether the nickname and the keyword are
 * empty. Every shape orders by Createtime descending, writes a count to labCount, keeps the first
 * 1000 rows and leaves out those whose OfferId contains a line of txtNotContain.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Web.Script.Serialization;
using System.Net.NetworkInformation;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Management;
using System.Web.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using LinqToDB;
using LinqToDB.Common;

namespace DraroRo
{
	public partial class MainForm : Form
	{
		#region 任务

		/// <summary>
		/// Rebuilds dataGridView2 from scratch. An empty keyword means no keyword filter; otherwise
		/// taskName must contain it. The other inputs come from form controls, so the method runs
		/// on the UI thread.
		/// </summary>
		public void IniTaskList_CJ(string keyword)
		{
						// Clearing first makes each call replace the previous results instead of
						// appending to them.
						dataGridView2.Rows.Clear();
						// Category ids tied to the nickname, kept unique so each id appears only
						// once in the query's Contains list.
						List<string> listCatID = new List<string>();
						// The bPP value a task must carry: -11 by default, or -13 when
						// cek_RGCG_Search is checked.
						int iType = -11;
						if (cek_RGCG_Search.Checked)
						{
							iType = -13;
						}
						// The nickname is trimmed here, as in the taskName filters below.
						if (txtNick_ForTaskSearch.Text != "")
						{
							// Both branches build the same list; only the data context and the row
							// type differ.
							if (!Helper.bSqlite_server)
							{
								foreach (NickCategory item in from x in Helper.db.NickCategory
                                                      where x.nickname == txtNick_ForTaskSearch.Text.Trim()
                                                      select x)
								{
									if (!listCatID.Contains(item.tbcategoryid))
									{
										listCatID.Add(item.tbcategoryid);
									}
								}
							}
							else
							{
								foreach (NickCategory_sqlite item in from x in Helper.db_sqlite.NickCategory_sqlite
													  where x.nickname == txtNick_ForTaskSearch.Text.Trim()
													  select x)
								{
									if (!listCatID.Contains(item.tbcategoryid))
									{
										listCatID.Add(item.tbcategoryid);
									}
								}
							}
						}

						// With a nickname, a task must be in one of its categories and have the
						// trimmed nickname in its taskName, so an empty listCatID yields no rows.
						if (txtNick_ForTaskSearch.Text != "")
						{
							if (keyword == "")
							{
								if (!Helper.bSqlite_server)
								{
									// A task is in a listed category when either color_global,
									// compared as text, or cid equals an id. For example, ids
									// {"12"} match a task with color_global 12 or with cid "12".
									var source = from x in Helper.db.ClientTask
                                                 where x.bPP == iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())
                                                 select x;
									// Ordering comes before Take, so the rows kept are the newest
									// by Createtime.
									source = from x in source
											 orderby x.Createtime descending
											 select x;
									// Count runs on the whole filtered query, before Take and
									// before the txtNotContain exclusion, so the label can report
									// more rows than the grid shows.
									if (source.Count() > 1000)
									{
										labCount.Text = "共" + source.Count() + "条,只显示前1000条！";
									}
									else
									{
										labCount.Text = "共" + source.Count() + "条！";
									}
									// Take only extends the deferred query; nothing is fetched
									// until the foreach enumerates it.
									source = source.Take(1000);
									foreach (ClientTask sub in source)
									{
										// An exception while testing or adding a row drops only
										// that row, and the loop goes on.
										try
										{
											// Each line of txtNotContain is an exclusion string.
											// An empty box has no lines and excludes nothing, and
											// blank lines are skipped.
											if (!txtNotContain.Lines.ToList().Any(x => x != "" && sub.OfferId.Contains(x)))
											{
												dataGridView2.Rows.Add(sub.id.ToString(), sub.taskName, sub.OfferId);
											}
										}
										catch
										{
										}
									}
								}
								else
								{
									// SQLite copy of the query above. Each filter shape exists
									// once per store, so a change to one copy needs the same
									// change in the other.
									var source = from x in Helper.db_sqlite.ClientTask_sqlite
												 where x.bPP == iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())
												 select x;
									source = from x in source
											 orderby x.Createtime descending
											 select x;
									if (source.Count() > 1000)
									{
										labCount.Text = "共" + source.Count() + "条,只显示前1000条！";
									}
									else
									{
										labCount.Text = "共" + source.Count() + "条！";
									}
									source = source.Take(1000);
									foreach (ClientTask_sqlite sub in source)
									{
										try
										{
											if (!txtNotContain.Lines.ToList().Any(x => x != "" && sub.OfferId.Contains(x)))
											{
												dataGridView2.Rows.Add(sub.id.ToString(), sub.taskName, sub.OfferId);
											}
										}
										catch
										{
										}
									}
								}
							}
							else if (!Helper.bSqlite_server)
							{
								// Keyword and nickname must both appear in taskName, on top of the
								// category and bPP tests.
								IQueryable<ClientTask> source = from x in Helper.db.ClientTask
                                             where x.bPP == iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(keyword) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())
                                             orderby x.Createtime descending
                                             select x;
								// Same counting rule as the other branches: the total is taken
								// before Take and before the exclusions.
								if (source.Count() > 1000)
								{
									labCount.Text = "共" + source.Count() + "条,只显示前1000条！";
								}
								else
								{
									labCount.Text = "共" + source.Count() + "条！";
								}
								source = source.Take(1000);
								foreach (ClientTask sub in source)
								{
									try
									{
										if (!txtNotContain.Lines.ToList().Any(x => x != "" && sub.OfferId.Contains(x)))
										{
											dataGridView2.Rows.Add(sub.id.ToString(), sub.taskName, sub.OfferId);
										}
									}
									catch
									{
									}
								}
							}
							else
							{
								// SQLite copy of the keyword-and-nickname query; the filter and
								// order match the branch above.
								IQueryable<ClientTask_sqlite> source = from x in Helper.db_sqlite.ClientTask_sqlite
											 where x.bPP == iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(keyword) && x.taskName.Contains(txtNick_ForTaskSearch.Text.Trim())
											 orderby x.Createtime descending
											 select x;
								if (source.Count() > 1000)
								{
									labCount.Text = "共" + source.Count() + "条,只显示前1000条！";
								}
								else
								{
									labCount.Text = "共" + source.Count() + "条！";
								}
								source = source.Take(1000);
								foreach (ClientTask_sqlite sub in source)
								{
									try
									{
										if (!txtNotContain.Lines.ToList().Any(x => x != "" && sub.OfferId.Contains(x)))
										{
											dataGridView2.Rows.Add(sub.id.ToString(), sub.taskName, sub.OfferId);
										}
									}
									catch
									{
									}
								}
							}
						}
						else if (keyword == "")
						{
							// With neither nickname nor keyword, every task with the chosen bPP is
							// a candidate, newest first.
							if (!Helper.bSqlite_server)
							{
								IQueryable<ClientTask> source = from x in Helper.db.ClientTask
                                             where x.bPP == iType
                                             orderby x.Createtime descending
                                             select x;
								if (source.Count() > 1000)
								{
									labCount.Text = "共" + source.Count() + "条,只显示前1000条！";
								}
								else
								{
									labCount.Text = "共" + source.Count() + "条！";
								}
								source = source.Take(1000);
								foreach (ClientTask sub in source)
								{
									try
									{
										// The exclusion check reads txtNotContain again for every
										// row, so all rows are tested against the same lines.
										if (!txtNotContain.Lines.ToList().Any(x => x != "" && sub.OfferId.Contains(x)))
										{
											dataGridView2.Rows.Add(sub.id.ToString(), sub.taskName, sub.OfferId);
										}
									}
									catch
									{
									}
								}
							}
							else
							{
								// SQLite copy of the bPP-only query.
								IQueryable<ClientTask_sqlite> source = from x in Helper.db_sqlite.ClientTask_sqlite
											 where x.bPP == iType
											 orderby x.Createtime descending
											 select x;
								if (source.Count() > 1000)
								{
									labCount.Text = "共" + source.Count() + "条,只显示前1000条！";
								}
								else
								{
									labCount.Text = "共" + source.Count() + "条！";
								}
								source = source.Take(1000);
								foreach (ClientTask_sqlite sub in source)
								{
									try
									{
										if (!txtNotContain.Lines.ToList().Any(x => x != "" && sub.OfferId.Contains(x)))
										{
											dataGridView2.Rows.Add(sub.id.ToString(), sub.taskName, sub.OfferId);
										}
									}
									catch
									{
									}
								}
							}
						}
						else if (!Helper.bSqlite_server)
						{
							// Keyword only: taskName must contain it. Putting orderby before where
							// gives the same rows as the usual order.
							var source = from x in Helper.db.ClientTask
                                         orderby x.Createtime descending
                                         where x.taskName.Contains(keyword) && x.bPP == iType
                                         select x;
							if (source.Count() > 1000)
							{
								labCount.Text = "共" + source.Count() + "条,只显示前1000条！";
							}
							else
							{
								labCount.Text = "共" + source.Count() + "条！";
							}
							source = source.Take(1000);
							foreach (ClientTask sub in source)
							{
								try
								{
									if (!txtNotContain.Lines.ToList().Any(x => x != "" && sub.OfferId.Contains(x)))
									{
										dataGridView2.Rows.Add(sub.id.ToString(), sub.taskName, sub.OfferId);
									}
								}
								catch
								{
								}
							}
						}
						else
						{
							// SQLite copy of the keyword-only query.
							var source = from x in Helper.db_sqlite.ClientTask_sqlite
										 orderby x.Createtime descending
										 where x.taskName.Contains(keyword) && x.bPP == iType
										 select x;
							if (source.Count() > 1000)
							{
								labCount.Text = "共" + source.Count() + "条,只显示前1000条！";
							}
							else
							{
								labCount.Text = "共" + source.Count() + "条！";
							}
							source = source.Take(1000);
							// Rows are added one at a time in query order, so the grid lists them
							// newest first.
							foreach (ClientTask_sqlite sub in source)
							{
								try
								{
									if (!txtNotContain.Lines.ToList().Any(x => x != "" && sub.OfferId.Contains(x)))
									{
										dataGridView2.Rows.Add(sub.id.ToString(), sub.taskName, sub.OfferId);
									}
								}
								catch
								{
								}
							}
						}
		}
		#endregion 任务
	}
}
