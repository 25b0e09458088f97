// Example of the CALTALOR library: initialises it, opens the sample data source (made by stubs/NatQUAVENIA/build.sh)
// and runs the jobs on start-up, data sources, catalogue, ortho imagery, discrete (oblique) images, transforms and
// measurements, printing their results.
// Usage: mono CaltalorExample.exe [SOURCE_FOLDER]   (default: stubs/NatQUAVENIA/bin/sample under the current folder)
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CALTALOR;

namespace CaltalorExample
{
    class Program
    {
        class AttributePrinter : BAttributesReceiver
        {
            void Print(string name, string values) { Console.WriteLine("    " + name + " = " + values); }
            public override void SetAttribute(string varname, bool[] value) { Print(varname, string.Join(";", value)); }
            public override void SetAttribute(string varname, byte[] value) { Print(varname, string.Join(";", value)); }
            public override void SetAttribute(string varname, int[] value) { Print(varname, string.Join(";", value)); }
            public override void SetAttribute(string varname, double[] value) { Print(varname, string.Join(";", value)); }
            public override void SetAttribute(string varname, string[] value) { Print(varname, string.Join(";", value)); }
        }

        static string Size(Bitmap bitmap)
        {
            return bitmap == null ? "none" : bitmap.Width + "x" + bitmap.Height;
        }

        static int Main(string[] args)
        {
            string source = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine("stubs", "NatQUAVENIA", "bin", "sample"));

            Console.WriteLine("Version: " + QUAVENIA.GetCurrentVersion());
            Console.WriteLine("Initialize: " + QUAVENIA.Initialize(10240, 102400, Path.Combine(Path.GetTempPath(), "caltalor-cache")));
            Console.WriteLine("Machine ID: " + QUAVENIA.GetMachineID() + ", domain: '" + QUAVENIA.GetDomainName() + "'");

