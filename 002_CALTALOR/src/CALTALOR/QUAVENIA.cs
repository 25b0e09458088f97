/*
 * Exposes static entry points that forward to NatQUAVENIA for startup, release, licensing, proxy
 * setup and machine queries, and defines the adapter classes that native callbacks are delivered
 * to. Several adapters receive values as semicolon-separated strings and turn them into typed
 * arrays with the parsing helpers on PrivateAttributesReceiver before passing them to a public
 * receiver such as BAttributesReceiver, BShape or BModel. The image adapters copy native scan
 * lines bottom-up into a locked GDI+ bitmap, reorder channels, and unlock the bitmap after the
 * expected number of lines. The grid, shape and model adapters pin a managed int array with a
 * GCHandle in a GetWritable call so native code can fill it, and free that pin in the matching
 * Process call, so those calls must come in pairs. One static executor is handed to Initialize and
 * runs native tasks on the thread pool until CancelAllTasks switches it to inline execution.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Threading;

namespace CALTALOR
{
	/// <summary>
	/// This class is the main interface of OpenSDK and is used to initialize and release OpenSDK.
	/// 
	/// This class is also used to get some general information about the current OpenSDK such as the version.
	/// </summary>
	public partial class QUAVENIA
	{
		/// <summary>
		/// Passed in milliseconds to every reader and writer lock acquisition in
		/// PrivateAbstractExecutor below.
		/// </summary>
		internal const int READ_WRITE_LOCK_TIMEOUT = 60000; // 1 minute for timeout
		internal const int MAX_RETRIES_ON_EXCEPTION = 3;  // max 3 retries in case of exception
		
		
		/// <summary>
		/// Gets the current version of OpenSDK.NET.
		/// </summary>
    	/// <returns> The current version of OpenSDK.NET.</returns>
    	public static string GetCurrentVersion()
    	{
    		// Pure pass-through: the string comes straight from NatQUAVENIA with no caching or
    		// formatting here.
    		return NatQUAVENIA.GetCurrentVersion();
    	}


		/// <summary>
		/// Holds the wrapper given to native code, so the adapter stays referenced from managed
		/// code after SetProxySettings returns.
		/// </summary>
		static private PrivateProxySettings _proxySettingsLink = null;

		/// <summary>
		/// Sets the way the internal HTTP client will access to Internet.
		/// Some functions of OpenSDK need to access a remote HTTP server through Internet to work.
		/// You must call this function passing a settings object in which you will return from a listener the programatically configured proxy actions. 
		/// </summary>
		/// <param name="proxySettings">The listener for proxy actions are requested as a response to a event.</param>
		public static BLerror SetProxySettings(BProxySettings proxySettings)
		{
			// A null argument clears the stored wrapper, and the same null is then forwarded to
			// ConfigureProxy.
			if(proxySettings == null)
				_proxySettingsLink = null;
			else
			{
				// Each call builds a new adapter around the caller's object, replacing any earlier
				// one.
				_proxySettingsLink = new PrivateProxySettings(proxySettings);
			}
			// The error code from the native side is returned unchanged, whatever the argument
			// was.
			return NatQUAVENIA.ConfigureProxy(_proxySettingsLink);
		}

        /// <summary>
        /// One executor shared by the whole process; Initialize hands this same instance to native
        /// code, so cancelling it affects every later task.
        /// </summary>
        static private PrivateAbstractExecutor _executor = new PrivateAbstractExecutor();

		/// <summary>
		/// Receives tasks from native code and runs them on the .NET thread pool while running is
		/// true. A ReaderWriterLock guards the flag: Execute and the worker each hold a reader
		/// lock, so many tasks can be queued and run at once, while CancelAllTasks needs the writer
		/// lock and so waits until no task is being queued or run.
		/// </summary>
		internal class PrivateAbstractExecutor : PrilaZoAbstractExecutor
		{
			// Tracks in which state is this executor
			private ReaderWriterLock rwl = new ReaderWriterLock();
			/// <summary>
			/// Starts true, and nothing in this class sets it back to true, so once CancelAllTasks
			/// has run the executor stays in its inline mode.
			/// </summary>
			private bool running = true;

			public PrivateAbstractExecutor() { }

			/// <summary>
			/// Executes the PrilaZoTask.
			/// Note that the native thread that calls this method should not execute the task directly, but execute the task in our own thread.
			/// </summary>
			/// <param name="task">The BTask that should be executed.</param>
			public override void Execute(PrilaZoTask task)
			{
				try
				{
					// A reader lock is enough here because Execute only reads running; it blocks
					// only while CancelAllTasks holds the writer lock.
					rwl.AcquireReaderLock(READ_WRITE_LOCK_TIMEOUT);
					if(running)
					{
						// The task is queued, not run, so the calling native thread returns at
						// once; the flag is checked again in RunTaskInThreadpool because
						// cancellation can happen between queueing and running.
						ThreadPool.QueueUserWorkItem(new WaitCallback(RunTaskInThreadpool), task);
					}
					else
					{
						// The executor is not running, call task.Run() synchronously
						task.Run();
					}
				}
				finally
				{
					// Released in finally so an exception from QueueUserWorkItem or task.Run
					// cannot leave the lock held and block CancelAllTasks.
					rwl.ReleaseReaderLock();
				}
			}
			
			/// <summary>
			/// Thread-pool entry point; the object argument is the PrilaZoTask passed to
			/// QueueUserWorkItem in Execute.
			/// </summary>
			private void RunTaskInThreadpool(Object btask)
			{
				try
				{
					// The reader lock is held for the whole of task.Run, so a concurrent
					// CancelAllTasks waits for this task to finish before flipping the flag.
					rwl.AcquireReaderLock(READ_WRITE_LOCK_TIMEOUT);
					// A task queued before cancellation but started after it is dropped: Run is
					// never called for it.
					if(running)
					{
						((PrilaZoTask)btask).Run();
					}
				}
				finally
				{
					rwl.ReleaseReaderLock();
				}
			}
			
			/// <summary>
			/// Called when a request to cancel all pending tasks and avoid to accept any new task has been called.
			/// This function will be also called before releasing the OpenSDK.
			/// </summary>
			public override void CancelAllTasks()
			{
				try
				{
					// The writer lock waits until every reader (queued Execute calls and running
					// tasks) has released, up to the 60 000 ms timeout.
					rwl.AcquireWriterLock(READ_WRITE_LOCK_TIMEOUT);
					// From here on, Execute runs new tasks synchronously on the caller's thread
					// and queued workers skip their tasks.
					running = false;
				}
				finally
				{
					rwl.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Initializes OpenSDK.
		/// This method must be called once at the process beginning. 
		/// The OpenSDK data loading module use a multi-level cache with a memory cache and a disk cache. In most applications you need to use 10Mb to 100 Mb of memory cache. A reasonable value for the disk cache size is 10 times the memory cache size.
		/// </summary>
		/// <param name="maxMemCacheSizeInKB">The maximum memory cache size in Kb.</param>
		/// <param name="maxDiskCacheSizeInKB">The maximum disk cache size in Kb.</param>
		/// <param name="diskCacheDirectory">The directory in which to store the disk cache files.</param>
		public static BLerror Initialize(int maxMemCacheSizeInKB, int maxDiskCacheSizeInKB, string diskCacheDirectory)
		{
            // The static _executor is passed along, so every native task created after this call
            // goes through PrivateAbstractExecutor.
            return NatQUAVENIA.Initialize(maxMemCacheSizeInKB, maxDiskCacheSizeInKB, diskCacheDirectory, _executor);
		}

		/// <summary>
		/// Createsa a new BDataLoader.
		/// </summary>
		/// <returns>The returned data loader should be deleted using BTbjectWrapper.Destroy function. In versions of NET older than 3.5 you must call the Destroy function yourself.</returns>
		public static BDataLoader CreateNewDataLoader()
		{
			// The native handle from BDataLoader_Create is wrapped straight away; no error check
			// is made on it here.
			return new BDataLoader(NatQUAVENIA.BDataLoader_Create());
		}


		/// <summary>
		/// Releases the OpenSDK and frees all resources.
		/// </summary>
		public static BLerror Release()
		{
			BLerror err;
			// Only the native release happens here; the static executor, proxy wrapper and event
			// viewer registration are left as they are.
			err = NatQUAVENIA.Release();

            return err;
		}


		/// <summary>
		/// Gets the machine unique ID.
		/// </summary>
		/// <returns>The machine unique ID.</returns>
		public static string GetMachineID()
		{
			// Forwarded as is; no caching, so each call asks the native side again.
			return NatQUAVENIA.GetMachineID();
		}
		


		/// <summary>
		/// Gets the machine domain name.
		/// </summary>
		/// <returns>The machine domain name.</returns>
		public static string GetDomainName()
		{
			// Forwarded as is, like GetMachineID.
			return NatQUAVENIA.GetDomainName();
		}

        /// <summary>
        /// Native string callback that keeps only the most recent string: each LoadStringParameter
        /// call overwrites the previous one, and Value stays null if none arrived.
        /// </summary>
        internal class PrivateStringReceiver : NatStringReceiver
        {
            string s;
            public override void LoadStringParameter(string s1)
            {
                // Overwrites rather than appends; use PrivateStringListReceiver when every value
                // is needed.
                this.s = s1;
            }
            public string Value
            {
                get { return s; }
            }
        }

        /// <summary>
        /// Native string callback that collects every string it is given, in arrival order, keeping
        /// duplicates.
        /// </summary>
        internal class PrivateStringListReceiver : NatStringReceiver
        {
            public override void LoadStringParameter(string s1)
            {
                // Appends to the list created at construction, so Value grows with each call and
                // is never null.
                s.Add(s1);
            }

            public List<string> Value
            {
                get { return s; }
            }
            /// <summary>
            /// The same list instance is returned by Value, so callers see later additions through
            /// it.
            /// </summary>
            private List<string> s = new List<string>();
        }
		
		
		/// <summary>
		/// Adds a license file.
		/// When function AddLicenseFile() is called, OpenSDK will try to use the specified license file(s) to process encrypted data.
		/// It is the developer responsability to add a valid license file to the SDK.
		/// </summary>
		/// <param name="licenseFilePath">The path of the license file.</param>
		/// <param name="attributesReceiver">The callback to listen the license attributes.</param>
		public static BLerror AddLicenseFile(string licenseFilePath, BAttributesReceiver attributesReceiver)
		{
			// The user's receiver is wrapped so each attribute arrives already parsed from its
			// string form into a typed array.
			return NatQUAVENIA.BDataLoader_AddLicenseFile(licenseFilePath, new PrivateAttributesReceiver(attributesReceiver));
		}

		/// <summary>
		/// Removes a license file previously added.
		/// </summary>
		/// <param name="licenseFilename">The name of the license file.</param>
		public static BLerror RemoveLicenseFile(string licenseFilename)
		{
			// Takes the license file name, unlike AddLicenseFile which takes a path; the argument
			// is forwarded unchanged.
			return NatQUAVENIA.RemoveLicenseFile(licenseFilename);
		}

		/// <summary>
		/// Removes all the license files added.
		/// </summary>
		public static BLerror ClearAllLicenses()
		{
			// Forwards to native code; returns its error code.
			return NatQUAVENIA.ClearAllLicenses();
		}

		/// <summary>
		/// Gets the license at the given index.
		/// </summary>
		/// <param name="licenseIndex">The index of the license.</param>
		/// <returns>The license.</returns>
		public static string GetLicense(uint licenseIndex)
		{
			// Index is unsigned, so a negative index cannot be passed; range checking is left to
			// the native side.
			return NatQUAVENIA.GetLicense(licenseIndex);
		}

        
        internal partial class PrivateAttributesReceiver : NatAttributesReceiver
        {
            /// <summary>
            /// Public receiver that gets the parsed arrays; it is not null-checked, so a null one
            /// fails on the first SetAttribute.
            /// </summary>
            private BAttributesReceiver attributesReceiver;
            
            public PrivateAttributesReceiver(BAttributesReceiver attributesReceiver)
            {
                this.attributesReceiver = attributesReceiver;
            }

            /// <summary>
            /// Splits a semicolon-separated value list. The exact string "%2" gives zero elements,
            /// "" gives one empty element, "1;2;3" gives three and "a;" gives "a" and "". A null
            /// argument throws NullReferenceException at the Equals call.
            /// </summary>
            public static string[] SplitValueArray(string valuearray)
            {
                // Checked before the length test so this marker yields an empty array instead of
                // one element.
                if (valuearray.Equals("%2"))
                    return new string[] {};
                // An empty input is one empty value, not zero values, which the typed readers then
                // reject (numbers) or map to true (bools).
                if (valuearray.Length == 0)
                    return (new string[] { "" });
                return valuearray.Split(new Char[] {';'});
            }

            /// <summary>
            /// Element count of a value list: "%2" gives 0, "" gives 1 and "x;y" gives 2.
            /// </summary>
            public static int ValueArraySize(string valuearray)
            {
                if (valuearray == "%2")
                    return 0;
                return SplitValueArray(valuearray).Length;
            }

            /// <summary>
            /// Every element except exactly "f" becomes true, so "t;f;x" gives true, false, true,
            /// and "F" or "" is also true.
            /// </summary>
            public static bool[] ReadValueAsBoolArray(string valuearray)
            {
                string[] products = SplitValueArray(valuearray);

                bool[] res = new bool[products.Length];
                for (int i = 0; i < products.Length; i++)
                {
                    // Compared with Equals, so the test is case-sensitive and ordinal.
                    res[i] = !products[i].Equals("f");
                }
                return res;
            }

            /// <summary>
            /// Parses each element as a byte with the current culture; "0;255" gives two bytes,
            /// while "256" throws an OverflowException that is not wrapped below.
            /// </summary>
            public static byte[] ReadValueAsByteArray(string valuearray)
            {
                string[] products = SplitValueArray(valuearray);

                byte[] res = new byte[products.Length];
                for (int i = 0; i < products.Length; i++)
                {
                    try
                    {
                        res[i] = System.Byte.Parse(products[i]);
                    }
                    catch (FormatException)
                    {
                        // Only FormatException is rewrapped, adding the offending element text to
                        // the message; the original exception is not attached as inner exception.
                        throw new FormatException("Could not parse string as Byte: '" + products[i] + "'");
                    }
                }
                return res;
            }

			/// <summary>
			/// Same pattern as ReadValueAsByteArray with Int32 range; for example "-5;7" gives -5
			/// and 7, and values outside Int32 throw OverflowException unwrapped.
			/// </summary>
			public static int[] ReadValueAsInt32Array(string valuearray)
			{
				string[] products = SplitValueArray(valuearray);

				int[] res = new int[products.Length];
				for (int i = 0; i < products.Length; i++)
				{
					try
					{
						res[i] = System.Int32.Parse(products[i]);
					}
					catch (FormatException)
					{
						throw new FormatException("Could not parse string as Int32: '" + products[i] + "'");
					}
				}
				return res;
			}

			/// <summary>
			/// Reads every element as a double, for both fixed-point and 64-bit float attributes.
			/// </summary>
			public static double[] ReadValueAsFloatArray(string valuearray)
			{
				string[] products = SplitValueArray(valuearray);

				double[] res = new double[products.Length];
				for (int i = 0; i < products.Length; i++)
				{
					try
					{
						// Invariant culture makes "1.5" read as one and a half on every machine,
						// whatever its locale's decimal separator.
						res[i] = Double.Parse(products[i],CultureInfo.InvariantCulture);
					}
					catch (FormatException)
					{
						throw new FormatException("Could not parse string as Double: '" + products[i] + "'");
					}
				}
				return res;
			}

            /// <summary>
            /// Routes a string-encoded attribute to the typed overload of the wrapped receiver
            /// according to its variant type.
            /// </summary>
            public override void SetAttribute(string varname, BLvarianttype type, string valuearray)
            {

                switch(type)
                {
                    case BLvarianttype.BL_BOOL_TYPE:
                        attributesReceiver.SetAttribute(varname, ReadValueAsBoolArray(valuearray));
                        break;
                    case BLvarianttype.BL_UINT8_TYPE:
                        attributesReceiver.SetAttribute(varname, ReadValueAsByteArray(valuearray));
                        break;
                    case BLvarianttype.BL_INT32_TYPE:
                        attributesReceiver.SetAttribute(varname, ReadValueAsInt32Array(valuearray));
                        break;
                    // Fixed-point values are delivered as doubles, through the same overload as
                    // 64-bit floats.
                    case BLvarianttype.BL_FIXED32_TYPE:
                        attributesReceiver.SetAttribute(varname, ReadValueAsFloatArray(valuearray));
                        break;
                    case BLvarianttype.BL_FLOAT64_TYPE:
                        attributesReceiver.SetAttribute(varname, ReadValueAsFloatArray(valuearray));
                        break;
                    // Plain and Unicode strings both reach the string[] overload, so the receiver
                    // cannot tell them apart.
                    case BLvarianttype.BL_STRING_TYPE:
                        attributesReceiver.SetAttribute(varname, ReadValueAsStringArray(valuearray));
                        break;
                    case BLvarianttype.BL_UNICODE_STRING_TYPE:
                        attributesReceiver.SetAttribute(varname, ReadValueAsStringArray(valuearray));
                        break;
                    // Any other variant type is dropped silently; the receiver is not called.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Receiver that keeps only the last double[] attribute, whatever its name; the bool, byte,
        /// int and string overloads discard their values.
        /// </summary>
        internal class PrivateDoubleArrayReceiver : BAttributesReceiver
        {
            /// <summary>
            /// Null until a double array arrives, and null again after Clear.
            /// </summary>
            double[] receivedArray;

            public double[] DoubleArray
            {
                get { return receivedArray; }
            }

            public override void SetAttribute(string varname, bool []value)
            {
                
            }
            public override void SetAttribute(string varname, byte[] value)
            {

            }
            public override void SetAttribute(string varname, int[] value)
            {

            }
            /// <summary>
            /// Overwrites any earlier array, so with several double attributes only the last one is
            /// kept.
            /// </summary>
            public override void SetAttribute(string varname, double[] value)
            {
                receivedArray = value;
            }
            public override void SetAttribute(string varname, string[] value)
            {

            }

            /// <summary>
            /// Resets the stored array so the same instance can be reused for another request.
            /// </summary>
            internal void Clear()
            {
                receivedArray = null;
            }
        }

        /// <summary>
        /// Builds one AvailableData record per "layer" attribute: each new layer closes the current
        /// record and starts another. Names other than "layer" are ignored.
        /// </summary>
        internal class PrivateAvailablaDataReceiver : NatAttributesReceiver
        {
            /// <summary>
            /// Records already closed by a later layer; the record still being filled lives in
            /// currentAvailableData.
            /// </summary>
            private List<AvailableData> availableData = new List<AvailableData>();
            /// <summary>
            /// Record being filled; it counts as a result only once its layer is set.
            /// </summary>
            AvailableData currentAvailableData = new AvailableData();

            /// <summary>
            /// Returns closed records plus the current one if it has a layer. Layers "a", "b", "c"
            /// leave two closed records and c as current, giving three; no layer at all gives an
            /// empty array.
            /// </summary>
            public AvailableData[] AvailableDataArray
            {
                get
                {
                    // The size adds one only when the current record has a layer, matching the
                    // optional last copy below.
                    int n = availableData.Count + (currentAvailableData.Layer != null ? 1 : 0);

                    AvailableData[] res = new AvailableData[n];
                    int i = 0;
                    foreach(AvailableData ad in availableData)
                        res[i++] = ad;
                    if (currentAvailableData.layer != null)
                        res[i] = currentAvailableData;

                    return res;
                }
            }

            /// <summary>
            /// Only the name and a one-element string value are used; other attributes leave the
            /// records unchanged.
            /// </summary>
            public override void SetAttribute(string varname, BLvarianttype type, string valuearray)
            {

                switch(varname)
                {
                    case "layer":
                        // Lists of zero, two or more values are skipped, so "%2" and "a;b" never
                        // start a record.
                        if (PrivateAttributesReceiver.ValueArraySize(valuearray) == 1)
                        {
                            // Only BL_STRING_TYPE is accepted; a Unicode-string layer is ignored.
                            if (type != BLvarianttype.BL_STRING_TYPE)
                                break;
                            string[] layer = PrivateAttributesReceiver.ReadValueAsStringArray(valuearray);
                            // The first layer fills the empty initial record; each later one first
                            // stores the filled record and starts a new one.
                            if (currentAvailableData.layer != null)
                            {
                                availableData.Add(currentAvailableData);
                                currentAvailableData = new AvailableData();
                            }
                            // The first and only element of the one-element list is the layer
                            // value.
                            currentAvailableData.layer = layer[0];
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Native bitmap serializer that fills a System.Drawing.Bitmap from lines pushed by native
        /// code. Initialize creates and locks the bitmap, SetLine copies one line per call, and the
        /// lock is released after height calls or by Clear.
        /// </summary>
        internal class PrivateImageReceiver : NatBitmapSerializer
        {
            private Bitmap _bitmap;
            private int _bitmapWidth;
            private int _bitmapHeight;
            private int _rowWidth;
            private BitmapData _bitmapData;
            private int _components;
            private byte[] _line;
            /// <summary>
            /// Counts down from the height; it counts calls, not distinct line numbers, so exactly
            /// height SetLine calls are expected.
            /// </summary>
            private int _linesLeft;
            
            public System.Drawing.Bitmap Bitmap
            {
                // Pixel data is only complete after the last line has been written and the bits
                // unlocked.
                get { return _bitmap; }
            }

            /// <summary>
            /// Maps the native format code to bytes per pixel and a GDI+ pixel format, then creates
            /// the bitmap and keeps its bits locked for writing.
            /// </summary>
            public override unsafe void Initialize(int imageFormat, int width, int height)
            {
                _bitmapWidth = width;
                _bitmapHeight = height;
                _rowWidth = _components * _bitmapWidth;

                PixelFormat format;
                
                switch(imageFormat)
                {
                    // One-byte grayscale is stored as 24-bit RGB; SetLine repeats each gray byte
                    // into all three channels.
                    case 1:
                        _components = 1;
                        format = PixelFormat.Format24bppRgb;
                        break;
                    case 3:
                        _components = 3;
                        format = PixelFormat.Format24bppRgb;
                        break;
                    // Four-byte input keeps its alpha byte in a 32-bit ARGB bitmap.
                    case 4:
                        _components = 4;
                        format = PixelFormat.Format32bppArgb;
                        break;
                    // For any other code, _components becomes 0 and SetLine returns without
                    // writing.
                    default:
                        _components = 0;
                        format = PixelFormat.Undefined;
                        break;
                }

                _bitmap = new Bitmap(_bitmapWidth, _bitmapHeight, format);
                // The lock spans the whole image and stays held across SetLine calls until all
                // lines are in.
                _bitmapData = _bitmap.LockBits(new Rectangle(0, 0, _bitmapWidth, _bitmapHeight), ImageLockMode.WriteOnly, format);
                _line = new byte[_rowWidth];
                // With height 100 the bits unlock on the 100th SetLine call.
                _linesLeft = _bitmapHeight;
            }

            /// <summary>
            /// Copies one native line into the locked bitmap, flipping it vertically and reordering
            /// channels to the byte order GDI+ uses in memory.
            /// </summary>
            public override unsafe void SetLine(int lineNumber, SWIGTYPE_p_unsigned_char line)
            {
                byte* row;
                byte* points;
                int invertedLineNumber;

                // An unknown format set zero components; the line is ignored, and the counter is
                // not decremented.
                if (_components == 0)
                {
                    return;
                }

                invertedLineNumber = _bitmapHeight - 1 - lineNumber;
                // Stride, not width times bytes per pixel, is used because GDI+ may pad each row.
                row = (byte*)_bitmapData.Scan0.ToPointer() + invertedLineNumber * _bitmapData.Stride;
                // Gets the raw native address behind the line wrapper so bytes can be read
                // directly without copying.
                points = (byte*)SWIGTYPE_p_unsigned_char.getCPtr(line).Handle.ToPointer();

                byte* curr = points;

                // Gray input: one source byte per pixel, written to all three bytes of the 24-bit
                // destination pixel.
                if (_components == 1)
                {
                    for (int j = 0; j < _bitmapWidth; j++)
                    {
                        *row = *(row + 1) = *(row + 2) = *curr;

                        row += 3;
                        curr++;
                    }
                }
                else if (_components == 3)
                {
                    // RGB input is written reversed: source 10, 20, 30 becomes 30, 20, 10 in
                    // memory, the blue-first order of 24-bit GDI+ bitmaps.
                    for (int j = 0; j < _bitmapWidth; j++)
                    {
                        *row = *(curr + 2);
                        *(row + 1) = *(curr + 1);
                        *(row + 2) = *curr;

                        row += 3;
                        curr += 3;
                    }
                }
                else
                {
                    // Four-component input: the first three bytes are reversed as for RGB and the
                    // fourth (alpha) is copied in place, so 10, 20, 30, 40 becomes 30, 20, 10, 40.
                    for (int j = 0; j < _bitmapWidth; j++)
                    {
                        *row = *(curr + 2);
                        *(row + 1) = *(curr + 1);
                        *(row + 2) = *curr;
                        *(row + 3) = *(curr + 3);

                        row += 4;
                        curr += 4;
                    }
                }

                // After the last expected line the bits are unlocked and _bitmapData is nulled,
                // which tells Clear there is nothing left to unlock.
                if (--_linesLeft == 0)
                {
                    _bitmap.UnlockBits(_bitmapData);
                    _bitmapData = null;
                }

                return;
            }

            /// <summary>
            /// Unlocks the bitmap when fewer lines arrived than expected, so the Bitmap can be
            /// used; once _bitmapData is null, a repeat call does nothing.
            /// </summary>
            public void Clear()
            {
                if( _bitmapData != null)
                {
                    _bitmap.UnlockBits(_bitmapData);
                    _bitmapData = null;
                }
            }
        }

		
		
		/// <summary>
		/// The default implementation of PrilaZoProxySettings supported by OpenSDK and used to configure an HTTP proxy.
		/// </summary>
        internal class PrivateProxySettings : PrilaZoProxySettings
        {
			/// <summary>
			/// Caller's settings object; every query from native code is forwarded to it.
			/// </summary>
			private BProxySettings proxySettings;
			
			public PrivateProxySettings(BProxySettings proxySettings)
			{
				this.proxySettings = proxySettings;
			}

			/// <summary>
			/// Returns the HTTP proxy server configured.
			/// </summary>
			/// <returns>The proxy server as an IP address or and string.</returns>
			public override string GetProxyServer()
			{
				return proxySettings.GetProxyServer();
			}

			/// <summary>
			/// Returns the HTTP proxy authorization returend.
			/// </summary>
			/// <param name="scheme">The authentication scheme of the object to be accessed through the proxy.</param>
			/// <param name="realm">The realm of the object to be accessed through the proxy.</param>
			/// <returns>A string such as "Basic xzyxzy123".</returns>
			public override string GetProxyAuthorization(PrilaZoProxySettings.BLAuthenticationScheme scheme, string realm)
			{
				// Default used when the incoming scheme matches none of the cases below, so an
				// unknown scheme is reported as no authentication.
				BProxySettings.BLAuthenticationScheme sche = BProxySettings.BLAuthenticationScheme.BL_PROXY_SETTINGS_NO_AUTHENTICATION_SCHEME;
				
				// The case labels name the nested enum inherited from PrilaZoProxySettings; each
				// value is mapped to the BProxySettings value of the same name.
				switch(scheme)
				{
					case BLAuthenticationScheme.BL_PROXY_SETTINGS_BASIC_AUTHENTICATION_SCHEME:
					sche = BProxySettings.BLAuthenticationScheme.BL_PROXY_SETTINGS_BASIC_AUTHENTICATION_SCHEME;
					break;
					
					case BLAuthenticationScheme.BL_PROXY_SETTINGS_DIGEST_AUTHENTICATION_SCHEME:
					sche = BProxySettings.BLAuthenticationScheme.BL_PROXY_SETTINGS_DIGEST_AUTHENTICATION_SCHEME;
					break;
					
					case BLAuthenticationScheme.BL_PROXY_SETTINGS_NEGOTIATE_AUTHENTICATION_SCHEME:
					sche = BProxySettings.BLAuthenticationScheme.BL_PROXY_SETTINGS_NEGOTIATE_AUTHENTICATION_SCHEME;
					break;
					
					case BLAuthenticationScheme.BL_PROXY_SETTINGS_NTLM_AUTHENTICATION_SCHEME:
					sche = BProxySettings.BLAuthenticationScheme.BL_PROXY_SETTINGS_NTLM_AUTHENTICATION_SCHEME;
					break;
					
					case BLAuthenticationScheme.BL_PROXY_SETTINGS_PASSPORT_AUTHENTICATION_SCHEME:
					sche = BProxySettings.BLAuthenticationScheme.BL_PROXY_SETTINGS_PASSPORT_AUTHENTICATION_SCHEME;
					break;
				}
				// The caller's string is returned unchanged, with no check or formatting here.
				return proxySettings.GetProxyAuthorization(sche, realm);
			}
		}
        
        /// <summary>
        /// Implementation of the callback receiver asked from QUAVENIA.SetEventViewer() and used to listen exceptions happened in OpenSDK internals.
        /// </summary>
        internal class PrivateBEventViewer : PrilaZoEventViewer
        {
            /// <summary>
            /// Tracks whether the shared instance is registered with native code, so registration
            /// and unregistration each happen once per transition.
            /// </summary>
            private static bool alreadyRegistered = false;
            /// <summary>
            /// Single instance used both for native registration and by InternalNotifyEvent.
            /// </summary>
            private static PrivateBEventViewer privateBEventViewer = new PrivateBEventViewer();
            
            internal PrivateBEventViewer()
            {

            }

            /// <summary>
            /// Optional filter; when set, it alone decides which event types are enabled.
            /// </summary>
            private static BEventViewer.EventTypeEnabledFilterDelegate _eventTypeEnabledFilterDelegate;
            private static BEventViewer.NotifyEventDelegate _notifyEventDelegate;
            /// <summary>
            /// Only stores the filter; it does not register anything with native code.
            /// </summary>
            internal static void SetEventTypeEnabledFilterDelegate(BEventViewer.EventTypeEnabledFilterDelegate eventTypeEnabledFilterDelegate)
            {
                _eventTypeEnabledFilterDelegate = eventTypeEnabledFilterDelegate;
            }
            /// <summary>
            /// Setting a non-null delegate registers the shared viewer with native code on first
            /// use; setting null unregisters it. A second non-null delegate only replaces the
            /// first.
            /// </summary>
            internal static void SetNotifyEventDelegate(BEventViewer.NotifyEventDelegate notifyEventDelegate)
            {
                _notifyEventDelegate = notifyEventDelegate;
                if (!alreadyRegistered && notifyEventDelegate != null)
            	{
            		NatQUAVENIA.SetEventViewer(privateBEventViewer);
            		alreadyRegistered = true;
            	}
                else if (alreadyRegistered && notifyEventDelegate == null)
            	{
            		// Passing null removes the viewer from the native side, so no events reach
            		// managed code until a delegate is set again.
            		NatQUAVENIA.SetEventViewer(null);
            		alreadyRegistered = false;
            	}
            }

            /// <summary>
            /// Maps native event types onto the public enum; any unlisted value becomes
            /// TRACE_DEBUG.
            /// </summary>
            static BEventViewer.BLeventtype ConvertBLeventType(PrilaZoEventViewer.BLeventtype eventType)
            {
                switch (eventType)
                {
                    case PrilaZoEventViewer.BLeventtype.BL_EVENT_TYPE_IO_EXCEPTION:
                        return BEventViewer.BLeventtype.BL_EVENT_TYPE_IO_EXCEPTION;
                    case PrilaZoEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG:
                        return BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG;
                    case PrilaZoEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_INFO:
                        return BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_INFO;
                    case PrilaZoEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_WARN:
                        return BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_WARN;
                    case PrilaZoEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_ERROR:
                        return BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_ERROR;
                    default:
                        return BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG;
                }
            }
            /// <summary>
            /// Maps native event codes onto the public enum; any unlisted value becomes GENERIC.
            /// </summary>
            static BEventViewer.BLeventcode ConvertBLeventCode(PrilaZoEventViewer.BLeventcode eventCode)
            {
                switch (eventCode)
                {
                    case PrilaZoEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC:
                        return BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC;
                    case PrilaZoEventViewer.BLeventcode.BL_EVENT_CODE_IO_CONNECTION_FAILED:
                        return BEventViewer.BLeventcode.BL_EVENT_CODE_IO_CONNECTION_FAILED;
                    case PrilaZoEventViewer.BLeventcode.BL_EVENT_CODE_IO_CONNECTION_RESTABLISHED:
                        return BEventViewer.BLeventcode.BL_EVENT_CODE_IO_CONNECTION_RESTABLISHED;
                    default:
                        return BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC;
                }
            }

            /// <summary>
            /// Lets managed code raise an event through the same filter and delegate that native
            /// events use.
            /// </summary>
            internal static void InternalNotifyEvent(BEventViewer.BLeventtype eventType, BEventViewer.BLeventcode eventCode, string message)
            {
                if (privateBEventViewer.IsEventTypeEnabled(eventType))
                {
                    privateBEventViewer.NotifyEvent(eventType, eventCode, message);
                }
            }

            /// <summary>
            /// With a filter, its answer is returned; without one, every type is enabled exactly
            /// when a notify delegate is set.
            /// </summary>
            private bool IsEventTypeEnabled(BEventViewer.BLeventtype eventType)
            {
                if (_eventTypeEnabledFilterDelegate != null)
                    return _eventTypeEnabledFilterDelegate(eventType);
                return _notifyEventDelegate != null;
            }
            private void NotifyEvent(BEventViewer.BLeventtype eventType, BEventViewer.BLeventcode eventCode, string message)
            {
                // A null delegate drops the event, which covers the window after it is cleared.
                if(_notifyEventDelegate != null)
                    _notifyEventDelegate(eventType, eventCode, message);
            }
            
			/// <summary>
			/// Native entry point: converts the type and applies the private rule above.
			/// </summary>
			public override bool IsEventTypeEnabled(PrilaZoEventViewer.BLeventtype eventType)
			{
                return IsEventTypeEnabled(ConvertBLeventType(eventType));
			}
			/// <summary>
			/// Native entry point: converts both enums, then forwards to the private NotifyEvent.
			/// The filter is not applied here; native code is expected to ask IsEventTypeEnabled
			/// first.
			/// </summary>
			public override void NotifyEvent(PrilaZoEventViewer.BLeventtype eventType, PrilaZoEventViewer.BLeventcode eventCode, string message)
			{
                NotifyEvent(ConvertBLeventType(eventType), ConvertBLeventCode(eventCode), message);
			}
        }
        
        /// <summary>
        /// Native image sink that fills a GDI+ bitmap line by line from a reusable managed byte
        /// buffer; ScanLine copies one line per call and unlocks after height calls.
        /// </summary>
        internal class PrivateBImage : PrilaZoImage
        {
            private Bitmap _bitmap;
            private int _bitmapWidth;
            private int _bitmapHeight;
            private BitmapData _bitmapData;
            private int _components;
            private int _linesLeft;
            /// <summary>
            /// Public and not assigned inside this class; GetWritableLine returns it for every line
            /// number.
            /// </summary>
            public SWIGTYPE_p_unsigned_char linePtr;
            /// <summary>
            /// Line buffer that ScanLine reads from, sized in the constructor.
            /// </summary>
            public byte[] line;

            /// <summary>
            /// Maps native image formats to the public enum; unlisted values become BL_GRAYSCALE.
            /// </summary>
            static BImage.BLimageformat ConvertBLimageFormat(PrilaZoImage.BLimageformat imageFormat)
            {
                switch(imageFormat)
                {
                    case PrilaZoImage.BLimageformat.BL_GRAYSCALE:
                        return BImage.BLimageformat.BL_GRAYSCALE;
                    case PrilaZoImage.BLimageformat.BL_RGB:
                        return BImage.BLimageformat.BL_RGB;
                    case PrilaZoImage.BLimageformat.BL_RGBA:
                        return BImage.BLimageformat.BL_RGBA;
                    default:
                        return BImage.BLimageformat.BL_GRAYSCALE;
                }
            }
            /// <summary>
            /// Pixel data is only complete once the last ScanLine call has unlocked the bits.
            /// </summary>
            public Bitmap bitmap
            { 
                get 
                {
                    return _bitmap;
                }
            }
            /// <summary>
            /// Allocates 4 bytes per pixel, enough for one RGBA line at this width.
            /// </summary>
            public PrivateBImage(int width)
            {
                line = new byte[4*width];
            }

            /// <summary>
            /// Picks bytes per pixel and pixel format as PrivateImageReceiver.Initialize does,
            /// checks the line buffer is big enough, then creates and locks the bitmap.
            /// </summary>
            public override void Initialize(PrilaZoImage.BLimageformat imageFormat, int width, int height)
            {
                PixelFormat format;
                
                switch(imageFormat)
                {
                    case  PrilaZoImage.BLimageformat.BL_GRAYSCALE:
                        _components = 1;
                        format = PixelFormat.Format24bppRgb;
                        break;
                    case PrilaZoImage.BLimageformat.BL_RGB:
                        _components = 3;
                        format = PixelFormat.Format24bppRgb;
                        break;
                    case PrilaZoImage.BLimageformat.BL_RGBA:
                        _components = 4;
                        format = PixelFormat.Format32bppArgb;
                        break;
                    default:
                        _components = 0;
                        format = PixelFormat.Undefined;
                        break;
                }

                // Built with width 100 the buffer has 400 bytes; an RGB image 150 pixels wide
                // needs 450 and throws here, before any bitmap is created.
                if (line.Length < _components * width)
                {
                    throw new System.Exception("Internal error");
                }

                _bitmapWidth = width;
                _bitmapHeight = height;

                // The width and height given here, not the constructor width, size the bitmap.
                _bitmap = new Bitmap(width, height, format);
                // Locked for writing across every ScanLine call and unlocked only after the last
                // one.
                _bitmapData = _bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
                _linesLeft = height;
            }
            
            /// <summary>
            /// The same pointer is returned whatever the line number, so each line must be consumed
            /// by ScanLine before the next is written.
            /// </summary>
            public override SWIGTYPE_p_unsigned_char GetWritableLine(int lineNumber)
            {
                return linePtr;
            }

            public override unsafe void ScanLine(int lineNumber)
            {
                // Row start uses Stride because GDI+ may pad rows beyond width times bytes per
                // pixel.
                byte* row = (byte*)_bitmapData.Scan0.ToPointer() + (_bitmapHeight - 1 - lineNumber) * _bitmapData.Stride;

                // j counts pixels and k is the offset of that pixel in line; for RGB at j = 2, k =
                // 6.
                for (int j = 0, k = 0; j < _bitmapWidth; j++, k += _components)
                {
                    // Gray: one source byte fills three destination bytes, and the row pointer
                    // moves 3 because the bitmap is 24-bit.
                    if (_components == 1)
                    {
                        *row = *(row + 1) = *(row + 2) = line[k];
                        row += 3;
                        continue;
                    }
                    *row = line[k + 2];
                    *(row + 1) = line[k + 1];
                    *(row + 2) = line[k];
                    // Alpha is copied only for four components; the first three bytes are reversed
                    // for both RGB and RGBA.
                    if (_components == 4)
                        *(row + 3) = line[k + 3];
                    // Moves 3 bytes for RGB and 4 for RGBA, matching the 24-bit and 32-bit formats
                    // chosen in Initialize.
                    row += _components;
                }

                // Counts calls, not distinct line numbers; after height calls the bits unlock and
                // _bitmapData is nulled.
                if (--_linesLeft == 0)
                {
                    _bitmap.UnlockBits(_bitmapData);
                    _bitmapData = null;
                }
            }
        }

        /// <summary>
        /// Passes DTM rows between native code and a BDTMGrid: each row array is pinned when handed
        /// out and unpinned when native code signals it is filled.
        /// </summary>
        internal class PrivateBDTMGrid : NatBDTMGrid
        {
            private BDTMGrid bdtmGrid;
            private GCHandle pinnedRow; // pins the row native code writes until ProcessDTMRow

            /// <summary>
            /// The grid is stored without a null check; every later call goes to it.
            /// </summary>
            public PrivateBDTMGrid(BDTMGrid bdtmGrid)
            {
                this.bdtmGrid = bdtmGrid;
            }

            public override void Initialize(int resolution, int dtmCovering)
            {
                bdtmGrid.Initialize(resolution, dtmCovering);
            }

            /// <summary>
            /// Pins the grid's row array so the GC cannot move it while native code writes through
            /// the returned address.
            /// </summary>
            public override unsafe SWIGTYPE_p___int32 GetWritableDTMRow()
            {
                int[] vec = bdtmGrid.GetWritableDTMRow();

                // The field holds one pin at a time, so GetWritableDTMRow and ProcessDTMRow must
                // alternate per row.
                pinnedRow = GCHandle.Alloc(vec, GCHandleType.Pinned);
                SWIGTYPE_p___int32 res = (new SWIGTYPE_p___int32(pinnedRow.AddrOfPinnedObject(), false));
                return res;
            }
            
            public override void ProcessDTMRow()
            {
                // Checked so a ProcessDTMRow without a preceding GetWritableDTMRow does not try to
                // free an unallocated handle.
                if (pinnedRow.IsAllocated)
                    pinnedRow.Free();
                // Unpinned before the grid processes the row, so the grid sees an ordinary managed
                // array again.
                bdtmGrid.ProcessDTMRow();
            }
        }
        
		/// <summary>
		/// Implementation of NatShapeReceiver.
		/// </summary>
		internal class PrivateShapeReceiver : NatShapeReceiver
		{
			/// <summary>
			/// Target shape; every callback is forwarded to it after string values are parsed.
			/// </summary>
			private BShape shape;
			internal GCHandle pinnedIndexes; // pins the indexes native code writes until the mesh's ProcessShape
			
			public PrivateShapeReceiver(BShape shape)
			{
				this.shape = shape;
			}

			/// <summary>
			/// Color components arrive as a value list and are parsed as bytes, so "%2" gives an
			/// empty array and a non-numeric entry throws FormatException.
			/// </summary>
			public override void Initialize(PrilaZoShape.BLshapetype shapeType, int vertexCount, string colorComponents)
			{
				shape.Initialize(shapeType, vertexCount, PrivateAttributesReceiver.ReadValueAsByteArray(colorComponents));
			}
			/// <summary>
			/// Same type routing as PrivateAttributesReceiver.SetAttribute: fixed-point and float
			/// go to double[], both string kinds to string[], other types are dropped.
			/// </summary>
			public override void SetAttribute(PrilaZoShape.BLshapeattr attributeName, BLvarianttype type, string valuesarray)
			{
                switch (type)
                {
                    case BLvarianttype.BL_UINT8_TYPE:
                        shape.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsByteArray(valuesarray));
                        break;
                    case BLvarianttype.BL_BOOL_TYPE:
                        shape.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsBoolArray(valuesarray));
                        break;
                    case BLvarianttype.BL_INT32_TYPE:
                        shape.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsInt32Array(valuesarray));
                        break;
                    case BLvarianttype.BL_FIXED32_TYPE:
                        shape.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsFloatArray(valuesarray));
                        break;
                    case BLvarianttype.BL_FLOAT64_TYPE:
                        shape.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsFloatArray(valuesarray));
                        break;
                    case BLvarianttype.BL_STRING_TYPE:
                        shape.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsStringArray(valuesarray));
                        break;
                    case BLvarianttype.BL_UNICODE_STRING_TYPE:
                        shape.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsStringArray(valuesarray));
                        break;
					default:
						break;
				}
			}
			
			/// <summary>
			/// Pins the shape's index array and returns its address; the pin is freed by the owning
			/// PrivateMeshReceiver in ProcessShape, not by this class.
			/// </summary>
			public override unsafe SWIGTYPE_p_signed___int32 GetWritableVertexesIndexes()
			{
				int[] vec = shape.GetWritableVertexesIndexes();
				
				// Internal so PrivateMeshReceiver can free it after native code has written the
				// indexes.
				pinnedIndexes = GCHandle.Alloc(vec, GCHandleType.Pinned);
				SWIGTYPE_p_signed___int32 res = (new SWIGTYPE_p_signed___int32(pinnedIndexes.AddrOfPinnedObject(), false));

				return res;
			}
		}


		
		/// <summary>
		/// Adapts a BMesh for native code, creating one shape wrapper per GetWritableShape call and
		/// releasing that shape's pin in ProcessShape.
		/// </summary>
		internal class PrivateMeshReceiver : NatMeshReceiver
		{
			private BMesh meshReceiver;
			/// <summary>
			/// Only the latest wrapper is kept, so each GetWritableShape must be followed by
			/// ProcessShape before the next.
			/// </summary>
			private PrivateShapeReceiver shapeReceiver; // referenced while native code uses it
			
			public PrivateMeshReceiver(BMesh mesh)
			{
				meshReceiver = mesh;
			}

			/// <summary>
			/// Frees the pinned indexes of the most recent shape first, then lets the mesh process
			/// the filled shape.
			/// </summary>
			public override void ProcessShape()
			{
				// The null check covers ProcessShape before any shape was handed out; IsAllocated
				// covers a shape whose indexes were never requested.
				if (shapeReceiver != null && shapeReceiver.pinnedIndexes.IsAllocated)
					shapeReceiver.pinnedIndexes.Free();
				meshReceiver.ProcessShape();
			}

			public override NatShapeReceiver GetWritableShape()
			{
				BShape shape = meshReceiver.GetWritableShape();

				// The new wrapper replaces the previous one and is also returned to native code.
				return shapeReceiver = new PrivateShapeReceiver(shape);
			}

			/// <summary>
			/// A native texture loader is wrapped in BTextureLoader; null is passed through as
			/// null.
			/// </summary>
			public override void Initialize(int shapesCount, NatTextureLoaderReceiver textture)
			{
				if (textture != null)
					meshReceiver.Initialize(shapesCount, new BTextureLoader(textture));
				else
					meshReceiver.Initialize(shapesCount, null);
			}
		}

		/// <summary>
		/// Adapts a BModel for native code: parses string values, pins the vertex and
		/// texture-coordinate arrays while native code fills them, and hands out mesh wrappers.
		/// </summary>
		internal class PrivateModelReceiver : NatModelReceiver
		{
			private BModel model;
			private PrivateMeshReceiver meshReceiverWrapper; // referenced while native code uses it
			/// <summary>
			/// Separate handles let the vertex and texture-coordinate arrays be pinned at the same
			/// time; each must be freed by its own Process call.
			/// </summary>
			private GCHandle pinnedVertexes, pinnedTexCoords; // pin the arrays native code writes until their Process call
			
			public PrivateModelReceiver(BModel model)
			{
				this.model = model;
			}

			/// <summary>
			/// The value list is parsed as doubles, so "1.5;2" gives 1.5 and 2 on any locale.
			/// </summary>
			public override void Initialize(int meshesCount, int vertexCount, string valuesarray)
			{
				model.Initialize(meshesCount, vertexCount, PrivateAttributesReceiver.ReadValueAsFloatArray(valuesarray));
			}
			
			/// <summary>
			/// Pins the model's vertex array; it stays pinned until ProcessVertexArray.
			/// </summary>
			public override unsafe SWIGTYPE_p___int32 GetWritableVertexArray()
			{
				int []vec = model.GetWritableVertexArray();
				
				pinnedVertexes = GCHandle.Alloc(vec, GCHandleType.Pinned);
				SWIGTYPE_p___int32 res = (new SWIGTYPE_p___int32(pinnedVertexes.AddrOfPinnedObject(), false));

				return res;
			}
			
			/// <summary>
			/// Unpins before the model reads the filled vertices; a call without a prior
			/// GetWritableVertexArray skips the free.
			/// </summary>
			public override void ProcessVertexArray()
			{
				if (pinnedVertexes.IsAllocated)
					pinnedVertexes.Free();
				model.ProcessVertexArray();
			}
			
			/// <summary>
			/// Pins the texture-coordinate array; it stays pinned until ProcessTexCoordsArray.
			/// </summary>
			public override unsafe SWIGTYPE_p___int32 GetWritableTexCoordsArray()
			{
				int[] vec = model.GetWritableTexCoordsArray();
				
				pinnedTexCoords = GCHandle.Alloc(vec, GCHandleType.Pinned);
				SWIGTYPE_p___int32 res = (new SWIGTYPE_p___int32(pinnedTexCoords.AddrOfPinnedObject(), false));

				return res;
			}

			/// <summary>
			/// Unpins, then lets the model process the coordinates; the IsAllocated check covers a
			/// call with nothing pinned.
			/// </summary>
			public override void ProcessTexCoordsArray()
			{
				if (pinnedTexCoords.IsAllocated)
					pinnedTexCoords.Free();
				model.ProcessTexCoordsArray();
			}

			/// <summary>
			/// The wrapper is kept in a field as well as returned, so only the latest mesh wrapper
			/// stays referenced here.
			/// </summary>
			public override NatMeshReceiver GetWritableMesh()
			{
				BMesh meshReceiver = model.GetWritableMesh();
				meshReceiverWrapper = new PrivateMeshReceiver(meshReceiver);

				return meshReceiverWrapper;
			}
			
			/// <summary>
			/// No pin to free here; mesh shapes release their own pins in
			/// PrivateMeshReceiver.ProcessShape.
			/// </summary>
			public override void ProcessMesh()
			{
				model.ProcessMesh();
			}
			
            /// <summary>
            /// Same type routing as the other SetAttribute adapters, ending in the model's typed
            /// overloads; unlisted types are dropped.
            /// </summary>
            public override void SetAttribute(PrilaZoModel.BLmodelattr attributeName, BLvarianttype type, string valuesarray)
            {
                switch (type)
                {
                    case BLvarianttype.BL_UINT8_TYPE:
                        model.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsByteArray(valuesarray));
                        break;
                    case BLvarianttype.BL_BOOL_TYPE:
                        model.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsBoolArray(valuesarray));
                        break;
                    case BLvarianttype.BL_INT32_TYPE:
                        model.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsInt32Array(valuesarray));
                        break;
                    case BLvarianttype.BL_FIXED32_TYPE:
                        model.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsFloatArray(valuesarray));
                        break;
                    case BLvarianttype.BL_FLOAT64_TYPE:
                        model.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsFloatArray(valuesarray));
                        break;
                    case BLvarianttype.BL_STRING_TYPE:
                        model.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsStringArray(valuesarray));
                        break;
                    case BLvarianttype.BL_UNICODE_STRING_TYPE:
                        model.SetAttribute(attributeName, PrivateAttributesReceiver.ReadValueAsStringArray(valuesarray));
                        break;
                    default:
                        break;
                }
            }
		}


        /// <summary>
        /// Hands each native discrete image, wrapped as a BDiscreteImage, to a caller delegate and
        /// returns the delegate's int result to native code.
        /// </summary>
        internal class PrivateBDiscreteImageList : PrilaZoDiscreteImageListW
        {
            ReadDiscreteImageDelegate readDiscreteImage;

            public PrivateBDiscreteImageList(ReadDiscreteImageDelegate readDiscreteImage)
            {
                this.readDiscreteImage = readDiscreteImage;
            }

            /// <summary>
            /// The int handle is wrapped before the delegate sees it; the delegate's return value
            /// passes through unchanged.
            /// </summary>
            public override int AddDiscreteImage(int discreteImage)
            {
                return readDiscreteImage(new BDiscreteImage(discreteImage));
            }
        }

        /// <summary>
        /// Keeps only the most recent discrete image; each call replaces the previous one.
        /// </summary>
        internal class PrivateSingleBDiscreteImageList : PrilaZoDiscreteImageListW
        {
            BDiscreteImage readDiscreteImage;

            public BDiscreteImage DiscreteImage
            {
                get 
                { 
                    // Null until AddDiscreteImage has been called at least once.
                    return readDiscreteImage; 
                }
            }

            public override int AddDiscreteImage(int discreteImage)
            {
                readDiscreteImage = new BDiscreteImage(discreteImage);
                // Always returns 1, whatever image was added.
                return 1;
            }
        }

        /// <summary>
        /// Appends every discrete image to a list owned by the caller, so results show up in that
        /// list directly.
        /// </summary>
        internal class PrivateMultiBDiscreteImageList : PrilaZoDiscreteImageListW
        {
            List<BDiscreteImage> list;

            public PrivateMultiBDiscreteImageList(List<BDiscreteImage> list)
            {
                this.list = list;
            }

            public override int AddDiscreteImage(int discreteImage)
            {
                list.Add(new BDiscreteImage(discreteImage));
                // Always returns 0 after appending.
                return 0;
            }
        }

        /// <summary>
        /// Wraps each native LiDAR point in a BLiDARPoint and forwards it to the BLiDAR given at
        /// construction.
        /// </summary>
        internal class PrivateBLiDAR : PrilaZoLiDAR
        {
            private BLiDAR bLiDAR;
            public PrivateBLiDAR(BLiDAR bLiDAR)
            {
                this.bLiDAR = bLiDAR;
            }

            public override void AddLiDARPoint(PrilaZoLiDARPoint lidarpoint)
            {
                // A new BLiDARPoint is created per point; the wrapper adds no filtering or
                // batching.
                bLiDAR.AddLiDARPoint(new BLiDARPoint(lidarpoint));
            }
        }
    }
}
