using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WelraVia
{
	/// <summary>
	/// Keeps one icon per file type in a pair of image lists (small and large icons of a list view).
	/// The icon is the one the system associates with the file; where none can be had (a missing
	/// file, or a platform without associated icons) a plain page icon, tinted by extension, is drawn.
	/// </summary>
	public class IconListManager
	{
		private readonly ImageList _smallImageList;

		private readonly ImageList _largeImageList;

		private readonly Dictionary<string, int> _extensionIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		public IconListManager(ImageList smallImageList, ImageList largeImageList)
		{
			_smallImageList = smallImageList;
			_largeImageList = largeImageList;
		}

		/// <summary>
		/// Returns the image index for the file's type, adding its icon to both lists the first time
		/// the extension is seen.
		/// </summary>
		public int AddFileIcon(string filePath)
		{
			string extension = "";
			try
			{
				extension = Path.GetExtension(filePath ?? "") ?? "";
			}
			catch (ArgumentException)
			{
			}
			int index;
			if (_extensionIndex.TryGetValue(extension, out index))
			{
				return index;
			}
			Image small = null;
			Image large = null;
			try
			{
				if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
				{
					using (Icon icon = Icon.ExtractAssociatedIcon(filePath))
					{
						if (icon != null)
						{
							small = icon.ToBitmap();
							large = icon.ToBitmap();
						}
					}
				}
			}
			catch (Exception)
			{
				small = null;
				large = null;
			}
			if (small == null)
			{
				small = DrawPageIcon(_smallImageList.ImageSize, extension);
				large = DrawPageIcon(_largeImageList.ImageSize, extension);
			}
			index = _smallImageList.Images.Count;
			_smallImageList.Images.Add(small);
			_largeImageList.Images.Add(large);
			_extensionIndex[extension] = index;
			return index;
		}

		/// <summary>
		/// A white page with a folded corner and a coloured band whose colour follows the extension.
		/// </summary>
		private static Bitmap DrawPageIcon(Size size, string extension)
		{
			int width = Math.Max(size.Width, 8);
			int height = Math.Max(size.Height, 8);
			Bitmap bitmap = new Bitmap(width, height);
			int hash = 0;
			foreach (char c in extension.ToLowerInvariant())
			{
				hash = hash * 31 + c;
			}
			Color band = Color.FromArgb(255, 60 + (hash & 0x7F), 60 + ((hash >> 7) & 0x7F), 60 + ((hash >> 14) & 0x7F));
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.Transparent);
				int left = width / 8;
				int right = width - 1 - width / 8;
				int fold = width / 4;
				Point[] page =
				{
					new Point(left, 0), new Point(right - fold, 0), new Point(right, fold),
					new Point(right, height - 1), new Point(left, height - 1),
				};
				graphics.FillPolygon(Brushes.White, page);
				using (Brush brush = new SolidBrush(band))
				{
					graphics.FillRectangle(brush, left + 1, height / 2, right - left - 1, height / 4);
				}
				graphics.DrawPolygon(Pens.Gray, page);
				graphics.DrawLine(Pens.Gray, right - fold, 0, right - fold, fold);
				graphics.DrawLine(Pens.Gray, right - fold, fold, right, fold);
			}
			return bitmap;
		}
	}
}