            using (BDataLoader loader = QUAVENIA.CreateNewDataLoader())
            {
                loader.DataSourceUpdated += (sender, e) => Console.WriteLine("DataSourceUpdated: " + e.Action + " " + e.Name);
                BLerror err = loader.AddDataSource(0, source);
                Console.WriteLine("AddDataSource: " + err);
                if (err != BLerror.BL_SUCCESS)
                    return 1;
                List<string> sources;
                loader.GetDataSources(out sources);
                Console.WriteLine("Data sources: " + string.Join(", ", sources));
                Console.WriteLine("Default position: lat " + loader.DefaultLatitude + ", lon " + loader.DefaultLongitude);

                AvailableData[] layers;
                Console.WriteLine("GetAvailableData: " + loader.GetAvailableData(out layers, BLdatatype.BL_DATA_ANY));
                foreach (AvailableData layer in layers)
                    Console.WriteLine("  layer: " + layer.Layer);
                Console.WriteLine("GetDataInformation(town):");
                Console.WriteLine("  -> " + loader.GetDataInformation(new AttributePrinter(), BLdatatype.BL_DATA_MOSSAIC_BASE_IMAGERY, "town", BLorientation.BL_ORIENTATION_ANY));

                Bitmap bitmap;
                err = loader.LoadOrthoBaseLayer(out bitmap, "0", "town");
                Console.WriteLine("LoadOrthoBaseLayer(0, town): " + err + ", bitmap " + Size(bitmap));
                err = loader.LoadOrthoOverlay(out bitmap, "", "streets");
                Console.WriteLine("LoadOrthoOverlay(streets): " + err + ", bitmap " + Size(bitmap));
                err = loader.LoadOrthoArea(out bitmap, 430100, 4581100, 430300, 4581200, "EPSG:32631", 200, 100, BLorientation.BL_ORIENTATION_ANY);
                Console.WriteLine("LoadOrthoArea: " + err + ", bitmap " + Size(bitmap));
                err = loader.LoadDiscreteImageArea(out bitmap, 430256, 4581256, null, 160, 120, 1);
                Console.WriteLine("LoadDiscreteImageArea: " + err + ", bitmap " + Size(bitmap));

                BDiscreteImage image;
                err = loader.FindDiscreteImage(out image, 430256, 4581300, BLorientation.BL_ORIENTATION_NORTH);
                Console.WriteLine("FindDiscreteImage: " + err);
                if (err != BLerror.BL_SUCCESS)
                    return 1;
                using (image)
                {
                    Console.WriteLine("  id " + image.ID + ", orientation " + (char)image.Orientation + ", date " + image.Date + ", " + image.ImageCols + "x" + image.ImageRows + " pixels");
                    Console.WriteLine("  corners UL " + image.ULx + " " + image.ULy + ", UR " + image.URx + " " + image.URy + ", LR " + image.LRx + " " + image.LRy + ", LL " + image.LLx + " " + image.LLy);
                    Console.WriteLine("  selected pixel " + image.SelectedPixelX.ToString("F1") + " " + image.SelectedPixelY.ToString("F1"));
                    List<BDiscreteImage> all = new List<BDiscreteImage>();
                    loader.FindDiscreteImages(all, 430256, 4581300);
                    Console.WriteLine("FindDiscreteImages: " + all.Count + " images");
                    all.Clear();
                    loader.FindDiscreteImagesByExtent(all, 430000, 4581000, 430100, 4581100);
                    Console.WriteLine("FindDiscreteImagesByExtent: " + all.Count + " images");

                    err = image.LoadImageTile(out bitmap, 1, 1, 1);
                    Console.WriteLine("LoadImageTile(1, 1, 1): " + err + ", bitmap " + Size(bitmap));
                    err = image.LoadThumbnail(out bitmap);
                    Console.WriteLine("LoadThumbnail: " + err + ", bitmap " + Size(bitmap));
                    err = image.LoadImageArea(out bitmap, 430256, 4581256, null, 100, 80, 1, null);
                    Console.WriteLine("LoadImageArea: " + err + ", bitmap " + Size(bitmap));

                    double[] point = { 256, 192 };
                    err = image.TransformPoints(point, BDiscreteImage.BLtransformationDirection.BL_TO_WORLD, null);
                    Console.WriteLine("TransformPoints pixel 256 192 -> world: " + err + ", " + point[0].ToString("F3") + " " + point[1].ToString("F3"));
                    err = image.TransformPoints(point, BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE, null);
                    Console.WriteLine("TransformPoints world -> pixel: " + err + ", " + point[0].ToString("F3") + " " + point[1].ToString("F3"));

                    double value;
                    err = image.CalculateLength(out value, new double[] { 100, 300, 400, 300 });
                    Console.WriteLine("CalculateLength (100 300)-(400 300): " + err + ", " + value.ToString("F2") + " m");
                    err = image.CalculateArea(out value, new double[] { 100, 100, 400, 100, 400, 300, 100, 300 });
                    Console.WriteLine("CalculateArea: " + err + ", " + value.ToString("F1") + " m2");
                    err = image.CalculateBearing(out value, 100, 300, 400, 300);
                    Console.WriteLine("CalculateBearing (100 300)-(400 300): " + err + ", " + value.ToString("F1") + " deg");
                    err = image.CalculateElevation(out value, 256, 192);
                    Console.WriteLine("CalculateElevation: " + err + ", " + value.ToString("F1") + " m");
                    err = image.CalculateHeight(out value, 256, 192, 256, 160);
                    Console.WriteLine("CalculateHeight (256 192)-(256 160): " + err + ", " + value.ToString("F2") + " m");
                    double[] profile;
                    err = image.CalculateGroundLength(out value, out profile, 100, 300, 400, 300);
                    Console.WriteLine("CalculateGroundLength: " + err + ", " + value.ToString("F2") + " m over " + profile.Length / 2 + " points");
                }
                loader.RemoveDataSource(source);
            }
            Console.WriteLine("Release: " + QUAVENIA.Release());
            return 0;
        }
    }
}
