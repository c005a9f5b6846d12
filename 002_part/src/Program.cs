using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace 点我修复
{
    class Program
    {
        static void Main(string[] args)
        {
            //修复
            if (File.Exists(Application.StartupPath + "\\BigUpdate.exe"))
            {
                Process.Start(Application.StartupPath + "\\BigUpdate.exe");
            }
            else
            {
                MessageBox.Show("找不到更新软件,请重新安装软件");
            }
        }
    }
}
