// Stands in for WPF's PresentationCore under Mono, which has no WPF: makes a BitmapSource from a GDI+ bitmap handle.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;

namespace System.Windows.Interop
{
	public static class Imaging
	{
		// Empty size options only: the pixels keep the bitmap's size. The handle stays the caller's to free.
		public static BitmapSource CreateBitmapSourceFromHBitmap(IntPtr bitmap, IntPtr palette, Int32Rect sourceRect, BitmapSizeOptions sizeOptions)
		{
			using (Bitmap bmp = Image.FromHbitmap(bitmap, palette))
			{
				Rectangle rect = sourceRect.IsEmpty ? new Rectangle(0, 0, bmp.Width, bmp.Height)
					: new Rectangle(sourceRect.X, sourceRect.Y, sourceRect.Width, sourceRect.Height);
				BitmapData data = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
				try
				{
					byte[] pixels = new byte[rect.Width * rect.Height * 4];
					for (int row = 0; row < rect.Height; row++)
						Marshal.Copy(data.Scan0 + row * data.Stride, pixels, row * rect.Width * 4, rect.Width * 4);
					return new BitmapSource(pixels, rect.Width, rect.Height);
				}
				finally
				{
					bmp.UnlockBits(data);
				}
			}
		}
	}
}
