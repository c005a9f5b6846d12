using System.Drawing;

namespace System.Windows.Forms
{
	/// <summary>
	/// A combo box that draws each LControl.ComboBoxExItem with its image from ImageList, moved right by its indent.
	/// </summary>
	public class ComboBoxEx : ComboBox
	{
		private ImageList _ImageList;
		private bool _DisableMouseWheel;

		public ImageList ImageList
		{
			get { return _ImageList; }
			set { _ImageList = value; }
		}

		// The wheel does not change the selection while this is true.
		public bool DisableMouseWheel
		{
			get { return _DisableMouseWheel; }
			set { _DisableMouseWheel = value; }
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && e.Index < Items.Count)
			{
				object item = Items[e.Index];
				LControl.ComboBoxExItem itemEx = item as LControl.ComboBoxExItem;
				int x = e.Bounds.Left;
				if (itemEx != null)
				{
					x += itemEx.Indent;
					if (_ImageList != null && itemEx.ImageIndex >= 0 && itemEx.ImageIndex < _ImageList.Images.Count)
					{
						_ImageList.Draw(e.Graphics, x, e.Bounds.Top + (e.Bounds.Height - _ImageList.ImageSize.Height) / 2, itemEx.ImageIndex);
						x += _ImageList.ImageSize.Width + 2;
					}
				}
				TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, new Point(x, e.Bounds.Top), e.ForeColor);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (_DisableMouseWheel)
			{
				HandledMouseEventArgs he = e as HandledMouseEventArgs;
				if (he != null)
				{
					he.Handled = true;
				}
				return;
			}
			base.OnMouseWheel(e);
		}
	}
}

namespace LControl
{
	/// <summary>
	/// An entry of the path combo box: Tag holds the path that choosing the entry opens.
	/// </summary>
	public class ComboBoxExItem
	{
		public int Indent;
		public string Text;
		public string FullPath;
		public int ImageIndex;
		public object Tag;

		public ComboBoxExItem(int indent, string text, string fullPath, int imageIndex, object tag)
		{
			Indent = indent;
			Text = text;
			FullPath = fullPath;
			ImageIndex = imageIndex;
			Tag = tag;
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
