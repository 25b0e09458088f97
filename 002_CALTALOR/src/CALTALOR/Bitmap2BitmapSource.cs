/*
 * Converts images between GDI+ Bitmap and WPF BitmapSource in both directions through two
 * independent static methods that share no state. One path goes through a temporary GDI bitmap
 * handle that is always released. The other path copies raw pixels into a locked GDI+ buffer after
 * first bringing the source into a matching 32-bit premultiplied layout.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CALTALOR
{
	public class Bitmap2BitmapSource
	{
		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool DeleteObject(IntPtr hObject);
		public static System.Windows.Media.Imaging.BitmapSource GetBitmapSource(System.Drawing.Bitmap bitmap)
		{
			// GetHbitmap allocates a GDI object that the managed Bitmap does not track, so the
			// finally block deletes it whether or not the WPF conversion throws.
			IntPtr hBitmap = bitmap.GetHbitmap();
			try
			{
				System.Windows.Media.Imaging.BitmapSource returnSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
					hBitmap,
					IntPtr.Zero, 
					Int32Rect.Empty,
					System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
				return returnSource;
			}
			finally
			{
				DeleteObject(hBitmap);
			}
		}

		public static Bitmap GetBitmap(BitmapSource source)
		{
			// Pbgra32 and Format32bppPArgb store the same four premultiplied bytes per pixel, so a
			// straight byte copy below is valid only after this conversion.
			if (source.Format != PixelFormats.Pbgra32)
				source = new FormatConvertedBitmap(source, PixelFormats.Pbgra32, null, 0);
			Bitmap bmp = new Bitmap(source.PixelWidth, source.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			System.Drawing.Imaging.BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size),
				System.Drawing.Imaging.ImageLockMode.WriteOnly,
				System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			// Int32Rect.Empty copies the whole image, and the GDI+ stride is reused so row padding
			// matches; for example, 10×5 pixels gives a stride of 40 and a buffer of 200 bytes.
			source.CopyPixels(System.Windows.Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
			bmp.UnlockBits(data);
			return bmp;
		}
	}
}
