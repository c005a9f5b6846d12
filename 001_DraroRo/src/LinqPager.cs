/*
 * Shows an IQueryable one page at a time in a DataGridView. The setters store the grid, source,
 * filter, sort key and page size. Init builds the navigation strip once, and Get(n) counts
 * matches, updates the label and buttons, then binds one ordered page. Grid, DataSource, Where,
 * Order and Init must all be set up before Get is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Drawing;

class LinqPager<T, TOrderKey>
{
    DataGridView grid;
    public DataGridView Grid { set { grid = value; } }
    IQueryable<T> ds;
    public IQueryable<T> DataSource { set { ds = value; } }
    Expression<Func<T, Boolean>> where;
    public Expression<Func<T, Boolean>> Where { set { where = value; } }
    bool orderAsc = true;
    public bool OrderAsc { set { orderAsc = value; } }
    Expression<Func<T, TOrderKey>> order;
    public Expression<Func<T, TOrderKey>> Order { set { order = value; } }
    int size = 20;
    public int PageSize { set { size = value; } }
    int recordcount;
    int pagecount;
    int pageindex = 1;
    /// <summary>
    /// Each pager keeps its own navigation controls.
    /// </summary>
    Button first;
    Button prev;
    Button next;
    Button last;
    Label label;

    public LinqPager<T, TOrderKey> Init(FlowLayoutPanel pp)
    {
        // Builds this pager's strip once, in place of whatever strip the panel held, so calling
        // Init again adds no duplicates and the click handlers are bound to this instance.
        if (first == null)
        {
            pp.Controls.Clear();
            first = new Button { Text = "《", Width = 30, Margin = new Padding(0) };
            prev = new Button { Text = "〈", Width = 30, Margin = new Padding(0) };
            // Tag holds the format for record count, current page and page count, which Get fills
            // in.
            label = new Label { Tag = "共{0}条数据，当前显示{1}/{2}页", TextAlign = ContentAlignment.MiddleCenter, Margin = new Padding(5, 1, 5, 0) };
            next = new Button { Text = "〉", Width = 30, Margin = new Padding(0) };
            last = new Button { Text = "》", Width = 30, Margin = new Padding(0) };
            pp.Controls.AddRange(new Control[] {first,prev,label,next,last });
            first.Click += (b, c) => Get(1);
            prev.Click += (b, c) => Get(pageindex - 1);
            next.Click += (b, c) => Get(pageindex + 1);
            last.Click += (b, c) => Get(pagecount);
        }

        return this;
    }
    public void Get(int pageIndex)
    {
        recordcount = ds.Count(where);
        // Decimal division rounds up. For example, 45 records at size 20 gives 2.25, which becomes
        // 3 pages, and 0 records gives 0 pages.
        pagecount = (int)Math.Ceiling((decimal)recordcount / size);
        pageindex = pageIndex;
        label.Text = recordcount == 0 ? "没有符合查找条件的记录" :
            string.Format(label.Tag.ToString(), recordcount, pageindex, pagecount);
        label.Width = label.PreferredSize.Width;
        // For a single page, or for zero records, both button pairs end up disabled.
        first.Enabled = prev.Enabled = pageindex > 1;
        last.Enabled = next.Enabled = pageindex < pagecount;

        var data = ds.Where(where);
        data = orderAsc ? data.OrderBy(order) : data.OrderByDescending(order);
        // Page 3 at size 20 skips 40 rows and takes 20. Filter, order, skip and take are all
        // composed on the IQueryable itself.
        grid.DataSource=data.Skip((pageindex - 1) * size).Take(size);
    }
}
