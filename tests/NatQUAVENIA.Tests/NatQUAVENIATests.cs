// Tests of the CALTALOR jobs through its public API, on the sample data source that
// stubs/NatQUAVENIA/build.sh makes (bin/sample), with the native stand-in libNatQUAVENIA.so beside this assembly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CALTALOR;
using Xunit;

namespace NatQUAVENIA.Tests
{
    public class NatQUAVENIATests
    {
        /// <summary>
        /// Records every attribute by name, whatever its array type, so a test can cast the value
        /// back to the type it expects. A repeated name keeps its last value.
        /// </summary>
        class Attributes : BAttributesReceiver
        {
            public Dictionary<string, object> Values = new Dictionary<string, object>();
            public override void SetAttribute(string varname, bool[] value) { Values[varname] = value; }
            public override void SetAttribute(string varname, byte[] value) { Values[varname] = value; }
            public override void SetAttribute(string varname, int[] value) { Values[varname] = value; }
            public override void SetAttribute(string varname, double[] value) { Values[varname] = value; }
            public override void SetAttribute(string varname, string[] value) { Values[varname] = value; }
        }

        /// <summary>
        /// Records, in order, when the library asks for the proxy server and for authorization, and
        /// returns fixed answers to both.
        /// </summary>
        class Proxy : BProxySettings
        {
            public List<string> Asked = new List<string>();
            public override string GetProxyServer() { Asked.Add("server"); return "proxy.example.com:3128"; }
            /// <summary>
            /// The scheme and realm are logged together so the test can check which scheme was
            /// requested and what realm came with it.
            /// </summary>
            public override string GetProxyAuthorization(BLAuthenticationScheme scheme, string realm) { Asked.Add(scheme + " " + realm); return "Basic dXNlcjpwYXNz"; }
        }

        /// <summary>
        /// Initialize allocates one row buffer, the library fills it through GetWritableDTMRow, and
        /// ProcessDTMRow stores a copy. The clone is needed because the same buffer is handed out
        /// for every row; storing it directly would leave every entry of Rows holding the last row.
        /// </summary>
        class Grid : BDTMGrid
        {
            public int Resolution, Covering;
            public List<int[]> Rows = new List<int[]>();
            int[] row;
            public override void Initialize(int resolution, int dtmCovering) { Resolution = resolution; Covering = dtmCovering; row = new int[resolution]; }
            public override int[] GetWritableDTMRow() { return row; }
            public override void ProcessDTMRow() { Rows.Add((int[])row.Clone()); }
        }

        class Points : BLiDAR
        {
            public List<BLiDARPoint> All = new List<BLiDARPoint>();
            /// <summary>
            /// Each point handed over by the library is kept in arrival order, so tests can count
            /// them and inspect single hits.
            /// </summary>
            public override void AddLiDARPoint(BLiDARPoint point) { All.Add(point); }
        }

