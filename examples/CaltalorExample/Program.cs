// Example of the CALTALOR library: initialises it, opens the sample data source (made by stubs/NatQUAVENIA/build.sh)
// and runs the jobs on start-up, licences, proxy and events, data sources, catalogue, ortho imagery, discrete (oblique)
// images, transforms, measurements, terrain, LiDAR, 3D models and geocoding, printing their results.
// Usage: mono CaltalorExample.exe [SOURCE_FOLDER]   (default: stubs/NatQUAVENIA/bin/sample under the current folder)
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CALTALOR;

namespace CaltalorExample
{
    /// <summary>
    /// Main runs every job through one data loader in a fixed order and prints each result code.
    /// The receiver classes below collect what the library hands back so that Main can print
    /// counts.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Attributes arrive as arrays by name, and each one is printed as one line with its values
        /// joined by ";". For example, "size" with {1, 2} prints "    size = 1;2".
        /// </summary>
        class AttributePrinter : BAttributesReceiver
        {
            void Print(string name, string values) { Console.WriteLine("    " + name + " = " + values); }
            public override void SetAttribute(string varname, bool[] value) { Print(varname, string.Join(";", value)); }
            public override void SetAttribute(string varname, byte[] value) { Print(varname, string.Join(";", value)); }
            public override void SetAttribute(string varname, int[] value) { Print(varname, string.Join(";", value)); }
            public override void SetAttribute(string varname, double[] value) { Print(varname, string.Join(";", value)); }
            public override void SetAttribute(string varname, string[] value) { Print(varname, string.Join(";", value)); }
        }

        /// <summary>
        /// Each proxy question is logged and answered with a fixed value: a host and port for the
        /// server, and a fixed Basic string for any scheme and realm.
        /// </summary>
        class ProxyPrinter : BProxySettings
        {
            public override string GetProxyServer() { Console.WriteLine("  proxy server asked"); return "proxy.example.com:3128"; }
            public override string GetProxyAuthorization(BLAuthenticationScheme scheme, string realm) { Console.WriteLine("  proxy authorization asked: " + scheme + ", realm " + realm); return "Basic ZXhhbXBsZTpleGFtcGxl"; }
        }

        /// <summary>
        /// GetWritableDTMRow hands back the same Row array every time, so each row overwrites the
        /// last and no heights are kept. Rows counts ProcessDTMRow calls, which gives LoadDTM's row
        /// count.
        /// </summary>
        class Grid : BDTMGrid
        {
            public int Resolution, Covering, Rows;
            public int[] Row;
            public override void Initialize(int resolution, int dtmCovering) { Resolution = resolution; Covering = dtmCovering; Row = new int[resolution]; }
            public override int[] GetWritableDTMRow() { return Row; }
            public override void ProcessDTMRow() { Rows++; }
        }

        /// <summary>
        /// Every point the library adds is kept in order, so Main can count the points and print
        /// their fields.
        /// </summary>
        class PointList : BLiDAR
        {
            public List<BLiDARPoint> Points = new List<BLiDARPoint>();
            public override void AddLiDARPoint(BLiDARPoint point) { Points.Add(point); }
        }

