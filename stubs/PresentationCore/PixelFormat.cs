// Stands in for WPF's PresentationCore under Mono: the one pixel format its bitmaps hold (32-bit premultiplied BGRA),
// and the format conversion CALTALOR asks for, which here keeps the pixels as they are.
using System.Windows.Media.Imaging;

namespace System.Windows.Media
{
	public struct PixelFormat
	{
		private readonly int bitsPerPixel;

		internal PixelFormat(int bitsPerPixel)
		{
			this.bitsPerPixel = bitsPerPixel;
		}

		public static bool operator ==(PixelFormat left, PixelFormat right) { return left.bitsPerPixel == right.bitsPerPixel; }
		public static bool operator !=(PixelFormat left, PixelFormat right) { return !(left == right); }
		public override bool Equals(object obj) { return obj is PixelFormat && this == (PixelFormat)obj; }
		public override int GetHashCode() { return bitsPerPixel; }
	}

	public static class PixelFormats
	{
		public static PixelFormat Pbgra32 { get { return new PixelFormat(32); } }
	}
}

namespace System.Windows.Media.Imaging
{
	public sealed class BitmapPalette
	{
	}

	public class FormatConvertedBitmap : BitmapSource
	{
		public FormatConvertedBitmap(BitmapSource source, PixelFormat destinationFormat, BitmapPalette destinationPalette, double alphaThreshold)
			: base(source.pixels, source.PixelWidth, source.PixelHeight)
		{
		}
	}
}
