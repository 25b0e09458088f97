// An exception thrown in a receiver callback reaches the caller as a pending exception, without leaving the native
// stand-in's lock held: a data source of its own whose "gray" ortho layer has 2 values a pixel (the bitmap receiver
// throws on it) beside a good "rgb" one; and a grayscale layer, 1 value a pixel, which fills the whole bitmap.
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using CALTALOR;
using Xunit;

namespace NatQUAVENIA.Tests
{
    public class ReceiverExceptionTests
    {
        static void Layer(string source, string name, string header, int depth, byte value = 0)
        {
            string dir = Path.Combine(source, "ortho", name);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "layer.ini"), "extent=430000;4581000;430016;4581016\n");
            using (FileStream f = File.Create(Path.Combine(dir, "mosaic.ppm")))
            {
                byte[] head = System.Text.Encoding.ASCII.GetBytes(header);
                f.Write(head, 0, head.Length);
                for (int i = 0; i < 16 * 16 * depth; i++)
                    f.WriteByte(value);
            }
        }

        [Fact]
        public void ThrowingReceiverReachesCallerAndNativeCallsGoOn()
        {
            string source = Path.Combine(Path.GetTempPath(), "caltalor-gray-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "source.ini"), "name=Gray\ncrs=EPSG:32631\n");
            Layer(source, "gray", "P7\nWIDTH 16\nHEIGHT 16\nDEPTH 2\nMAXVAL 255\nENDHDR\n", 2);
            Layer(source, "rgb", "P6\n16 16\n255\n", 3);
            Assert.Equal(BLerror.BL_SUCCESS, QUAVENIA.Initialize(1024, 10240, Path.GetTempPath()));
            using (BDataLoader loader = QUAVENIA.CreateNewDataLoader())
            {
                Assert.Equal(BLerror.BL_SUCCESS, loader.AddDataSource(0, source));
                Bitmap bitmap;
                Assert.Throws<ArgumentException>(() => loader.LoadOrthoBaseLayer(out bitmap, "", "gray"));
                // another thread's call waits on the native lock: it must have been released
                Task<BLerror> other = Task.Run(() => loader.LoadOrthoBaseLayer(out bitmap, "", "rgb"));
                Assert.True(other.Wait(10000));
                Assert.Equal(BLerror.BL_SUCCESS, other.Result);
            }
            Directory.Delete(source, true);
        }

        [Fact]
        public void AGrayscaleOrthoLayerFillsTheWholeBitmapWithItsGrey()
        {
            string source = Path.Combine(Path.GetTempPath(), "caltalor-grey-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "source.ini"), "name=Grey\ncrs=EPSG:32631\n");
            Layer(source, "grey", "P7\nWIDTH 16\nHEIGHT 16\nDEPTH 1\nMAXVAL 255\nENDHDR\n", 1, 200);
            Assert.Equal(BLerror.BL_SUCCESS, QUAVENIA.Initialize(1024, 10240, Path.GetTempPath()));
            using (BDataLoader loader = QUAVENIA.CreateNewDataLoader())
            {
                Assert.Equal(BLerror.BL_SUCCESS, loader.AddDataSource(0, source));
                Bitmap bitmap;
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadOrthoBaseLayer(out bitmap, "", "grey"));
                Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1).ToArgb());
            }
            Directory.Delete(source, true);
        }
    }
}