        /// <summary>
        /// Only the vertex count is kept, and all attributes are dropped.
        /// GetWritableVertexesIndexes returns a new array of that size on each call, so indexes
        /// written into it are not kept.
        /// </summary>
        class Shape : BShape
        {
            public int Indices;
            public override void Initialize(PrilaZoShape.BLshapetype shapeType, int vertexCount, byte[] colorComponents) { Indices = vertexCount; }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, bool[] value) { }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, byte[] value) { }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, int[] value) { }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, double[] value) { }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, string[] value) { }
            public override int[] GetWritableVertexesIndexes() { return new int[Indices]; }
        }

        /// <summary>
        /// The shape count and the texture loader are kept so that Main can load the texture after
        /// LoadModel. Each GetWritableShape returns a new Shape that nothing holds.
        /// </summary>
        class Mesh : BMesh
        {
            public BTextureLoader Texture;
            public int Shapes;
            public override void Initialize(int shapesCount, BTextureLoader textureLoader) { Shapes = shapesCount; Texture = textureLoader; }
            public override BShape GetWritableShape() { return new Shape(); }
            public override void ProcessShape() { }
        }

        /// <summary>
        /// Counts are kept from Initialize, and string attributes are joined with ", " into
        /// Buildings, where the last string attribute wins. The vertex and texture-coordinate
        /// arrays are sized 3 and 2 ints per vertex, so 4 vertices give 12 and 8. Each
        /// GetWritableMesh adds to MeshList so that Main can list the meshes afterwards.
        /// </summary>
        class Model : BModel
        {
            public int Meshes, Vertices;
            public string Buildings;
            public List<Mesh> MeshList = new List<Mesh>();
            public override void Initialize(int meshesCount, int vertexCount, double[] vertexOffset) { Meshes = meshesCount; Vertices = vertexCount; }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, bool[] value) { }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, byte[] value) { }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, int[] value) { }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, double[] value) { }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, string[] value) { Buildings = string.Join(", ", value); }
            public override int[] GetWritableVertexArray() { return new int[3 * Vertices]; }
            public override void ProcessVertexArray() { }
            public override int[] GetWritableTexCoordsArray() { return new int[2 * Vertices]; }
            public override void ProcessTexCoordsArray() { }
            public override BMesh GetWritableMesh() { MeshList.Add(new Mesh()); return MeshList.Last(); }
            public override void ProcessMesh() { }
        }

        /// <summary>
        /// The result is "none" for a null bitmap, or else width x height, such as "200x100".
        /// </summary>
        static string Size(Bitmap bitmap)
        {
            return bitmap == null ? "none" : bitmap.Width + "x" + bitmap.Height;
        }

        static int Main(string[] args)
        {
            // The first argument is the source folder when given; otherwise the relative sample
            // path is used. GetFullPath resolves either against the current folder.
            string source = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine("stubs", "NatQUAVENIA", "bin", "sample"));

            Console.WriteLine("Version: " + QUAVENIA.GetCurrentVersion());
            // The two numbers and a cache folder under the temporary folder are passed as given,
            // and the result of Initialize is printed.
            Console.WriteLine("Initialize: " + QUAVENIA.Initialize(10240, 102400, Path.Combine(Path.GetTempPath(), "caltalor-cache")));
            Console.WriteLine("Machine ID: " + QUAVENIA.GetMachineID() + ", domain: '" + QUAVENIA.GetDomainName() + "'");
            Console.WriteLine("AddLicenseFile(sample.lic):");
            // The license file is read from the source folder, and its attributes are printed
            // through AttributePrinter.
            Console.WriteLine("  -> " + QUAVENIA.AddLicenseFile(Path.Combine(source, "sample.lic"), new AttributePrinter()));
            // A null license prints "none". The concatenation is evaluated left to right, so
            // GetLicense is read before ClearAllLicenses clears the licenses.
            Console.WriteLine("GetLicense(0): " + (QUAVENIA.GetLicense(0) ?? "none") + ", ClearAllLicenses: " + QUAVENIA.ClearAllLicenses());
            // Only the first line of each event message is printed. The printer is attached before
            // the proxy settings and the data sources, so their events show, and it is detached
            // after the second source.
            BEventViewer.NotifyEvent = (type, code, message) => Console.WriteLine("  event " + type + " " + code + ": " + message.Split('\n')[0]);
            Console.WriteLine("SetProxySettings: " + QUAVENIA.SetProxySettings(new ProxyPrinter()));

            // The using block disposes the loader before Release is called at the end.
            using (BDataLoader loader = QUAVENIA.CreateNewDataLoader())
            {
                loader.DataSourceUpdated += (sender, e) => Console.WriteLine("DataSourceUpdated: " + e.Action + " " + e.Name);
                BLerror err = loader.AddDataSource(0, source);
                Console.WriteLine("AddDataSource: " + err);
                // The remaining jobs read this source, so the run stops with exit code 1 when it
                // fails to load.
                if (err != BLerror.BL_SUCCESS)
                    return 1;
                List<string> sources;
                loader.GetDataSources(out sources);
                Console.WriteLine("Data sources: " + string.Join(", ", sources));
                Console.WriteLine("Default position: lat " + loader.DefaultLatitude + ", lon " + loader.DefaultLongitude);
                Console.WriteLine("AddDataSource(http://imagery.example.com/town):");
                // A second, remote source is added under index 1. Its result is printed but not
                // checked, so a failure here does not stop the run.
                Console.WriteLine("  -> " + loader.AddDataSource(1, "http://imagery.example.com/town"));
                BEventViewer.NotifyEvent = null;

                AvailableData[] layers;
                // BL_DATA_ANY asks for every kind of data, and each layer name is printed.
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
                // The box runs 200 units east and 100 north in EPSG:32631, a UTM zone on WGS 84.
                // This matches the 200x100 bitmap requested, which gives one pixel per metre.
                err = loader.LoadOrthoArea(out bitmap, 430100, 4581100, 430300, 4581200, "EPSG:32631", 200, 100, BLorientation.BL_ORIENTATION_ANY);
                Console.WriteLine("LoadOrthoArea: " + err + ", bitmap " + Size(bitmap));
                err = loader.LoadDiscreteImageArea(out bitmap, 430256, 4581256, null, 160, 120, 1);
                Console.WriteLine("LoadDiscreteImageArea: " + err + ", bitmap " + Size(bitmap));

                BDiscreteImage image;
                // The following block uses the image, so the run stops with exit code 1 when none
                // is found.
                err = loader.FindDiscreteImage(out image, 430256, 4581300, BLorientation.BL_ORIENTATION_NORTH);
                Console.WriteLine("FindDiscreteImage: " + err);
                if (err != BLerror.BL_SUCCESS)
                    return 1;
                // The using block disposes the image when the block ends, before the terrain jobs
                // run.
                using (image)
                {
                    // Orientation is cast to char for printing.
                    Console.WriteLine("  id " + image.ID + ", orientation " + (char)image.Orientation + ", date " + image.Date + ", " + image.ImageCols + "x" + image.ImageRows + " pixels");
                    Console.WriteLine("  corners UL " + image.ULx + " " + image.ULy + ", UR " + image.URx + " " + image.URy + ", LR " + image.LRx + " " + image.LRy + ", LL " + image.LLx + " " + image.LLy);
                    Console.WriteLine("  selected pixel " + image.SelectedPixelX.ToString("F1") + " " + image.SelectedPixelY.ToString("F1"));
                    // The same list is filled by both searches, so it is cleared in between to
                    // keep the two counts apart.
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

                    // TransformPoints overwrites the x and y pair in place. The second call
                    // therefore turns the world result back into pixels and prints the round trip.
                    double[] point = { 256, 192 };
                    err = image.TransformPoints(point, BDiscreteImage.BLtransformationDirection.BL_TO_WORLD, null);
                    Console.WriteLine("TransformPoints pixel 256 192 -> world: " + err + ", " + point[0].ToString("F3") + " " + point[1].ToString("F3"));
                    err = image.TransformPoints(point, BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE, null);
                    Console.WriteLine("TransformPoints world -> pixel: " + err + ", " + point[0].ToString("F3") + " " + point[1].ToString("F3"));

                    double value;
                    // The points are flat x and y pairs: a horizontal segment 300 pixels long, and
                    // then a 300 by 200 pixel rectangle for the area.
                    err = image.CalculateLength(out value, new double[] { 100, 300, 400, 300 });
                    Console.WriteLine("CalculateLength (100 300)-(400 300): " + err + ", " + value.ToString("F2") + " m");
                    err = image.CalculateArea(out value, new double[] { 100, 100, 400, 100, 400, 300, 100, 300 });
                    Console.WriteLine("CalculateArea: " + err + ", " + value.ToString("F1") + " m2");
                    err = image.CalculateBearing(out value, 100, 300, 400, 300);
                    Console.WriteLine("CalculateBearing (100 300)-(400 300): " + err + ", " + value.ToString("F1") + " deg");
                    err = image.CalculateElevation(out value, 256, 192);
                    Console.WriteLine("CalculateElevation: " + err + ", " + value.ToString("F1") + " m");
                    // The two pixels share column 256 and are 32 rows apart.
                    err = image.CalculateHeight(out value, 256, 192, 256, 160);
                    Console.WriteLine("CalculateHeight (256 192)-(256 160): " + err + ", " + value.ToString("F2") + " m");
                    double[] profile;
                    // The profile holds flat x and y pairs, so its point count is Length / 2. For
                    // example, 10 doubles give 5 points.
                    err = image.CalculateGroundLength(out value, out profile, 100, 300, 400, 300);
                    Console.WriteLine("CalculateGroundLength: " + err + ", " + value.ToString("F2") + " m over " + profile.Length / 2 + " points");
                }

                Grid grid = new Grid();
                // LoadDTM fills the Grid through its callbacks, and the printed numbers come from
                // Initialize and the row count.
                err = loader.LoadDTM(grid, "", "terrain");
                Console.WriteLine("LoadDTM(terrain): " + err + ", " + grid.Rows + " rows of " + grid.Resolution + " heights over " + grid.Covering + " m");
                double elevation, groundLength;
                double[] groundProfile;
                err = loader.CalculateElevation(out elevation, 430224, 4581288);
                Console.WriteLine("CalculateElevation (430224 4581288): " + err + ", " + elevation.ToString("F2") + " m");
                // Both ends lie on the same y, and 430264 - 430184 = 80, which is the 80 m in the
                // label.
                err = loader.CalculateGroundLength(out groundLength, out groundProfile, 430184, 4581288, 430264, 4581288);
                Console.WriteLine("CalculateGroundLength over the park (80 m apart): " + err + ", " + groundLength.ToString("F2") + " m");

                PointList lidar = new PointList();
                err = loader.LoadLiDAR(lidar, "", "scan");
                Console.WriteLine("LoadLiDAR(scan): " + err + ", " + lidar.Points.Count + " points");
                // A new list is made so that the area count excludes the points from the full
                // scan.
                lidar = new PointList();
                err = loader.LoadLiDARArea(lidar, 430288, 4581288, 10, "scan");
                // Each point found adds its z and classification to the line.
                Console.WriteLine("LoadLiDARArea (430288 4581288, 10 m): " + err + ", " + lidar.Points.Count + " point(s)" + string.Concat(lidar.Points.Select(p => ", z " + p.z + " " + p.classification)));

                Model model = new Model();
                // LoadModel fills the Model through its callbacks, and MeshList holds one Mesh for
                // each GetWritableMesh call.
                err = loader.LoadModel(model, "", "buildings");
                Console.WriteLine("LoadModel(buildings): " + err + ", buildings " + model.Buildings + ", " + model.Meshes + " meshes, " + model.Vertices + " vertices");
                foreach (Mesh mesh in model.MeshList)
                {
                    string texture = "no texture";
                    // A mesh without a texture loader prints "no texture" and skips the load.
                    if (mesh.Texture != null)
                    {
                        err = mesh.Texture.LoadTexture(out bitmap, 0);
                        texture = "texture " + err + " " + Size(bitmap) + ", hash " + mesh.Texture.HashCode() + ", multiresolution " + mesh.Texture.Multiresolution();
                    }
                    Console.WriteLine("  mesh: " + mesh.Shapes + " shape(s), " + texture);
                }

                Console.WriteLine("PerformGeocoding(park street):");
                // The geocoding results arrive as attributes and are printed by a fresh
                // AttributePrinter.
                Console.WriteLine("  -> " + loader.PerformGeocoding(new AttributePrinter(), "park street"));
                Console.WriteLine("PerformReverseGeocoding (430290 4581290, level 3):");
                Console.WriteLine("  -> " + loader.PerformReverseGeocoding(new AttributePrinter(), 430290, 4581290, 3));
                // The source is removed by the same full path that AddDataSource was given.
                loader.RemoveDataSource(source);
            }
            // Release runs after the loader has been disposed by the using block.
            Console.WriteLine("Release: " + QUAVENIA.Release());
            return 0;
        }
    }
}