        class Shape : BShape
        {
            public byte[] Colour, Part;
            public int[] Indices;
            /// <summary>
            /// The index array is sized from the vertex count and handed back through
            /// GetWritableVertexesIndexes for the library to fill. The colour bytes are kept as
            /// given.
            /// </summary>
            public override void Initialize(PrilaZoShape.BLshapetype shapeType, int vertexCount, byte[] colorComponents)
            {
                Colour = colorComponents;
                Indices = new int[vertexCount];
                GC.Collect();   // a collection while the model loads, as any caller's allocations may cause
                GC.WaitForPendingFinalizers();
            }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, bool[] value) { }
            /// <summary>
            /// Only the byte attribute is stored; the model test reads it as the shape's part tag.
            /// </summary>
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, byte[] value) { Part = value; }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, int[] value) { }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, double[] value) { }
            public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, string[] value) { }
            public override int[] GetWritableVertexesIndexes() { return Indices; }
        }

        class Mesh : BMesh
        {
            public BTextureLoader Texture;
            public List<Shape> Shapes = new List<Shape>();
            public override void Initialize(int shapesCount, BTextureLoader textureLoader) { Texture = textureLoader; }
            /// <summary>
            /// Every call adds a new Shape and returns it, so Shapes follows the order in which the
            /// library asked for them.
            /// </summary>
            public override BShape GetWritableShape() { Shapes.Add(new Shape()); return Shapes.Last(); }
            public override void ProcessShape() { }
        }

        class Model : BModel
        {
            public int Meshes, Processed;
            public double[] Offset;
            public int[] Vertices, TexCoords;
            public string[] Buildings;
            public List<Mesh> MeshList = new List<Mesh>();
            /// <summary>
            /// Vertices get three ints per vertex and TexCoords two, so 20 vertices give 60 and 40
            /// ints. The library fills these fixed-point arrays through the two getters below.
            /// </summary>
            public override void Initialize(int meshesCount, int vertexCount, double[] vertexOffset) { Meshes = meshesCount; Offset = vertexOffset; Vertices = new int[3 * vertexCount]; TexCoords = new int[2 * vertexCount]; }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, bool[] value) { }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, byte[] value) { }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, int[] value) { }
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, double[] value) { }
            /// <summary>
            /// Only string attributes are kept; the model test reads them as building identifiers.
            /// </summary>
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, string[] value) { Buildings = value; }
            public override int[] GetWritableVertexArray() { return Vertices; }
            public override void ProcessVertexArray() { }
            public override int[] GetWritableTexCoordsArray() { return TexCoords; }
            public override void ProcessTexCoordsArray() { }
            public override BMesh GetWritableMesh() { MeshList.Add(new Mesh()); return MeshList.Last(); }
            /// <summary>
            /// Counting ProcessMesh calls lets the test match them against the mesh count given to
            /// Initialize.
            /// </summary>
            public override void ProcessMesh() { Processed++; }
        }

        /// <summary>
        /// One is 1048576, so dividing a raw value by One gives the real number: a raw height of
        /// 52428800 is 50.
        /// </summary>
        const double One = 1 << 20;   // BLfixed32_one: heights, vertices and texture coordinates are fixed point

        static readonly string Sample = FindSample();

        /// <summary>
        /// Walks up from the test's base directory to the first ancestor that holds
        /// stubs/NatQUAVENIA/bin/sample with a source.ini, so the tests run from any output folder
        /// depth. Because Sample is a static field, the exception thrown after reaching the root
        /// surfaces as a type initialization error.
        /// </summary>
        static string FindSample()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "stubs", "NatQUAVENIA", "bin", "sample");
                if (File.Exists(Path.Combine(path, "source.ini")))
                    return path;
            }
            throw new InvalidOperationException("sample data missing: run stubs/NatQUAVENIA/build.sh");
        }

        /// <summary>
        /// The library is initialized on every call because some tests release it. Callers dispose
        /// the returned loader themselves, as the using blocks do.
        /// </summary>
        static BDataLoader OpenSample()
        {
            Assert.Equal(BLerror.BL_SUCCESS, QUAVENIA.Initialize(1024, 10240, Path.GetTempPath()));
            BDataLoader loader = QUAVENIA.CreateNewDataLoader();
            Assert.Equal(BLerror.BL_SUCCESS, loader.AddDataSource(0, Sample));
            return loader;
        }

        /// <summary>
        /// Asks for a north-looking image over a point near the middle of the sample town; the
        /// discrete image test expects this to be N0001.
        /// </summary>
        static BDiscreteImage FindNorthImage(BDataLoader loader)
        {
            BDiscreteImage image;
            Assert.Equal(BLerror.BL_SUCCESS, loader.FindDiscreteImage(out image, 430256, 4581300, BLorientation.BL_ORIENTATION_NORTH));
            return image;
        }

        [Fact]
        public void StartUpGivesVersionIdentityAndLoader()
        {
            // The version is read before Initialize, so it does not depend on an initialized
            // library.
            Assert.False(string.IsNullOrEmpty(QUAVENIA.GetCurrentVersion()));
            Assert.Equal(BLerror.BL_SUCCESS, QUAVENIA.Initialize(1024, 10240, Path.GetTempPath()));
            Assert.False(string.IsNullOrEmpty(QUAVENIA.GetMachineID()));
            Assert.NotNull(QUAVENIA.GetDomainName());
            using (BDataLoader loader = QUAVENIA.CreateNewDataLoader())
            {
                List<string> sources;
                Assert.Equal(BLerror.BL_SUCCESS, loader.GetDataSources(out sources));
                // A new loader starts with no data sources.
                Assert.Empty(sources);
            }
            // Release ends this session; later tests initialize again through OpenSample.
            Assert.Equal(BLerror.BL_SUCCESS, QUAVENIA.Release());
        }

        [Fact]
        public void DataSourcesRaiseEventsAndGiveDefaultPosition()
        {
            Assert.Equal(BLerror.BL_SUCCESS, QUAVENIA.Initialize(1024, 10240, Path.GetTempPath()));
            using (BDataLoader loader = QUAVENIA.CreateNewDataLoader())
            {
                List<string> events = new List<string>();
                // Adding raises one event, and removing raises two, Removing before Removed, as
                // the expected list below shows.
                loader.DataSourceUpdated += (sender, e) => events.Add(e.Action + " " + e.Name);
                Assert.Equal(BLerror.BL_SUCCESS, loader.AddDataSource(0, Sample));
                List<string> sources;
                loader.GetDataSources(out sources);
                Assert.Equal(new[] { Sample }, sources);
                // The default position comes from the data source. Once the source is removed, the
                // loader reports NaN.
                Assert.Equal(41.38, loader.DefaultLatitude, 2);
                Assert.Equal(2.166, loader.DefaultLongitude, 3);
                Assert.Equal(41.38, loader.GetDefaultLatitude(Sample), 2);
                Assert.Equal(BLerror.BL_SUCCESS, loader.RemoveDataSource(Sample));
                loader.GetDataSources(out sources);
                Assert.Empty(sources);
                Assert.True(double.IsNaN(loader.DefaultLatitude));
                Assert.Equal(new[] { "Add " + Sample, "Removing " + Sample, "Removed " + Sample }, events);
            }
        }

        [Fact]
        public void CatalogueListsLayersAndTheirInformation()
        {
            using (BDataLoader loader = OpenSample())
            {
                AvailableData[] layers;
                Assert.Equal(BLerror.BL_SUCCESS, loader.GetAvailableData(out layers, BLdatatype.BL_DATA_ANY));
                // Layers come in the source's own order, which the assertion depends on.
                Assert.Equal(new[] { "oblique", "town", "streets", "buildings", "terrain", "scan" }, Array.ConvertAll(layers, l => l.Layer));
                Attributes info = new Attributes();
                // Without a position, the whole layer is described. Its extent is given as minimum
                // x, minimum y, maximum x, maximum y, here a square with 512 on each side.
                Assert.Equal(BLerror.BL_SUCCESS, loader.GetDataInformation(info, BLdatatype.BL_DATA_MOSSAIC_BASE_IMAGERY, "town", BLorientation.BL_ORIENTATION_ANY));
                Assert.Equal(new double[] { 430000, 4581000, 430512, 4581512 }, info.Values["extent"]);
                Assert.Equal(new[] { "2024-05-01" }, info.Values["date"]);
                info = new Attributes();
                // With a point given, the information narrows to the tile holding it, named by
                // qtreeKey. The last data source used is then the sample.
                Assert.Equal(BLerror.BL_SUCCESS, loader.GetDataInformation(info, BLdatatype.BL_DATA_MOSSAIC_BASE_IMAGERY, "town", BLorientation.BL_ORIENTATION_ANY, 430300, 4581300, 2));
                Assert.Equal(new[] { "12" }, info.Values["qtreeKey"]);
                Assert.Equal(Sample, loader.GetLastDataSourceUsed());
            }
        }

        [Fact]
        public void OrthoTilesAndAreasComeAsBitmaps()
        {
            using (BDataLoader loader = OpenSample())
            {
                Bitmap bitmap;
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadOrthoBaseLayer(out bitmap, "0", "town"));
                Assert.Equal(new Size(256, 256), bitmap.Size);
                Assert.Equal(Color.FromArgb(60, 150, 60), bitmap.GetPixel(230, 220));   // the park, 200-256 m east and 264-320 m north
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadOrthoOverlay(out bitmap, "", "streets"));
                // The streets overlay keeps its alpha channel: pixel 2,100 is opaque and pixel
                // 60,100 is fully transparent.
                Assert.Equal(255, bitmap.GetPixel(2, 100).A);
                Assert.Equal(0, bitmap.GetPixel(60, 100).A);
                // The 20 by 10 area is returned at 20 by 10 pixels, one pixel per unit, so pixel x
                // maps to 430060 + x.
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadOrthoArea(out bitmap, 430060, 4581080, 430080, 4581090, null, 20, 10, BLorientation.BL_ORIENTATION_ANY));
                Assert.Equal(new Size(20, 10), bitmap.Size);
                Assert.Equal(Color.FromArgb(90, 90, 90), bitmap.GetPixel(5, 0));   // x 430065: the street at 64..72 m
                // Pixel 15 maps to x 430075, past the street's edge at 72, so it must not be
                // street grey.
                Assert.NotEqual(Color.FromArgb(90, 90, 90), bitmap.GetPixel(15, 0));
                // The area around a point comes back at exactly the requested 64 by 48 pixels.
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadDiscreteImageArea(out bitmap, 430256, 4581256, null, 64, 48, 1));
                Assert.Equal(new Size(64, 48), bitmap.Size);
            }
        }

        [Fact]
        public void DiscreteImagesAreFoundWithTilesAndMetadata()
        {
            using (BDataLoader loader = OpenSample())
            using (BDiscreteImage image = FindNorthImage(loader))
            {
                Assert.Equal("N0001", image.ID);
                Assert.Equal(BLorientation.BL_ORIENTATION_NORTH, image.Orientation);
                Assert.Equal(512, image.ImageCols);
                Assert.Equal('N', image.Camera);
                Assert.True(image.UtmNorth);
                Assert.Equal(31, image.UtmZone);
                // The upper-left corner lies north of the lower-left, and the upper-right lies
                // east of the upper-left, so the footprint is not mirrored.
                Assert.True(image.ULy > image.LLy && image.URx > image.ULx);
                // The search point falls near pixel column 256, the middle of the image's 512
                // columns.
                Assert.InRange(image.SelectedPixelX, 255.0, 257.0);
                List<BDiscreteImage> all = new List<BDiscreteImage>();
                Assert.Equal(BLerror.BL_SUCCESS, loader.FindDiscreteImages(all, 430256, 4581300));
                Assert.Equal(4, all.Count);
                // The list is cleared so that the extent check below cannot be satisfied by images
                // left over from the point search.
                all.Clear();
                Assert.Equal(BLerror.BL_SUCCESS, loader.FindDiscreteImagesByExtent(all, 430100, 4581440, 430150, 4581470));
                Assert.Contains(all, i => i.ID == "N0001");
                BDiscreteImage byId;
                Assert.Equal(BLerror.BL_SUCCESS, loader.GetDiscreteImage(out byId, "S0003"));
                // Cast to a character, the orientation of S0003 is a lower-case 's', while the
                // Camera of N0001 is the capital 'N'.
                Assert.Equal('s', (char)byId.Orientation);
                Bitmap bitmap;
                // The tile comes back 256 by 128 and the thumbnail 128 by 96. LoadMetadata runs
                // before GetDataInformation, which then reports Alt as 450.
                Assert.Equal(BLerror.BL_SUCCESS, image.LoadImageTile(out bitmap, 1, 1, 1));
                Assert.Equal(new Size(256, 128), bitmap.Size);
                Assert.Equal(BLerror.BL_SUCCESS, image.LoadThumbnail(out bitmap));
                Assert.Equal(new Size(128, 96), bitmap.Size);
                Assert.Equal(BLerror.BL_SUCCESS, image.LoadImageArea(out bitmap, 430256, 4581256, null, 40, 30, 1, null));
                Assert.Equal(new Size(40, 30), bitmap.Size);
                Assert.Equal(BLerror.BL_SUCCESS, image.LoadMetadata());
                Attributes info = new Attributes();
                Assert.Equal(BLerror.BL_SUCCESS, image.GetDataInformation(info));
                Assert.Equal(new double[] { 450 }, info.Values["Alt"]);
            }
        }

        [Fact]
        public void PointsGoFromImageToWorldAndBack()
        {
            using (BDataLoader loader = OpenSample())
            using (BDiscreteImage image = FindNorthImage(loader))
            {
                // TransformPoints rewrites the array in place as x, y pairs, so the same array
                // goes to the world and back. Pixel 0,0 lands on the upper-left corner, and pixel
                // 256,192 on the town's centre.
                double[] points = { 0, 0, 256, 192 };
                Assert.Equal(BLerror.BL_SUCCESS, image.TransformPoints(points, BDiscreteImage.BLtransformationDirection.BL_TO_WORLD, null));
                Assert.Equal(image.ULx, points[0], 6);
                Assert.Equal(image.ULy, points[1], 6);
                Assert.Equal(430256, points[2], 2);   // the camera aims at the middle of the town
                Assert.Equal(4581256, points[3], 2);
                Assert.Equal(BLerror.BL_SUCCESS, image.TransformPoints(points, BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE, null));
                Assert.Equal(256, points[2], 6);
                Assert.Equal(192, points[3], 6);
                double[] lonLat = { image.CenterLon, image.CenterLat };
                // With EPSG:4326, the input pair is read as longitude then latitude, and the image
                // centre comes back at about pixel 256,192.
                Assert.Equal(BLerror.BL_SUCCESS, image.TransformPoints(lonLat, BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE, "EPSG:4326"));
                Assert.Equal(256, lonLat[0], 1);
                Assert.Equal(192, lonLat[1], 1);
                double[] outside = { -10, 0 };
                // A pixel left of the image cannot be mapped reliably, and the call reports
                // NOT_ACCURATE instead of success.
                Assert.Equal(BLerror.BL_ERROR_NOT_ACCURATE, image.TransformPoints(outside, BDiscreteImage.BLtransformationDirection.BL_TO_WORLD, null));
            }
        }

        [Fact]
        public void MeasurementsAreTakenOnTheGround()
        {
            using (BDataLoader loader = OpenSample())
            using (BDiscreteImage image = FindNorthImage(loader))
            {
                // The corners of a 100 by 50 rectangle around the town centre, in order. They are
                // converted to pixels first because the measurements take image coordinates.
                double[] world = { 430206, 4581256, 430306, 4581256, 430306, 4581306, 430206, 4581306 };
                double[] pixels = (double[])world.Clone();
                image.TransformPoints(pixels, BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE, null);
                double value;
                // The length uses only the first two pairs, giving 100. The area uses all four
                // corners: 100 * 50 = 5000. The bearing from the first corner to the second points
                // east, 90 degrees.
                Assert.Equal(BLerror.BL_SUCCESS, image.CalculateLength(out value, new[] { pixels[0], pixels[1], pixels[2], pixels[3] }));
                Assert.Equal(100, value, 6);
                Assert.Equal(BLerror.BL_SUCCESS, image.CalculateArea(out value, pixels));
                Assert.Equal(5000, value, 4);
                Assert.Equal(BLerror.BL_SUCCESS, image.CalculateBearing(out value, pixels[0], pixels[1], pixels[2], pixels[3]));
                Assert.Equal(90, value, 6);
                // The ground under pixel 256,192 lies at 50.
                Assert.Equal(BLerror.BL_SUCCESS, image.CalculateElevation(out value, 256, 192));
                Assert.Equal(50, value, 6);
                double[] top = { 430256, 4581256, 80 };   // 30 m above the ground at the middle of the town
                image.TransformPoints(top, BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE_3D, null);
                // The height runs from the ground pixel 256,192 up to the projected point at 80:
                // 80 - 50 = 30.
                Assert.Equal(BLerror.BL_SUCCESS, image.CalculateHeight(out value, 256, 192, top[0], top[1]));
                Assert.Equal(30, value, 3);
                double[] profile;
                // The ground profile over the 100-long edge has 22 values, read here as pairs
                // whose first member is x. Sample 5 of the 11, at index 10, is x 430206 + 50 =
                // 430256.
                Assert.Equal(BLerror.BL_SUCCESS, image.CalculateGroundLength(out value, out profile, pixels[0], pixels[1], pixels[2], pixels[3]));
                Assert.Equal(100, value, 6);
                Assert.Equal(22, profile.Length);
                Assert.Equal(430256, profile[10], 6);
            }
        }

        [Fact]
        public void CallsFailWithoutInitializationOrAfterDispose()
        {
            // After Release, a loader can still be created, but its calls fail with
            // NOT_INITIALIZED instead of throwing.
            QUAVENIA.Release();
            using (BDataLoader early = QUAVENIA.CreateNewDataLoader())
                Assert.Equal(BLerror.BL_ERROR_NOT_INITIALIZED, early.AddDataSource(0, Sample));
            BDataLoader loader = OpenSample();
            BDiscreteImage image = FindNorthImage(loader);
            // A disposed image, and below a disposed loader, answer NOT_INITIALIZED rather than
            // throwing.
            image.Dispose();
            double value;
            Assert.Equal(BLerror.BL_ERROR_NOT_INITIALIZED, image.CalculateElevation(out value, 256, 192));
            loader.Dispose();
            Bitmap bitmap;
            Assert.Equal(BLerror.BL_ERROR_NOT_INITIALIZED, loader.LoadOrthoBaseLayer(out bitmap, "0", "town"));
            loader = OpenSample();
            // Releasing the library also stops a loader that is still open.
            QUAVENIA.Release();
            Assert.Equal(BLerror.BL_ERROR_NOT_INITIALIZED, loader.LoadOrthoBaseLayer(out bitmap, "0", "town"));
        }

        [Fact]
        public void UnknownSourcesAreRefusedAndUrlsReportAConnectionFailure()
        {
            using (BDataLoader loader = OpenSample())
            {
                List<string> events = new List<string>();
                // NotifyEvent is a static hook shared by every test, so it is reset in the finally
                // block.
                BEventViewer.NotifyEvent = (type, code, message) => events.Add(type + " " + code);
                try
                {
                    // A missing local folder is refused without any event, while an address is
                    // refused with one connection-failure event. Removing a source that was never
                    // added gives the same not-found code.
                    Assert.Equal(BLerror.BL_ERROR_DATA_SOURCE_NOT_FOUND, loader.AddDataSource(1, Path.Combine(Sample, "missing")));
                    Assert.Empty(events);
                    Assert.Equal(BLerror.BL_ERROR_DATA_SOURCE_NOT_FOUND, loader.AddDataSource(1, "http://imagery.example.com/town"));
                    Assert.Equal(new[] { "BL_EVENT_TYPE_IO_EXCEPTION BL_EVENT_CODE_IO_CONNECTION_FAILED" }, events);
                    Assert.Equal(BLerror.BL_ERROR_DATA_SOURCE_NOT_FOUND, loader.RemoveDataSource("http://imagery.example.com/town"));
                }
                finally
                {
                    BEventViewer.NotifyEvent = null;
                }
            }
        }

        [Fact]
        public void NothingFoundOutsideTheData()
        {
            using (BDataLoader loader = OpenSample())
            {
                BDiscreteImage image;
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.FindDiscreteImage(out image, 0, 0));
                Assert.Null(image);
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.FindDiscreteImage(out image, 430256, 4581300, BLorientation.BL_ORIENTATION_VERTICAL));
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.GetDiscreteImage(out image, "X9999"));
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.FindDiscreteImagesByExtent(new List<BDiscreteImage>(), 0, 0, 1, 1));
                Bitmap bitmap;
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.LoadOrthoBaseLayer(out bitmap, "0", "nowhere"));
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.GetDataInformation(new Attributes(), BLdatatype.BL_DATA_MOSSAIC_BASE_IMAGERY, "town", BLorientation.BL_ORIENTATION_ANY, 0, 0, 1));
                AvailableData[] layers;
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.GetAvailableData(out layers, BLdatatype.BL_DATA_SURFACE_MODEL));
            }
        }

        [Fact]
        public void LicencesAreRefusedAndNoneIsHeld()
        {
            string file = Path.Combine(Path.GetTempPath(), "caltalor-test.lic");
            File.WriteAllText(file, "owner=Test\nexpires=2000-01-01\n");
            Attributes attributes = new Attributes();
            // An expired licence is refused, but its attributes have already been passed to the
            // receiver. A file without an expiry is refused as not licensed. Since both were
            // refused, no licence is held and removing the file finds nothing.
            Assert.Equal(BLerror.BL_ERROR_FENTAFEN_EXPIRED_LICENSE, QUAVENIA.AddLicenseFile(file, attributes));
            Assert.Equal(new[] { "Test" }, attributes.Values["owner"]);
            File.WriteAllText(file, "owner=Test\n");
            Assert.Equal(BLerror.BL_ERROR_FENTAFEN_FEATURE_NOT_LICENSED, QUAVENIA.AddLicenseFile(file, attributes));
            Assert.Null(QUAVENIA.GetLicense(0));
            Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, QUAVENIA.RemoveLicenseFile(file));
            Assert.Equal(BLerror.BL_SUCCESS, QUAVENIA.ClearAllLicenses());
        }

        [Fact]
        public void ProxyIsAskedAndEventsAreFilteredAndNotified()
        {
            using (BDataLoader loader = OpenSample())
            using (BDiscreteImage image = FindNorthImage(loader))
            {
                Proxy proxy = new Proxy();
                List<string> events = new List<string>();
                Assert.Equal(BLerror.BL_SUCCESS, QUAVENIA.SetProxySettings(proxy));
                // The filter runs before NotifyEvent, so with debug traces disabled only the
                // connection event gets through.
                BEventViewer.EventTypeEnabledFilter = type => type != BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG;
                BEventViewer.NotifyEvent = (type, code, message) => events.Add(type + " " + message.Split('\n')[0]);
                try
                {
                    Assert.Equal(BLerror.BL_ERROR_DATA_SOURCE_NOT_FOUND, loader.AddDataSource(1, "http://imagery.example.com/town"));
                    // The server is asked for first, then authorization with the basic scheme and
                    // the server as the realm.
                    Assert.Equal(new[] { "server", "BL_PROXY_SETTINGS_BASIC_AUTHENTICATION_SCHEME proxy.example.com:3128" }, proxy.Asked);
                    Assert.Contains("through proxy proxy.example.com:3128 (authorised)", Assert.Single(events));
                    // A null point array throws NullReferenceException after retries that are
                    // logged as debug traces. The filter drops them here, and once it is cleared
                    // the same call adds two "Retrying..." events and one "Throwing...".
                    Assert.Throws<NullReferenceException>(() => image.TransformPoints(null, BDiscreteImage.BLtransformationDirection.BL_TO_WORLD, null));
                    Assert.Single(events);   // the retries are debug traces: filtered out
                    BEventViewer.EventTypeEnabledFilter = null;
                    Assert.Throws<NullReferenceException>(() => image.TransformPoints(null, BDiscreteImage.BLtransformationDirection.BL_TO_WORLD, null));
                    // Skip(1) leaves out the connection event. The last word of each entry is what
                    // gets compared.
                    Assert.Equal(new[] { "Retrying...", "Retrying...", "Throwing..." }, events.Skip(1).Select(e => e.Substring(e.LastIndexOf(' ') + 1)));
                }
                finally
                {
                    BEventViewer.NotifyEvent = null;
                    // The proxy is cleared so that later tests connect without it.
                    QUAVENIA.SetProxySettings(null);
                }
            }
        }

        [Fact]
        public void TerrainGridGivesElevationAndGroundLength()
        {
            using (BDataLoader loader = OpenSample())
            {
                Grid grid = new Grid();
                // Terrain tile "0" is a 32 by 32 grid covering 256, so each cell spans 8. Heights
                // are fixed point and are divided by One.
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadDTM(grid, "0", "terrain"));
                Assert.Equal(32, grid.Resolution);
                Assert.Equal(256, grid.Covering);
                Assert.Equal(32, grid.Rows.Count);
                Assert.Equal(50, grid.Rows[0][0] / One);
                Assert.InRange(grid.Rows.Max(r => r.Max()) / One, 56, 58);   // the mound in the park
                double z, length;
                Assert.Equal(BLerror.BL_SUCCESS, loader.CalculateElevation(out z, 430100, 4581100));
                Assert.Equal(50, z, 6);
                // A point in the park hits the mound, between 56 and 58, while a point outside the
                // data gives NOT_FOUND.
                Assert.Equal(BLerror.BL_SUCCESS, loader.CalculateElevation(out z, 430224, 4581288));
                Assert.InRange(z, 56, 58);
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.CalculateElevation(out z, 0, 0));
                double[] profile;
                // A flat 100-long line has a ground length of exactly 100. profile[2] is the
                // second sample's x, 430110, which is 10 along the line.
                Assert.Equal(BLerror.BL_SUCCESS, loader.CalculateGroundLength(out length, out profile, 430100, 4581100, 430200, 4581100));
                Assert.Equal(100, length, 6);
                Assert.Equal(430110, profile[2], 6);
                Assert.Equal(BLerror.BL_SUCCESS, loader.CalculateGroundLength(out length, out profile, 430184, 4581288, 430264, 4581288));
                // The straight distance over the mound is 80, but the path climbs and descends, so
                // the ground length comes out longer.
                Assert.InRange(length, 80.5, 85);   // over the mound
            }
        }

        [Fact]
        public void LiDARPointsComeByTileCircleAndPolygon()
        {
            using (BDataLoader loader = OpenSample())
            {
                Points points = new Points();
                // An empty tile name gives 21 points, and tile "3" gives 5.
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadLiDAR(points, "", "scan"));
                Assert.Equal(21, points.All.Count);
                points = new Points();
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadLiDAR(points, "3", "scan"));
                Assert.Equal(5, points.All.Count);
                points = new Points();
                // The circle of 10 around the tower catches one roof point: classed as a building,
                // at z 65, with colour but no dz.
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadLiDARArea(points, 430288, 4581288, 10, "scan"));
                BLiDARPoint roof = Assert.Single(points.All);
                Assert.Equal(BLiDARPoint.BLiDARClassification.BUILDING, roof.classification);
                Assert.Equal(65, roof.z, 6);
                Assert.Equal(160, roof.intensity);
                Assert.True(roof.have_RGB && !roof.have_dz && roof.R == 230 && roof.numReturnsOfGivenPulse == 1);
                points = new Points();
                // The polygon over the park holds a single high-vegetation point, and a circle at
                // 0,0 finds nothing.
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadLiDARArea(points, new double[] { 430192, 4581256, 430256, 4581256, 430256, 4581320, 430192, 4581320 }, "scan"));
                Assert.Equal(BLiDARPoint.BLiDARClassification.HIGH_VEGETATION, Assert.Single(points.All).classification);
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.LoadLiDARArea(new Points(), 0, 0, 10, "scan"));
            }
        }

        [Fact]
        public void ModelComesWithMeshesShapesAndTexture()
        {
            GC.Collect();   // other tests' objects are finalized now: their finalizers take the native lock that the load holds
            GC.WaitForPendingFinalizers();
            using (BDataLoader loader = OpenSample())
            {
                Model model = new Model();
                // Initialize announces 2 meshes, and Processed reaching 2 shows that ProcessMesh
                // ran once for each mesh.
                Assert.Equal(BLerror.BL_SUCCESS, loader.LoadModel(model, "1", "buildings"));
                Assert.Equal(2, model.Meshes);
                Assert.Equal(2, model.Processed);
                // Vertices are fixed-point values read relative to Offset. The first vertex, -16,
                // -16, 0, lies 16 west and 16 south of 430292, 4581292, at height 50.
                Assert.Equal(new double[] { 430292, 4581292, 50 }, model.Offset);
                Assert.Equal(new[] { "B44" }, model.Buildings);
                Assert.Equal(new[] { -16 * One, -16 * One, 0, 16 * One, -16 * One, 0, 16 * One, -16 * One, 15 * One }, model.Vertices.Take(9).Select(v => (double)v));
                // Texture coordinates are fixed point too, with One standing for 1.0.
                Assert.Equal(new[] { 0, 0, One, 0, One, One }, model.TexCoords.Take(6).Select(v => (double)v));
                // Each mesh holds one shape. The facades have 24 indices, and the roof has two
                // triangles over vertices 16 to 19.
                Shape facades = Assert.Single(model.MeshList[0].Shapes), roof = Assert.Single(model.MeshList[1].Shapes);
                Assert.Equal(new byte[] { (byte)'F' }, facades.Part);
                Assert.Equal(24, facades.Indices.Length);
                Assert.Equal(new[] { 16, 17, 18, 16, 18, 19 }, roof.Indices);
                Assert.Equal(new byte[] { 230, 230, 220 }, roof.Colour);
                // Only the facade mesh gets a texture loader; the roof relies on its colour.
                Assert.Null(model.MeshList[1].Texture);
                BTextureLoader texture = model.MeshList[0].Texture;
                Bitmap bitmap;
                Assert.Equal(BLerror.BL_SUCCESS, texture.LoadTexture(out bitmap, 0));
                Assert.Equal(new Size(64, 32), bitmap.Size);
                Assert.Equal(Color.FromArgb(40, 60, 90), bitmap.GetPixel(8, 8));   // a window
                // The texture hash is 16 characters long, and the texture is not multiresolution.
                Assert.Equal(16, texture.HashCode().Length);
                Assert.False(texture.Multiresolution());
                // Tile "2" holds no model.
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.LoadModel(new Model(), "2", "buildings"));
            }
        }

        [Fact]
        public void PlacesAreGeocodedAndReverseGeocoded()
        {
            using (BDataLoader loader = OpenSample())
            {
                Attributes found = new Attributes();
                // The lower-case "park" finds "Park quarter" and "Park street". Results come back
                // as parallel arrays of names, x values and latitudes, in matching order.
                Assert.Equal(BLerror.BL_SUCCESS, loader.PerformGeocoding(found, "park"));
                Assert.Equal(new[] { "Park quarter", "Park street" }, found.Values["name"]);
                Assert.Equal(new double[] { 430224, 430260 }, found.Values["x"]);
                Assert.Equal(41.38, ((double[])found.Values["lat"])[0], 2);
                found = new Attributes();
                // Reverse geocoding near the tower's position names only the tower, and an unknown
                // place name gives NOT_FOUND.
                Assert.Equal(BLerror.BL_SUCCESS, loader.PerformReverseGeocoding(found, 430290, 4581290, 3));
                Assert.Equal(new[] { "Tower building" }, found.Values["name"]);
                Assert.Equal(BLerror.BL_ERROR_NOT_FOUND, loader.PerformGeocoding(new Attributes(), "Atlantis"));
            }
        }
    }
}
