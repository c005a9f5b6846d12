/*
 * The program class. Main starts the main window; a start argument naming FormData, FormData2,
 * UC_Data or UC_UploadLB opens that window over it (nothing in the program opens them otherwise).
 * Join glues a list into one string with a separator; the code calls it both as
 * Program.Join(list, sep) and as the extension list.Join(sep).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DraroRo.UC;

namespace DraroRo
{
    public static partial class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm main = new MainForm();
            if (args.Length > 0)
                main.Shown += (s, e) => OpenWindow(args[0]);
            Application.Run(main);
        }

        static void OpenWindow(string name)
        {
            if (name == "FormData") new FormData().Show();
            else if (name == "FormData2") new FormData2().Show();
            else if (name == "UC_Data") Host(new UC_Data(), name);
            else if (name == "UC_UploadLB") Host(new UC_UploadLB(), name);
        }

        // A user control shown in a plain window of its own size.
        static void Host(UserControl control, string name)
        {
            Form form = new Form { Text = name, ClientSize = control.Size };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
        }

        /// <summary>
        /// Joins the entries in list order with separator between them, e.g. a, b, c with "," gives
        /// "a,b,c". An empty list gives an empty string.
        /// </summary>
        public static string Join<T>(this IEnumerable<T> list, string separator)
        {
            return string.Join(separator, list);
        }
    }
}
