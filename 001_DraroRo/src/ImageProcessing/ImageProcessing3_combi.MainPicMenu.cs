/*
 * The combined-package editor's main-product button and its picture menus. The button shows the
 * product numbered numMainProduct; the menus store the chosen picture as the shown product's
 * first or fifth main picture (strFirstImg, strFifImg), which the upload uses as its picks.
 */
using System;
using System.Windows.Forms;

namespace ImageProcessing
{
    public partial class ImageProcessing3_combi : Form
    {
        /// <summary>
        /// Shows the main product; a number beyond the grid shows nothing.
        /// </summary>
        private void button7_Click_1(object sender, EventArgs e)
        {
            iCurrentRow = numMainProduct.Value > grid_csv.Rows.Count ? -1 : (int)numMainProduct.Value - 1;
            ShowCurrentPics();
        }

        //设为第一张主图
        private void 设为第一张主图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView listView = (ListView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            if (theOne != null && listView.SelectedItems.Count > 0)
            {
                theOne.strFirstImg = listView.SelectedItems[0].Tag.ToString();
                txtFirst.Text = theOne.strFirstImg;
            }
        }

        //设为第五张主图
        private void 设为第五张主图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView listView = (ListView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            if (theOne != null && listView.SelectedItems.Count > 0)
            {
                theOne.strFifImg = listView.SelectedItems[0].Tag.ToString();
                txtFifth.Text = theOne.strFifImg;
            }
        }
    }
}
