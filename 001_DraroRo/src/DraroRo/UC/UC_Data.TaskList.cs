/*
 * Scans stored collection tasks of one bPP type code, newest first, and reports to
 * backgroundWorker1 each task whose price lies in the range set by NPrice1 and Nprice2.
 * IniTaskList_CJ picks one of eight query shapes from three switches: whether the nickname box has
 * text, whether keyword is empty, and Helper.bSqlite_server, which selects Helper.db_sqlite
 * instead of Helper.db. When the nickname box has text, the distinct category ids linked to that
 * nickname are gathered first. The task query then keeps rows whose color_global or cid is among
 * those ids, unless cek_NOClass is checked. Each row's OfferId is split into two '|' separated
 * records, one record is chosen for its price, and cekJP can add a title-count check before the
 * row is reported.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DraroRo;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Linq;
using System.Data;
using LinqToDB;
using System.Web.UI;

namespace DraroRo.UC
{
    public partial class UC_Data : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns nothing; results leave only through backgroundWorker1.ReportProgress, with
        /// percent 1 and a singleItem holding the row id, taskName and raw OfferId. An empty
        /// keyword selects the branches that have no keyword condition at all, rather than passing
        /// an empty string to Contains.
        /// </summary>
        public void IniTaskList_CJ(string keyword)
        {
            // Stays empty when the nickname box is empty, and then no query below reads it. With
            // cek_NOClass unchecked, an empty list matches no task, because Contains over it is
            // false for every row.
            List<string> listCatID = new List<string> { };
            // Every one of the eight queries compares bPP with this value, so cek_RGCG_Search
            // decides which bPP rows the whole scan can reach.
            int iType = -11;
            if (cek_RGCG_Search.Checked)
            {
                iType = -13;
            }
            // This lookup compares the nickname box's trimmed text, which the task queries below
            // also use, as a substring of taskName.
            if (txtNick_ForTaskSearch.Text != "")
            {
                // Helper.bSqlite_server picks the store once for the whole call, and the same flag
                // is tested again before each task query.
                if(!Helper.bSqlite_server)
                {
                    // One NickCategory row exists per category link. The Contains check keeps
                    // listCatID distinct when a nickname has the same tbcategoryid more than once,
                    // so rows "12", "12", "30" yield ["12", "30"].
                    foreach (var item in Helper.db.NickCategory.Where(x => x.nickname ==this.txtNick_ForTaskSearch.Text.Trim()))
                    {
                        if(!listCatID.Contains(item.tbcategoryid))
                        {
                            listCatID.Add(item.tbcategoryid);
                        }
                    }
                }
                else
                {
                    // Mirrors the loop above against NickCategory_sqlite, so both stores fill
                    // listCatID the same way from the same nickname.
                    foreach (var item in Helper.db_sqlite.NickCategory_sqlite.Where(x => x.nickname == this.txtNick_ForTaskSearch.Text.Trim()))
                    {
                        if (!listCatID.Contains(item.tbcategoryid))
                        {
                            listCatID.Add(item.tbcategoryid);
                        }
                    }
                }
                
            }

            // Only one of these is assigned in a call. Both stay unexecuted queries until a
            // foreach enumerates them, so replacing them below costs no extra round trip to the
            // store.
            IQueryable<ClientTask> list = null;
            IQueryable<ClientTask_sqlite> list_sqlite = null;
            if (this.txtNick_ForTaskSearch.Text != "")
            {
                // In this branch the trimmed nickname text must occur in taskName; a non-empty
                // keyword narrows taskName further in the else branch.
                if(keyword == "")
                {
                    if (!Helper.bSqlite_server)
                    {
                        // A row passes the category test if its color_global converted to text, or
                        // its cid, appears in listCatID; both sides compare as strings, so
                        // color_global 30 matches the entry "30". Ordering by Createtime
                        // descending before Take makes the kept rows the newest matches.
                        list = Helper.db.ClientTask.Where(x => x.bPP == iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(this.txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
                        // A checked cek_NOClass replaces the query above with one that keeps only
                        // the type and title conditions. Tasks outside the nickname's categories
                        // then qualify, and listCatID goes unused.
                        if (cek_NOClass.Checked)
                        {
                            list = Helper.db.ClientTask.Where(x => x.bPP == iType && x.taskName.Contains(this.txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
                        }

                        // Take composes into the same query, so at most 1000 rows are fetched, the
                        // newest by Createtime.
                        list = list.Take(1000);

                        // In this loop the price range and, with cekJP checked, the title count
                        // are the tests applied to a row.
                        foreach (ClientTask item in list)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                return;
                            }
                            try
                            {
                                // OfferId holds records joined by '@', each made of fields joined by
                                // '|'; element 0 becomes normal and element 1 becomes plus. For
                                // "A|12.5|x|T@B|15|y|U", normal is [A, 12.5, x, T] and plus is [B, 15,
                                // y, U].
                                List<string> pricelist = item.OfferId.Split('@').ToList();
                                String[] normal = pricelist[0].Split('|');
                                String[] plus = pricelist[1].Split('|');
                                // The first fields decide which record's price is tested. With A
                                // and B above they differ, so normal[1] = 12.5 is used; had both
                                // begun with A, plus[1] = 15 would be used.
                                if (normal[0] != plus[0])    //代表有加价
                                {


                                    // Both bounds are inclusive: with NPrice1 = 10 and Nprice2 =
                                    // 20, prices 12.5 and 20 pass and 20.01 fails. decimal.Parse
                                    // follows the current culture, so a price it cannot read
                                    // throws, and the empty catch drops the row.
                                    if (decimal.Parse(normal[1]) >= NPrice1.Value && decimal.Parse(normal[1]) <= Nprice2.Value)
                                    {
                                        // ReportProgress hands the singleItem to the worker's
                                        // ProgressChanged handler. OfferId is passed whole, so the
                                        // receiver gets both records rather than only the price
                                        // that matched.
                                        if (!cekJP.Checked || !Helper.TitleCount_TooMany(normal[3], decimal.Parse(normal[1]), false))
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString() ,idlist = item.OfferId});
                                        }
                                    }
                                }
                                else
                                {
                                    // Equal first fields send the range check to the plus record's
                                    // price, e.g. 15 in the example above.
                                    if (decimal.Parse(plus[1]) >= NPrice1.Value && decimal.Parse(plus[1]) <= Nprice2.Value)
                                    {
                                        if (!cekJP.Checked || !Helper.TitleCount_TooMany(plus[3], decimal.Parse(plus[1]), false))
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(),idlist = item.OfferId});
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    else 
                    {
                        // Local-store counterpart of the category query, with the same type,
                        // category and title conditions applied to ClientTask_sqlite.
                        list_sqlite = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.bPP == iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(this.txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);

                        // Same override as for the central store: the category condition is
                        // dropped when cek_NOClass is checked.
                        if (cek_NOClass.Checked)
                        {
                            list_sqlite = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.bPP == iType && x.taskName.Contains(this.txtNick_ForTaskSearch.Text.Trim())).OrderByDescending(x => x.Createtime);
                        }

                        // Caps the local query at the 1000 newest matches, as for the central
                        // store.
                        list_sqlite = list_sqlite.Take(1000);

                        foreach (ClientTask_sqlite item in list_sqlite)
                        {
                            // Checked before each row, so a cancel request takes effect between
                            // rows. Rows already reported stay reported, and the method returns
                            // without sending anything more.
                            if (backgroundWorker1.CancellationPending)
                            {
                                return;
                            }

                            // Any exception inside this block drops only the current row, and the
                            // loop goes on. Examples are an unparsable price or a record with
                            // fewer than four fields.
                            try
                            {
                                // For a single-record OfferId with no '@', pricelist has one element.
                                List<string> pricelist = item.OfferId.Split('@').ToList();
                                String[] normal = pricelist[0].Split('|');
                                String[] plus = pricelist[1].Split('|');
                                // Same record choice as in the central-store loop: differing first
                                // fields mean the normal record's price is tested.
                                if (normal[0] != plus[0])    //代表有加价
                                {
                                    // The price is parsed twice, once per bound. Both parses must
                                    // succeed and both comparisons must hold.
                                    if (decimal.Parse(normal[1]) >= NPrice1.Value && decimal.Parse(normal[1]) <= Nprice2.Value)
                                    {

                                        // With cekJP checked, a row inside the price range is
                                        // reported only if Helper.TitleCount_TooMany returns
                                        // false. Its inputs are field 3 and the parsed price of
                                        // the chosen record, with a false third argument.
                                        if (cekJP.Checked)
                                        {
                                            // Field 3 of the chosen record is what gets counted,
                                            // not taskName. A record with only three fields throws
                                            // IndexOutOfRangeException here, and the catch skips
                                            // the row.
                                            if (!Helper.TitleCount_TooMany(normal[3], decimal.Parse(normal[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            // Without cekJP, every row inside the price range is
                                            // reported, even when several rows share a title.
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                                else
                                {
                                    // Range check on the plus record when the first fields match.
                                    // For plus price 15 and a range of 10 to 20, the row goes on
                                    // to the cekJP step.
                                    if (decimal.Parse(plus[1]) >= NPrice1.Value && decimal.Parse(plus[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // The title-count check uses the plus record's field 3
                                            // and price, so it stays consistent with the record
                                            // that passed the range.
                                            if (!Helper.TitleCount_TooMany(plus[3], decimal.Parse(plus[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    

                }
                else
                {
                    // Both keyword and the trimmed nickname text must occur in taskName. keyword
                    // itself is not trimmed, so " lamp" with a leading space only matches titles
                    // containing that space.
                    if (!Helper.bSqlite_server)
                    {
                        // Here OrderByDescending comes before Where. Both compose into one query,
                        // so order and the later 1000-row cap behave as in the branch without a
                        // keyword.
                        list = Helper.db.ClientTask.OrderByDescending(x => x.Createtime).Where(x => x.taskName.Contains(keyword) && (x.bPP == iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(this.txtNick_ForTaskSearch.Text.Trim())));
                        if (cek_NOClass.Checked)
                        {
                            // With cek_NOClass checked, the category test is dropped while the
                            // keyword, type and title tests remain.
                            list = Helper.db.ClientTask.OrderByDescending(x => x.Createtime).Where(x => x.taskName.Contains(keyword) && (x.bPP == iType && x.taskName.Contains(this.txtNick_ForTaskSearch.Text.Trim())));
                        }
                        // The cap is applied after the keyword filter, so up to 1000 keyword
                        // matches are read, not 1000 rows filtered afterwards.
                        list = list.Take(1000);


                        foreach (ClientTask item in list)
                        {
                            // Cancellation is polled here too, before the row's OfferId is parsed.
                            if (backgroundWorker1.CancellationPending)
                            {
                                return;
                            }
                            try
                            {
                                // Same two-record layout as above: the text before the first '@' is
                                // normal and the text after it up to any next '@' is plus.
                                List<string> pricelist = item.OfferId.Split('@').ToList();
                                String[] normal = pricelist[0].Split('|');
                                String[] plus = pricelist[1].Split('|');
                                // When the first fields differ, only the normal record's price and
                                // title field are consulted in this row.
                                if (normal[0] != plus[0])    //代表有加价
                                {
                                    // Inclusive range on normal[1]: with a range of 5 to 5, only a
                                    // price of exactly 5 passes.
                                    if (decimal.Parse(normal[1]) >= NPrice1.Value && decimal.Parse(normal[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // Reports only when the count check on normal[3] at
                                            // this price returns false.
                                            if (!Helper.TitleCount_TooMany(normal[3], decimal.Parse(normal[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            // Reported with no title-count step when cekJP is
                                            // unchecked.
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                                else
                                {
                                    // Matching first fields route the check to plus[1].
                                    if (decimal.Parse(plus[1]) >= NPrice1.Value && decimal.Parse(plus[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // Same count check, applied to plus[3] and the plus
                                            // price.
                                            if (!Helper.TitleCount_TooMany(plus[3], decimal.Parse(plus[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // Local-store version of the keyword query, with the same conditions:
                        // keyword, type, categories and trimmed nickname text in taskName.
                        list_sqlite = Helper.db_sqlite.ClientTask_sqlite.OrderByDescending(x => x.Createtime).Where(x => x.taskName.Contains(keyword) && (x.bPP == iType && (listCatID.Contains(x.color_global.ToString()) || listCatID.Contains(x.cid)) && x.taskName.Contains(this.txtNick_ForTaskSearch.Text.Trim())));
                        if (cek_NOClass.Checked)
                        {
                            // Checking cek_NOClass removes the category test here as well.
                            list_sqlite = Helper.db_sqlite.ClientTask_sqlite.OrderByDescending(x => x.Createtime).Where(x => x.taskName.Contains(keyword) && (x.bPP == iType && x.taskName.Contains(this.txtNick_ForTaskSearch.Text.Trim())));
                        }
                        // Caps the local keyword query at the 1000 newest matches.
                        list_sqlite = list_sqlite.Take(1000);


                        // Each row is read and checked in the same order as the query returns it,
                        // newest first.
                        foreach (ClientTask_sqlite item in list_sqlite)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                return;
                            }
                            try
                            {
                                // Parsing of OfferId repeats per row; nothing is cached between rows.
                                List<string> pricelist = item.OfferId.Split('@').ToList();
                                String[] normal = pricelist[0].Split('|');
                                String[] plus = pricelist[1].Split('|');
                                // Record choice by first field, as in the other loops.
                                if (normal[0] != plus[0])    //代表有加价
                                {
                                    if (decimal.Parse(normal[1]) >= NPrice1.Value && decimal.Parse(normal[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // cekJP filters on the normal record's field 3 and
                                            // price.
                                            if (!Helper.TitleCount_TooMany(normal[3], decimal.Parse(normal[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                                else
                                {
                                    // Plus-record range check for rows whose two records share
                                    // their first field.
                                    if (decimal.Parse(plus[1]) >= NPrice1.Value && decimal.Parse(plus[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // cekJP filters on the plus record's field 3 and
                                            // price.
                                            if (!Helper.TitleCount_TooMany(plus[3], decimal.Parse(plus[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }

            else
            {
                // With an empty nickname box, no category lookup or nickname title filter applies;
                // only bPP and, when given, keyword restrict the rows.
                if (keyword == "")
                {
                    if (!Helper.bSqlite_server)
                    {
                        // The type filter, newest-first order and 1000-row cap are built and
                        // enumerated inline in the foreach, so no query variable is assigned in
                        // this branch.
                        foreach (ClientTask item in Helper.db.ClientTask.Where(x => x.bPP == iType).OrderByDescending(x => x.Createtime).Take(1000))
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                return;
                            }
                            try
                            {
                                // OfferId is read from the row as fetched; each row's two records are
                                // parsed independently of the other rows.
                                List<string> pricelist = item.OfferId.Split('@').ToList();
                                String[] normal = pricelist[0].Split('|');
                                String[] plus = pricelist[1].Split('|');
                                // Differing first fields select the normal record, as in every
                                // loop of this method.
                                if (normal[0] != plus[0])    //代表有加价
                                {
                                    // For a normal price of 9.99 and a range of 10 to 20, the row
                                    // fails here and nothing is reported.
                                    if (decimal.Parse(normal[1]) >= NPrice1.Value && decimal.Parse(normal[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // Rows whose normal title field already counts as too
                                            // many at this price are skipped.
                                            if (!Helper.TitleCount_TooMany(normal[3], decimal.Parse(normal[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                                else
                                {
                                    // The plus record decides when both records start with the
                                    // same field.
                                    if (decimal.Parse(plus[1]) >= NPrice1.Value && decimal.Parse(plus[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // Same count check on the plus record's field 3 and
                                            // price.
                                            if (!Helper.TitleCount_TooMany(plus[3], decimal.Parse(plus[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // Local-store scan with only the type filter, newest first, capped at 1000
                        // rows.
                        foreach (ClientTask_sqlite item in Helper.db_sqlite.ClientTask_sqlite.Where(x => x.bPP == iType).OrderByDescending(x => x.Createtime).Take(1000))
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                return;
                            }
                            try
                            {
                                // Same split of OfferId into normal and plus records.
                                List<string> pricelist = item.OfferId.Split('@').ToList();
                                String[] normal = pricelist[0].Split('|');
                                String[] plus = pricelist[1].Split('|');
                                if (normal[0] != plus[0])    //代表有加价
                                {
                                    // Inclusive price test on the normal record.
                                    if (decimal.Parse(normal[1]) >= NPrice1.Value && decimal.Parse(normal[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // cekJP gate on the normal record.
                                            if (!Helper.TitleCount_TooMany(normal[3], decimal.Parse(normal[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                                else
                                {
                                    // Inclusive price test on the plus record.
                                    if (decimal.Parse(plus[1]) >= NPrice1.Value && decimal.Parse(plus[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // cekJP gate on the plus record.
                                            if (!Helper.TitleCount_TooMany(plus[3], decimal.Parse(plus[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }



                }
                else
                {
                    // Keyword-only search: taskName must contain keyword, and bPP must equal
                    // iType.
                    if (!Helper.bSqlite_server)
                    {
                        // OrderByDescending before Where again composes into one query; Take(1000)
                        // keeps the newest 1000 keyword matches.
                        foreach (ClientTask item in Helper.db.ClientTask.OrderByDescending(x => x.Createtime).Where(x => x.taskName.Contains(keyword) && (x.bPP == iType)).Take(1000))
                        {
                            // Polled per row, so cancellation ends this scan between rows.
                            if (backgroundWorker1.CancellationPending)
                            {
                                return;
                            }
                            try
                            {
                                List<string> pricelist = item.OfferId.Split('@').ToList();
                                String[] normal = pricelist[0].Split('|');
                                String[] plus = pricelist[1].Split('|');
                                // Record choice by first field, as above.
                                if (normal[0] != plus[0])    //代表有加价
                                {
                                    if (decimal.Parse(normal[1]) >= NPrice1.Value && decimal.Parse(normal[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // cekJP gate using the normal record's field 3 and
                                            // price.
                                            if (!Helper.TitleCount_TooMany(normal[3], decimal.Parse(normal[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                                else
                                {
                                    if (decimal.Parse(plus[1]) >= NPrice1.Value && decimal.Parse(plus[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // cekJP gate using the plus record's field 3 and
                                            // price.
                                            if (!Helper.TitleCount_TooMany(plus[3], decimal.Parse(plus[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // This query has no Take, so every matching row in the local store is read
                        // and checked, newest first.
                        foreach (ClientTask_sqlite item in Helper.db_sqlite.ClientTask_sqlite.OrderByDescending(x => x.Createtime).Where(x => x.taskName.Contains(keyword) && (x.bPP == iType)))
                        {
                            // With no cap, this check is the only way to end the loop before the
                            // last row is read.
                            if (backgroundWorker1.CancellationPending)
                            {
                                return;
                            }
                            try
                            {
                                List<string> pricelist = item.OfferId.Split('@').ToList();
                                String[] normal = pricelist[0].Split('|');
                                String[] plus = pricelist[1].Split('|');
                                // Record choice by first field, as in the other seven loops.
                                if (normal[0] != plus[0])    //代表有加价
                                {
                                    if (decimal.Parse(normal[1]) >= NPrice1.Value && decimal.Parse(normal[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // cekJP gate using the normal record.
                                            if (!Helper.TitleCount_TooMany(normal[3], decimal.Parse(normal[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                                else
                                {
                                    if (decimal.Parse(plus[1]) >= NPrice1.Value && decimal.Parse(plus[1]) <= Nprice2.Value)
                                    {
                                        if (cekJP.Checked)
                                        {
                                            // cekJP gate using the plus record.
                                            if (!Helper.TitleCount_TooMany(plus[3], decimal.Parse(plus[1]), false))
                                            {
                                                backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                            }
                                        }
                                        else
                                        {
                                            backgroundWorker1.ReportProgress(1, new singleItem { id = item.id.ToString(), title = item.taskName.ToString(), idlist = item.OfferId });
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                   
                }  
            }
        }
    }
}
