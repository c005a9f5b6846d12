/*
 * Declares an empty partial user control and a three-string item record.
 */
using System.Windows.Forms;

namespace DraroRo.UC
{
	public partial class UC_Data : UserControl
	{
	}

	public class singleItem
	{
		public string id;
		public string title;
		public string idlist;
		public singleItem()
		{
		}
	}
}
