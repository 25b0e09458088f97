// Stands in for WPF's PresentationCore under Mono, which has no WPF: a bitmap holding its pixels as 32-bit premultiplied BGRA.
using System;
using System.Runtime.InteropServices;

namespace System.Windows.Media.Imaging
{
	public class BitmapSource
	{
		internal readonly byte[] pixels;
		private readonly int width;
		private readonly int height;

		internal BitmapSource(byte[] pixels, int width, int height)
		{
			this.pixels = pixels;
			this.width = width;
			this.height = height;
		}

		public int PixelWidth
		{
			get { return width; }
		}

		public int PixelHeight
		{
			get { return height; }
		}

		/// <summary>
		/// This stub always reports Pbgra32, whatever pixels the bitmap holds, unlike WPF, where
		/// Format gives the bitmap's actual pixel format.
		/// </summary>
		public virtual System.Windows.Media.PixelFormat Format
		{
			get { return System.Windows.Media.PixelFormats.Pbgra32; }
		}

		public void CopyPixels(Int32Rect sourceRect, IntPtr buffer, int bufferSize, int stride)
		{
			if (sourceRect.IsEmpty)
				sourceRect = new Int32Rect(0, 0, width, height);
			int rowBytes = sourceRect.Width * 4;
			if (sourceRect.Height > 0 && (long)stride * (sourceRect.Height - 1) + rowBytes > bufferSize)
				throw new ArgumentException("Buffer size is not sufficient.", "bufferSize");
			for (int row = 0; row < sourceRect.Height; row++)
				Marshal.Copy(pixels, ((sourceRect.Y + row) * width + sourceRect.X) * 4, buffer + row * stride, rowBytes);
		}
	}

	public class BitmapSizeOptions
	{
		private BitmapSizeOptions()
		{
		}

		public static BitmapSizeOptions FromEmptyOptions()
		{
			return new BitmapSizeOptions();
		}
	}
}
