/*
 * Wraps an integer handle to a native data loader and exposes its operations as managed methods
 * that return BLerror codes: data-source management, ortho tiles and overlays, discrete-image
 * searches, geocoding, terrain, model and LiDAR loading, elevation and ground-length queries, and
 * raw area rendering. Every operation takes a reader lock on one shared ReaderWriterLock, checks
 * that the handle is still non-zero, and forwards to NatQUAVENIA. The constructor, Dispose and the
 * finalizer take the writer lock instead. Native results come back through receiver objects or
 * pinned one-slot arrays and are copied into out parameters. Each BitmapSource overload calls its
 * Bitmap twin and converts the result, and data-source changes are announced through
 * DataSourceUpdated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using System.Threading;

namespace CALTALOR
{
    /// <summary>
    /// Holds one native loader handle for the object's lifetime. Once Dispose or the finalizer has
    /// zeroed it, every member returns a sentinel (NaN, null, an empty list or
    /// BL_ERROR_NOT_INITIALIZED) instead of reaching native code.
    /// </summary>
    public class BDataLoader : IDisposable
    {
        /// <summary>
        /// Native handle, where zero means there is no usable loader, either because it was
        /// released or because zero was passed in. Every member tests it while holding the lock, so
        /// the test and the use see the same value.
        /// </summary>
        private int dataLoader;
        /// <summary>
        /// Ordinary calls take the reader side, so many can use the handle at once. Setup and
        /// teardown take the writer side, which makes a release wait until all in-flight calls have
        /// finished. Each acquire waits up to 60000 ms and, as ReaderWriterLock does, throws
        /// ApplicationException on timeout.
        /// </summary>
        private ReaderWriterLock rwl = new ReaderWriterLock();

        /// <summary>
        /// Internal, so instances are made only from inside this assembly around an existing
        /// handle. The field keeps the argument itself; any result of the clone call is not used.
        /// </summary>
        internal BDataLoader(int dataLoader)
        {
            // Acquired before the try block so that a timeout exception skips the finally and
            // never releases a lock that was not taken. Every member below uses the same order.
            rwl.AcquireWriterLock(60000);
            try
            {
                this.dataLoader = dataLoader;

                // Runs while the writer lock is held, so no reader can touch the handle until this
                // native call has returned.
                NatQUAVENIA.BDataLoader_Clone(dataLoader);
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Safe to call twice: the zero test makes a second call skip the native release and only
        /// suppress finalization again.
        /// </summary>
        public void Dispose()
        {
            // The writer lock waits for any reader still inside a native call, so the handle is
            // never released under a running operation.
            rwl.AcquireWriterLock(60000);
            try
            {
                if (dataLoader != 0)
                {
                    // Releases the native loader and then zeroes the handle, so later calls on
                    // this object return sentinels instead of passing a released handle to native
                    // code.
                    NatQUAVENIA.BDataLoader_Dispose(dataLoader);
                    dataLoader = 0;
                }

                // Called even when the handle was already zero, so the finalizer never runs after
                // any Dispose call.
                GC.SuppressFinalize(this);
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Runs only for objects that were never disposed, and does the same release-and-zero under
        /// the writer lock. It skips SuppressFinalize because finalization is already under way.
        /// </summary>
        ~BDataLoader()
        {
            rwl.AcquireWriterLock(60000);
            try
            {
                // The zero test keeps the finalizer from releasing a handle that Dispose already
                // released.
                if (dataLoader != 0)
                {
                    NatQUAVENIA.BDataLoader_Dispose(dataLoader);
                    dataLoader = 0;
                }
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Returns NaN instead of throwing when the handle is gone. Callers must test with
        /// double.IsNaN, because NaN never compares equal to itself.
        /// </summary>
        public double DefaultLatitude
        {
            get
            {
                rwl.AcquireReaderLock(60000);
                try
                {
                    // The handle is checked under the reader lock, so a concurrent Dispose cannot
                    // zero it between this test and the native call.
                    if (dataLoader == 0)
                        return Double.NaN;

                    return NatQUAVENIA.BDataLoader_GetDefaultLatitude(dataLoader);
                }
                finally
                {
                    rwl.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Same contract as DefaultLatitude, but asks for the default of the data source named by
        /// dataSourceID. The identifier goes to native code unchecked.
        /// </summary>
        public double GetDefaultLatitude(string dataSourceID)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                // Also yields NaN for a released handle, the same as the parameterless form.
                if (dataLoader == 0)
                    return Double.NaN;

                return NatQUAVENIA.BDataLoader_GetDefaultLatitude(dataLoader, dataSourceID);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Longitude counterpart of DefaultLatitude: NaN when there is no handle, otherwise the
        /// native default.
        /// </summary>
        public double DefaultLongitude
        {
            get
            {
                rwl.AcquireReaderLock(60000);
                try
                {
                    if (dataLoader == 0)
                        return Double.NaN;

                    return NatQUAVENIA.BDataLoader_GetDefaultLongitude(dataLoader);
                }
                finally
                {
                    rwl.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Longitude counterpart of GetDefaultLatitude(string), reading the named source's default
        /// instead of the loader-wide one.
        /// </summary>
        public double GetDefaultLongitude(string dataSourceID)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return Double.NaN;

                return NatQUAVENIA.BDataLoader_GetDefaultLongitude(dataLoader, dataSourceID);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Returns null when the handle is zero. Otherwise it returns whatever string the native
        /// loader reports, so callers must handle null.
        /// </summary>
        public string GetLastDataSourceUsed()
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return null;

                return NatQUAVENIA.BDataLoader_GetLastDataSourceUsed(dataLoader);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Backing delegate for DataSourceUpdated. The add and remove accessors replace it as a
        /// whole and never change it in place, so a reader that copied it keeps a stable invocation
        /// list.
        /// </summary>
        private DataSourceUpdatedHandler DataSourceUpdatedHelper;
        /// <summary>
        /// The custom accessors change the backing delegate without the reader/writer lock, using
        /// compare-and-swap retry loops. Subscribing therefore never waits behind a data-source
        /// call that holds the lock.
        /// </summary>
        public event DataSourceUpdatedHandler DataSourceUpdated
        {
            add
            {
                DataSourceUpdatedHandler prevHandler;
                // Snapshot of the current list. The loop below retries until no other thread has
                // changed the field between this read and the swap.
                DataSourceUpdatedHandler currHandler = DataSourceUpdatedHelper;
                do
                {
                    prevHandler = currHandler;
                    // Delegate.Combine builds a new delegate. Combining with a null prevHandler
                    // yields value alone, so the first subscriber needs no special case.
                    DataSourceUpdatedHandler newHandler = (DataSourceUpdatedHandler)Delegate.Combine(prevHandler, value);
                    // Stores newHandler only if the field still holds prevHandler, and returns the
                    // value it found. Example: T1 reads A; T2 swaps A to A+B; T1's swap then finds
                    // A+B, which differs from A, so T1 loops and combines onto A+B, giving A+B+C
                    // with nothing lost.
                    currHandler = Interlocked.CompareExchange(ref DataSourceUpdatedHelper, newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
            remove
            {
                DataSourceUpdatedHandler prevHandler;
                // Uses the same retry pattern as add, so removals racing with adds or other
                // removals all take effect.
                DataSourceUpdatedHandler currHandler = DataSourceUpdatedHelper;
                do
                {
                    prevHandler = currHandler;
                    // Delegate.Remove drops the last occurrence of value. Removing a handler that
                    // was never added leaves the list as it was, and removing the only handler
                    // leaves null.
                    DataSourceUpdatedHandler newHandler = (DataSourceUpdatedHandler)Delegate.Remove(prevHandler, value);
                    // If another thread changed the field after the snapshot, the swap fails and
                    // the removal is redone against the newer list.
                    currHandler = Interlocked.CompareExchange(ref DataSourceUpdatedHelper, newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
        }

        /// <summary>
        /// Registers a named source at the given priority through native code. Subscribers receive
        /// an Add event only when the native call returns BL_SUCCESS, and the native code is
        /// returned either way.
        /// </summary>
        public BLerror AddDataSource(int priority, string name)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                // With no handle, nothing is added and no event fires.
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_AddDataSource(dataLoader, priority, name);
                // Copied to a local so that an unsubscribe racing between the null test and the
                // call cannot make the invocation hit null.
                DataSourceUpdatedHandler handler = DataSourceUpdatedHelper;
                // Handlers run synchronously on the caller's thread, inside the reader lock,
                // before the error code is returned. A handler that blocks delays this call and
                // any pending Dispose.
                if (err == BLerror.BL_SUCCESS &&
                    handler != null)
                    handler(this, new DataSourceEventArgs(DataSourceEventArgs.DataSourceAction.Add, name));

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Fires Removing before the native removal and Removed only after it succeeds. Subscribers
        /// therefore see Removing even when the removal then fails.
        /// </summary>
        public BLerror RemoveDataSource(string name)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Fires while the source is still registered, whatever the outcome of the native
                // removal below.
                if (DataSourceUpdatedHelper != null)
                    DataSourceUpdatedHelper(this, new DataSourceEventArgs(DataSourceEventArgs.DataSourceAction.Removing, name));

                // The native result decides whether the follow-up Removed event is raised.
                BLerror err = NatQUAVENIA.BDataLoader_RemoveDataSource(dataLoader, name);
                // Read again here, so the list notified of Removed includes any change made by the
                // Removing handlers or by other threads in the meantime.
                DataSourceUpdatedHandler handler = DataSourceUpdatedHelper;
                if (err == BLerror.BL_SUCCESS &&
                    handler != null)
                    handler(this, new DataSourceEventArgs(DataSourceEventArgs.DataSourceAction.Removed, name));

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Uses the same Removing/Removed pair as RemoveDataSource, with a null name passed to
        /// subscribers to mean all sources at once.
        /// </summary>
        public BLerror ClearDataSources()
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Fires before the native clear, and fires even if the clear later fails.
                if (DataSourceUpdatedHelper != null)
                    DataSourceUpdatedHelper(this, new DataSourceEventArgs(DataSourceEventArgs.DataSourceAction.Removing, null));

                // Removed follows only when this call returns BL_SUCCESS.
                BLerror err = NatQUAVENIA.BDataLoader_ClearDataSources(dataLoader);
                DataSourceUpdatedHandler handler = DataSourceUpdatedHelper;
                if (err == BLerror.BL_SUCCESS &&
                    handler != null)
                    handler(this, new DataSourceEventArgs(DataSourceEventArgs.DataSourceAction.Removed, null));

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Always assigns the out list: an empty list when the handle is zero, otherwise whatever
        /// the receiver collected, even if err is a failure code. Unlike the other members, the
        /// failure case gives a non-null value.
        /// </summary>
        public BLerror GetDataSources(out List<string> dataSources)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    dataSources = new List<string>();
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // Each call gets a new receiver, so concurrent readers never share one. Its Value
                // is read only after the native call has returned.
                QUAVENIA.PrivateStringListReceiver dataSourcesReceiver = new QUAVENIA.PrivateStringListReceiver();

                BLerror err = NatQUAVENIA.BDataLoader_GetDataSources(dataLoader, dataSourcesReceiver);
                dataSources = dataSourcesReceiver.Value;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        #region Orthoimagery

        #region OrthoBaseLayer

        /// <summary>
        /// Public Bitmap entry with date. It allows three attempts; the private overload that takes
        /// maxRetries shows how exceptions are retried.
        /// </summary>
        public BLerror LoadOrthoBaseLayer(out Bitmap image, string qtreeKey, string baselayer, BLorientation orientation, string crs, string date)
        {
            return LoadOrthoBaseLayer(out image, qtreeKey, baselayer, orientation, crs, date, 3);
        }

        /// <summary>
        /// Reports every failure, and also a success that delivered no bitmap, as
        /// BL_ERROR_NOT_FOUND. The specific native code, including BL_ERROR_NOT_INITIALIZED, is not
        /// visible through this overload.
        /// </summary>
        public BLerror LoadOrthoBaseLayer(out BitmapSource image, string qtreeKey, string baselayer, BLorientation orientation, string crs, string date)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoBaseLayer(out retImage, qtreeKey, baselayer, orientation, crs, date, 3);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                // The conversion to a WPF BitmapSource runs after the Bitmap overload has released
                // its reader lock, so it does not hold up a Dispose.
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// With maxRetries 3 there are at most three native calls. Each retry is a recursive call
        /// from inside the catch block while this level still holds its reader lock;
        /// ReaderWriterLock lets a thread nest reader locks, and each level's finally releases one.
        /// Trace: 3 fails and recurses with 2, which fails and recurses with 1, which fails, logs
        /// Throwing and rethrows out through every outer level.
        /// </summary>
        private BLerror LoadOrthoBaseLayer(out Bitmap image, string qtreeKey, string baselayer, BLorientation orientation, string crs, string date, int maxRetries)
        {
            rwl.AcquireReaderLock(60000);
            // Created per call, after the lock is taken, so concurrent callers never share a
            // receiver.
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                // Set first because an out parameter must be assigned on every return path,
                // including the early return for a zero handle.
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Status codes come back as values. Only a thrown exception leads to the retry
                // path below.
                BLerror err = NatQUAVENIA.BDataLoader_LoadOrthoBaseLayer(dataLoader, imageReceiver, qtreeKey, baselayer, orientation, crs, date);
                if (err == BLerror.BL_SUCCESS)
                {
                    // A success code with no bitmap delivered is reported as corrupted data, not
                    // as success with a null image.
                    image = imageReceiver.Bitmap;
                    if (image == null)
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                }

                return err;
            }
            catch (Exception e)
            {
                // A count of 1 or less means this was the last allowed attempt, so the exception
                // is logged and rethrown.
                if (maxRetries > 1)
                {
                    // Logged at trace-debug level with the full exception text before the next
                    // attempt.
                    BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Retrying...\n" + e.ToString());
                    // The out parameter is passed through, so the deepest successful attempt sets
                    // it for the caller.
                    return LoadOrthoBaseLayer(out image, qtreeKey, baselayer, orientation, crs, date, maxRetries - 1);
                }

                BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Throwing...\n" + e.ToString());
                // A bare throw keeps the original exception and stack trace.
                throw;
            }
            finally
            {
                // Clears the receiver whether the call returned, failed or threw. On success,
                // image already holds the receiver's bitmap reference by this point.
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Overload without a date. It also allows three attempts.
        /// </summary>
        public BLerror LoadOrthoBaseLayer(out Bitmap image, string qtreeKey, string baselayer, BLorientation orientation, string crs)
        {
            return LoadOrthoBaseLayer(out image, qtreeKey, baselayer, orientation, crs, 3);
        }

        /// <summary>
        /// BitmapSource form without a date. Every failure becomes BL_ERROR_NOT_FOUND here too.
        /// </summary>
        public BLerror LoadOrthoBaseLayer(out BitmapSource image, string qtreeKey, string baselayer, BLorientation orientation, string crs)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoBaseLayer(out retImage, qtreeKey, baselayer, orientation, crs, 3);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Same retry scheme as the date overload, with at most maxRetries attempts, but the native
        /// call gets no date argument.
        /// </summary>
        private BLerror LoadOrthoBaseLayer(out Bitmap image, string qtreeKey, string baselayer, BLorientation orientation, string crs, int maxRetries)
        {
            rwl.AcquireReaderLock(60000);
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                image = null;

                // Returns without calling native code. Image stays null from the line above.
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadOrthoBaseLayer(dataLoader, imageReceiver, qtreeKey, baselayer, orientation, crs);
                if (err == BLerror.BL_SUCCESS)
                {
                    // Success with no bitmap again becomes
                    // BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED.
                    image = imageReceiver.Bitmap;
                    if (image == null)
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                }

                return err;
            }
            catch (Exception e)
            {
                // The recursion below stops once the count reaches 1.
                if (maxRetries > 1)
                {
                    BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Retrying...\n" + e.ToString());
                    return LoadOrthoBaseLayer(out image, qtreeKey, baselayer, orientation, crs, maxRetries - 1);
                }

                BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Throwing...\n" + e.ToString());
                // After the last attempt the native exception reaches the caller unchanged.
                throw;
            }
            finally
            {
                // Runs on every level of the recursion, so each nested reader lock is released
                // exactly once.
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Overload with orientation only, leaving crs and date out of the native call. It allows
        /// three attempts.
        /// </summary>
        public BLerror LoadOrthoBaseLayer(out Bitmap image, string qtreeKey, string baselayer, BLorientation orientation)
        {
            return LoadOrthoBaseLayer(out image, qtreeKey, baselayer, orientation, 3);
        }

        /// <summary>
        /// BitmapSource wrapper that gives up the exact error code and reports failures as
        /// BL_ERROR_NOT_FOUND.
        /// </summary>
        public BLerror LoadOrthoBaseLayer(out BitmapSource image, string qtreeKey, string baselayer, BLorientation orientation)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoBaseLayer(out retImage, qtreeKey, baselayer, orientation, 3);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Retrying loader for the orientation-only form. It follows the same count-down rule and
        /// rethrows after the last attempt.
        /// </summary>
        private BLerror LoadOrthoBaseLayer(out Bitmap image, string qtreeKey, string baselayer, BLorientation orientation, int maxRetries)
        {
            rwl.AcquireReaderLock(60000);
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Only qtreeKey, baselayer and orientation reach native code here.
                BLerror err = NatQUAVENIA.BDataLoader_LoadOrthoBaseLayer(dataLoader, imageReceiver, qtreeKey, baselayer, orientation);
                if (err == BLerror.BL_SUCCESS)
                {
                    // A null bitmap on success becomes the corrupted-data code.
                    image = imageReceiver.Bitmap;
                    if (image == null)
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                }

                return err;
            }
            catch (Exception e)
            {
                // A count above 1 leaves room for another attempt; otherwise the exception
                // propagates.
                if (maxRetries > 1)
                {
                    BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Retrying...\n" + e.ToString());
                    return LoadOrthoBaseLayer(out image, qtreeKey, baselayer, orientation, maxRetries - 1);
                }

                BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Throwing...\n" + e.ToString());
                throw;
            }
            finally
            {
                // The receiver is cleared before the lock is released, on every path out.
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Shortest base-layer form: just the tile key and layer, with three attempts.
        /// </summary>
        public BLerror LoadOrthoBaseLayer(out Bitmap image, string qtreeKey, string baselayer)
        {
            return LoadOrthoBaseLayer(out image, qtreeKey, baselayer, 3);
        }

        /// <summary>
        /// BitmapSource form of the shortest overload, with the same mapping of failures to
        /// BL_ERROR_NOT_FOUND.
        /// </summary>
        public BLerror LoadOrthoBaseLayer(out BitmapSource image, string qtreeKey, string baselayer)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoBaseLayer(out retImage, qtreeKey, baselayer, 3);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Retrying loader for the key-and-layer form, with the same recursion and lock nesting as
        /// the other private overloads.
        /// </summary>
        private BLerror LoadOrthoBaseLayer(out Bitmap image, string qtreeKey, string baselayer, int maxRetries)
        {
            rwl.AcquireReaderLock(60000);
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // No orientation, crs or date is passed, so the native side chooses what to use
                // for them.
                BLerror err = NatQUAVENIA.BDataLoader_LoadOrthoBaseLayer(dataLoader, imageReceiver, qtreeKey, baselayer);
                if (err == BLerror.BL_SUCCESS)
                {
                    image = imageReceiver.Bitmap;
                    if (image == null)
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                }

                return err;
            }
            catch (Exception e)
            {
                // Each failed attempt with retries left is logged as Retrying before the recursive
                // call.
                if (maxRetries > 1)
                {
                    BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Retrying...\n" + e.ToString());
                    return LoadOrthoBaseLayer(out image, qtreeKey, baselayer, maxRetries - 1);
                }

                BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Throwing...\n" + e.ToString());
                throw;
            }
            finally
            {
                // Clearing the receiver here also covers the early NOT_INITIALIZED return.
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        #endregion

        #region OrthoOverlay

        /// <summary>
        /// Overlay counterpart of the base-layer loader, but with no retry: an exception from the
        /// native call passes straight out after the finally clears the receiver and drops the
        /// lock.
        /// </summary>
        public BLerror LoadOrthoOverlay(out Bitmap image, string qtreeKey, string overlay, BLorientation orientation, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            // Created after the lock and released in finally, as in the base-layer loaders.
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // A status code other than BL_SUCCESS is returned as is, with image left null.
                BLerror err = NatQUAVENIA.BDataLoader_LoadOrthoOverlay(dataLoader, imageReceiver, qtreeKey, overlay, orientation, crs, date);
                if (err == BLerror.BL_SUCCESS)
                {
                    // Success with no bitmap is reported as corrupted data.
                    image = imageReceiver.Bitmap;
                    if (image == null)
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                }

                return err;
            }
            finally
            {
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Converts the overlay Bitmap and reports every failure as BL_ERROR_NOT_FOUND.
        /// </summary>
        public BLerror LoadOrthoOverlay(out BitmapSource image, string qtreeKey, string overlay, BLorientation orientation, string crs, string date)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoOverlay(out retImage, qtreeKey, overlay, orientation, crs, date);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Overlay without a date. There is a single native attempt.
        /// </summary>
        public BLerror LoadOrthoOverlay(out Bitmap image, string qtreeKey, string overlay, BLorientation orientation, string crs)
        {
            rwl.AcquireReaderLock(60000);
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Omits date from the native call; otherwise the same as the date overload.
                BLerror err = NatQUAVENIA.BDataLoader_LoadOrthoOverlay(dataLoader, imageReceiver, qtreeKey, overlay, orientation, crs);
                if (err == BLerror.BL_SUCCESS)
                {
                    image = imageReceiver.Bitmap;
                    if (image == null)
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                }

                return err;
            }
            finally
            {
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form of the overlay without a date.
        /// </summary>
        public BLerror LoadOrthoOverlay(out BitmapSource image, string qtreeKey, string overlay, BLorientation orientation, string crs)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoOverlay(out retImage, qtreeKey, overlay, orientation, crs);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Overlay with orientation only. There is no retry.
        /// </summary>
        public BLerror LoadOrthoOverlay(out Bitmap image, string qtreeKey, string overlay, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Passes only the key, overlay name and orientation.
                BLerror err = NatQUAVENIA.BDataLoader_LoadOrthoOverlay(dataLoader, imageReceiver, qtreeKey, overlay, orientation);
                if (err == BLerror.BL_SUCCESS)
                {
                    image = imageReceiver.Bitmap;
                    if (image == null)
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                }

                return err;
            }
            finally
            {
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Converts the orientation-only overlay, with failures collapsed to BL_ERROR_NOT_FOUND.
        /// </summary>
        public BLerror LoadOrthoOverlay(out BitmapSource image, string qtreeKey, string overlay, BLorientation orientation)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoOverlay(out retImage, qtreeKey, overlay, orientation);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Minimal overlay form: tile key and overlay name.
        /// </summary>
        public BLerror LoadOrthoOverlay(out Bitmap image, string qtreeKey, string overlay)
        {
            rwl.AcquireReaderLock(60000);
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Native code picks every other parameter itself.
                BLerror err = NatQUAVENIA.BDataLoader_LoadOrthoOverlay(dataLoader, imageReceiver, qtreeKey, overlay);
                if (err == BLerror.BL_SUCCESS)
                {
                    image = imageReceiver.Bitmap;
                    if (image == null)
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                }

                return err;
            }
            finally
            {
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form of the minimal overlay. A null Bitmap with a success code still yields
        /// BL_ERROR_NOT_FOUND.
        /// </summary>
        public BLerror LoadOrthoOverlay(out BitmapSource image, string qtreeKey, string overlay)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoOverlay(out retImage, qtreeKey, overlay);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        #endregion

        #region DiscreteImage

        /// <summary>
        /// Fetches one discrete image by identifier. The out value is whatever the single-item list
        /// holds after the call, assigned even when err reports failure, and null when the handle
        /// is zero.
        /// </summary>
        public BLerror GetDiscreteImage(out BDiscreteImage discreteImage, string discreteImageID)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    discreteImage = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // Collects at most the one image that the DiscreteImage property exposes. It is
                // created per call, so concurrent lookups do not mix results.
                QUAVENIA.PrivateSingleBDiscreteImageList discreteImages = new QUAVENIA.PrivateSingleBDiscreteImageList();

                BLerror err = NatQUAVENIA.BDataLoader_GetDiscreteImage(dataLoader, discreteImages, discreteImageID);
                discreteImage = discreteImages.DiscreteImage;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Point lookup with orientation, crs and date that returns a single image through the out
        /// parameter. As with GetDiscreteImage, the out value is read regardless of err.
        /// </summary>
        public BLerror FindDiscreteImage(out BDiscreteImage discreteImage, double x, double y, BLorientation orientation, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    discreteImage = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                QUAVENIA.PrivateSingleBDiscreteImageList discreteImages = new QUAVENIA.PrivateSingleBDiscreteImageList();

                // The coordinates x and y are passed through unchanged; their meaning follows crs.
                BLerror err = NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, discreteImages, x, y, orientation, crs, date);
                discreteImage = discreteImages.DiscreteImage;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Point lookup without a date; otherwise the same as the overload above.
        /// </summary>
        public BLerror FindDiscreteImage(out BDiscreteImage discreteImage, double x, double y, BLorientation orientation, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    discreteImage = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                QUAVENIA.PrivateSingleBDiscreteImageList discreteImages = new QUAVENIA.PrivateSingleBDiscreteImageList();

                BLerror err = NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, discreteImages, x, y, orientation, crs);
                discreteImage = discreteImages.DiscreteImage;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Point lookup that passes only orientation after the coordinates.
        /// </summary>
        public BLerror FindDiscreteImage(out BDiscreteImage discreteImage, double x, double y, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    discreteImage = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                QUAVENIA.PrivateSingleBDiscreteImageList discreteImages = new QUAVENIA.PrivateSingleBDiscreteImageList();

                BLerror err = NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, discreteImages, x, y, orientation);
                discreteImage = discreteImages.DiscreteImage;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Point lookup with coordinates only.
        /// </summary>
        public BLerror FindDiscreteImage(out BDiscreteImage discreteImage, double x, double y)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    discreteImage = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                QUAVENIA.PrivateSingleBDiscreteImageList discreteImages = new QUAVENIA.PrivateSingleBDiscreteImageList();

                // Native defaults apply to orientation, crs and date.
                BLerror err = NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, discreteImages, x, y);
                discreteImage = discreteImages.DiscreteImage;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Callback form: results reach the caller only through readDiscreteImageDelegate, which is
        /// wrapped for the native call. The return value carries just the status.
        /// </summary>
        public BLerror FindDiscreteImage(ReadDiscreteImageDelegate readDiscreteImageDelegate, double x, double y, BLorientation orientation, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // The wrapper is created per call and is not kept after the method returns.
                return NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), x, y, orientation, crs, date);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Callback form without a date.
        /// </summary>
        public BLerror FindDiscreteImage(ReadDiscreteImageDelegate readDiscreteImageDelegate, double x, double y, BLorientation orientation, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), x, y, orientation, crs);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Callback form with orientation only.
        /// </summary>
        public BLerror FindDiscreteImage(ReadDiscreteImageDelegate readDiscreteImageDelegate, double x, double y, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), x, y, orientation);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Callback form with coordinates only.
        /// </summary>
        public BLerror FindDiscreteImage(ReadDiscreteImageDelegate readDiscreteImageDelegate, double x, double y)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), x, y);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// List form: results go into the caller-supplied discreteImagesList through the wrapper.
        /// Because callers write into the list, it should not be shared across threads during the
        /// call.
        /// </summary>
        public BLerror FindDiscreteImage(List<BDiscreteImage> discreteImagesList, double x, double y, BLorientation orientation, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // The native call fills the list. The status code is the only return value.
                return NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), x, y, orientation, crs, date);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// List form without a date.
        /// </summary>
        public BLerror FindDiscreteImage(List<BDiscreteImage> discreteImagesList, double x, double y, BLorientation orientation, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), x, y, orientation, crs);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// List form with orientation only.
        /// </summary>
        public BLerror FindDiscreteImage(List<BDiscreteImage> discreteImagesList, double x, double y, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), x, y, orientation);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// List form with coordinates only.
        /// </summary>
        public BLerror FindDiscreteImage(List<BDiscreteImage> discreteImagesList, double x, double y)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImage(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), x, y);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Plural search at a point, with results delivered to readDiscreteImageDelegate. It calls
        /// a separate native entry from the single-image FindDiscreteImage.
        /// </summary>
        public BLerror FindDiscreteImages(ReadDiscreteImageDelegate readDiscreteImageDelegate, double x, double y, BLorientation orientation, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Goes to BDataLoader_FindDiscreteImages, not BDataLoader_FindDiscreteImage.
                return NatQUAVENIA.BDataLoader_FindDiscreteImages(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), x, y, orientation, crs, date);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Plural callback search without a date.
        /// </summary>
        public BLerror FindDiscreteImages(ReadDiscreteImageDelegate readDiscreteImageDelegate, double x, double y, BLorientation orientation, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImages(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), x, y, orientation, crs);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Plural callback search with orientation only.
        /// </summary>
        public BLerror FindDiscreteImages(ReadDiscreteImageDelegate readDiscreteImageDelegate, double x, double y, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImages(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), x, y, orientation);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Plural callback search with coordinates only.
        /// </summary>
        public BLerror FindDiscreteImages(ReadDiscreteImageDelegate readDiscreteImageDelegate, double x, double y)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImages(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), x, y);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Plural search that collects the results into discreteImagesList.
        /// </summary>
        public BLerror FindDiscreteImages(List<BDiscreteImage> discreteImagesList, double x, double y, BLorientation orientation, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImages(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), x, y, orientation, crs, date);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Plural list search without a date.
        /// </summary>
        public BLerror FindDiscreteImages(List<BDiscreteImage> discreteImagesList, double x, double y, BLorientation orientation, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImages(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), x, y, orientation, crs);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Plural list search with orientation only.
        /// </summary>
        public BLerror FindDiscreteImages(List<BDiscreteImage> discreteImagesList, double x, double y, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImages(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), x, y, orientation);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Plural list search with coordinates only.
        /// </summary>
        public BLerror FindDiscreteImages(List<BDiscreteImage> discreteImagesList, double x, double y)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImages(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), x, y);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Searches the rectangle from (xMin, yMin) to (xMax, yMax) and delivers each result to the
        /// callback. The bounds are passed as given, with no check that min is below max.
        /// </summary>
        public BLerror FindDiscreteImagesByExtent(ReadDiscreteImageDelegate readDiscreteImageDelegate, double xMin, double yMin, double xMax, double yMax, BLorientation orientation, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // The rectangle bounds and the optional filters go straight to native code.
                return NatQUAVENIA.BDataLoader_FindDiscreteImagesByExtent(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), xMin, yMin, xMax, yMax, orientation, crs, date);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Extent search without a date, using the callback.
        /// </summary>
        public BLerror FindDiscreteImagesByExtent(ReadDiscreteImageDelegate readDiscreteImageDelegate, double xMin, double yMin, double xMax, double yMax, BLorientation orientation, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImagesByExtent(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), xMin, yMin, xMax, yMax, orientation, crs);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Extent search with orientation only, using the callback.
        /// </summary>
        public BLerror FindDiscreteImagesByExtent(ReadDiscreteImageDelegate readDiscreteImageDelegate, double xMin, double yMin, double xMax, double yMax, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImagesByExtent(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), xMin, yMin, xMax, yMax, orientation);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Extent search with the bounds alone, using the callback.
        /// </summary>
        public BLerror FindDiscreteImagesByExtent(ReadDiscreteImageDelegate readDiscreteImageDelegate, double xMin, double yMin, double xMax, double yMax)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImagesByExtent(dataLoader, new QUAVENIA.PrivateBDiscreteImageList(readDiscreteImageDelegate), xMin, yMin, xMax, yMax);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Extent search that collects the results into the caller's list.
        /// </summary>
        public BLerror FindDiscreteImagesByExtent(List<BDiscreteImage> discreteImagesList, double xMin, double yMin, double xMax, double yMax, BLorientation orientation, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImagesByExtent(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), xMin, yMin, xMax, yMax, orientation, crs, date);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// List extent search without a date.
        /// </summary>
        public BLerror FindDiscreteImagesByExtent(List<BDiscreteImage> discreteImagesList, double xMin, double yMin, double xMax, double yMax, BLorientation orientation, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImagesByExtent(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), xMin, yMin, xMax, yMax, orientation, crs);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// List extent search with orientation only.
        /// </summary>
        public BLerror FindDiscreteImagesByExtent(List<BDiscreteImage> discreteImagesList, double xMin, double yMin, double xMax, double yMax, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImagesByExtent(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), xMin, yMin, xMax, yMax, orientation);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// List extent search with the bounds alone.
        /// </summary>
        public BLerror FindDiscreteImagesByExtent(List<BDiscreteImage> discreteImagesList, double xMin, double yMin, double xMax, double yMax)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_FindDiscreteImagesByExtent(dataLoader, new QUAVENIA.PrivateMultiBDiscreteImageList(discreteImagesList), xMin, yMin, xMax, yMax);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Resolves a location string, and the resulting attributes are handed to
        /// attributesReceiver through a per-call wrapper. Only the status is returned.
        /// </summary>
        public BLerror PerformGeocoding(BAttributesReceiver attributesReceiver, string location)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // The wrapper adapts the caller's receiver for the native callback.
                BLerror err = NatQUAVENIA.BDataLoader_PerformGeoCoding(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), location);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Reverse lookup of the point (x, y), with level passed unchanged to native code. The
        /// attributes arrive through the receiver.
        /// </summary>
        public BLerror PerformReverseGeocoding(BAttributesReceiver attributesReceiver, double x, double y, int level)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_PerformReverseGeocoding(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), x, y, level);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        #region Auxiliary data

        /// <summary>
        /// Private, so only code in this class can use the date-bearing terrain load. The grid is
        /// filled through the wrapper.
        /// </summary>
        private BLerror LoadDTM(BDTMGrid dtmGrid, string qtreeKey, string layer, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // The result goes into dtmGrid. The returned code tells whether that fill
                // succeeded.
                BLerror err = NatQUAVENIA.BDataLoader_LoadDTM(dataLoader, new QUAVENIA.PrivateBDTMGrid(dtmGrid), qtreeKey, layer, crs, date);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Public terrain load with crs. It fills the caller's BDTMGrid in place.
        /// </summary>
        public BLerror LoadDTM(BDTMGrid dtmGrid, string qtreeKey, string layer, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadDTM(dataLoader, new QUAVENIA.PrivateBDTMGrid(dtmGrid), qtreeKey, layer, crs);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Terrain load by tile key and layer only.
        /// </summary>
        public BLerror LoadDTM(BDTMGrid dtmGrid, string qtreeKey, string layer)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadDTM(dataLoader, new QUAVENIA.PrivateBDTMGrid(dtmGrid), qtreeKey, layer);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Private model load that includes a date. Like the private LoadDTM, it is reachable only
        /// within this class.
        /// </summary>
        private BLerror LoadModel(BModel model, string qtreeKey, string layer, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // The model object is filled through a per-call receiver wrapper.
                BLerror err = NatQUAVENIA.BDataLoader_LoadModel(dataLoader, new QUAVENIA.PrivateModelReceiver(model), qtreeKey, layer, crs, date);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Public model load with layer and crs.
        /// </summary>
        public BLerror LoadModel(BModel model, string qtreeKey, string layer, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadModel(dataLoader, new QUAVENIA.PrivateModelReceiver(model), qtreeKey, layer, crs);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Model load by tile key and layer.
        /// </summary>
        public BLerror LoadModel(BModel model, string qtreeKey, string layer)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadModel(dataLoader, new QUAVENIA.PrivateModelReceiver(model), qtreeKey, layer);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Model load by tile key alone.
        /// </summary>
        public BLerror LoadModel(BModel model, string qtreeKey)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadModel(dataLoader, new QUAVENIA.PrivateModelReceiver(model), qtreeKey);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Loads LiDAR for a tile into the caller's BLiDAR, with layer, crs and date.
        /// </summary>
        public BLerror LoadLiDAR(BLiDAR lidar, string qtreeKey, string layer, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // The caller's object receives the points. The returned code is the only other
                // output.
                BLerror err = NatQUAVENIA.BDataLoader_LoadLiDAR(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), qtreeKey, layer, crs, date);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// LiDAR tile load without a date.
        /// </summary>
        public BLerror LoadLiDAR(BLiDAR lidar, string qtreeKey, string layer, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadLiDAR(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), qtreeKey, layer, crs);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// LiDAR tile load with layer only.
        /// </summary>
        public BLerror LoadLiDAR(BLiDAR lidar, string qtreeKey, string layer)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadLiDAR(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), qtreeKey, layer);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Loads LiDAR within the given radius of (x, y) instead of by tile key.
        /// </summary>
        public BLerror LoadLiDARArea(BLiDAR lidar, double x, double y, double radius, string layer, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadLiDARArea(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), x, y, radius, layer, crs, date);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Radius-based LiDAR load without a date.
        /// </summary>
        public BLerror LoadLiDARArea(BLiDAR lidar, double x, double y, double radius, string layer, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadLiDARArea(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), x, y, radius, layer, crs);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Radius-based LiDAR load with layer only.
        /// </summary>
        public BLerror LoadLiDARArea(BLiDAR lidar, double x, double y, double radius, string layer)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err = NatQUAVENIA.BDataLoader_LoadLiDARArea(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), x, y, radius, layer);

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Polygon form: points is a flat array of x,y pairs. The count passed is points.Length /
        /// 2, so 8 doubles give 4 vertices, and an odd length such as 7 gives 3 vertices with the
        /// last value unused.
        /// </summary>
        public unsafe BLerror LoadLiDARArea(BLiDAR lidar, double[] points, string layer, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err;
                // Pins the array so the garbage collector cannot move it while native code reads
                // through the raw pointer.
                fixed (double* pointsPtr = points)
                {
                    // The pointer wrapper is created and used only inside the fixed block, the
                    // only place where the address is valid.
                    err = NatQUAVENIA.BDataLoader_LoadLiDARArea(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), points.Length / 2, new SWIGTYPE_p_double((IntPtr)pointsPtr, false), layer, crs, date);
                }

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Polygon LiDAR load without a date, using the same pairs rule and pinning.
        /// </summary>
        public unsafe BLerror LoadLiDARArea(BLiDAR lidar, double[] points, string layer, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err;
                // The pointer stays valid only until this fixed block ends.
                fixed (double* pointsPtr = points)
                {
                    err = NatQUAVENIA.BDataLoader_LoadLiDARArea(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), points.Length / 2, new SWIGTYPE_p_double((IntPtr)pointsPtr, false), layer, crs);
                }

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Polygon LiDAR load with layer only.
        /// </summary>
        public unsafe BLerror LoadLiDARArea(BLiDAR lidar, double[] points, string layer)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                BLerror err;
                // Pins points for the duration of the native call.
                fixed (double* pointsPtr = points)
                {
                    err = NatQUAVENIA.BDataLoader_LoadLiDARArea(dataLoader, new QUAVENIA.PrivateBLiDAR(lidar), points.Length / 2, new SWIGTYPE_p_double((IntPtr)pointsPtr, false), layer);
                }

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Lists the available data of one datatype. The out array is null when the handle is zero,
        /// and otherwise whatever the receiver assembled, even if err reports failure.
        /// </summary>
        public BLerror GetAvailableData(out AvailableData[] availableData, BLdatatype datatype)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    availableData = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // Created per call. Its AvailableDataArray is read after the native call returns.
                QUAVENIA.PrivateAvailablaDataReceiver availableDataReceiver = new QUAVENIA.PrivateAvailablaDataReceiver();

                BLerror err = NatQUAVENIA.BDataLoader_GetAvailableData(dataLoader, availableDataReceiver, datatype);
                availableData = availableDataReceiver.AvailableDataArray;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Same as above, limited to one data source.
        /// </summary>
        public BLerror GetAvailableData(out AvailableData[] availableData, BLdatatype datatype, string dataSourceID)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    availableData = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                QUAVENIA.PrivateAvailablaDataReceiver availableDataReceiver = new QUAVENIA.PrivateAvailablaDataReceiver();

                // dataSourceID is passed unchanged to native code.
                BLerror err = NatQUAVENIA.BDataLoader_GetAvailableData(dataLoader, availableDataReceiver, datatype, dataSourceID);
                availableData = availableDataReceiver.AvailableDataArray;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        #endregion

        #region Base data

        /// <summary>
        /// Queries metadata for a layer and orientation. Attribute values go to the caller's
        /// receiver, not to a return value.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }
        /// <summary>
        /// Layer metadata limited to one data source.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, string dataSourceID)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, dataSourceID);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Metadata at the point (x, y) at the given level, with crs and date.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double x, double y, int level, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, x, y, level, crs, date);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Point metadata with date, limited to one data source.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double x, double y, int level, string crs, string date, string dataSourceID)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, x, y, level, crs, date, dataSourceID);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Point metadata without a date.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double x, double y, int level, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, x, y, level, crs);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Point metadata with only level after the coordinates.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double x, double y, int level)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, x, y, level);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Metadata for the rectangle (xmin, ymin)–(xmax, ymax), with crs and date.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double xmin, double ymin, double xmax, double ymax, string crs, string date)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, xmin, ymin, xmax, ymax, crs, date);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Rectangle metadata with date, limited to one data source.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double xmin, double ymin, double xmax, double ymax, string crs, string date, string dataSourceID)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, xmin, ymin, xmax, ymax, crs, date, dataSourceID);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Rectangle metadata without a date.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double xmin, double ymin, double xmax, double ymax, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, xmin, ymin, xmax, ymax, crs);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Rectangle metadata with the bounds only.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double xmin, double ymin, double xmax, double ymax)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                return NatQUAVENIA.BDataLoader_GetDataInformation(dataLoader, new QUAVENIA.PrivateAttributesReceiver(attributesReceiver), datatype, layer, orientation, xmin, ymin, xmax, ymax);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Gives NaN when the handle is zero. Otherwise heightArr[0] is copied out after the call
        /// even on failure, so it stays 0 if native code did not write it.
        /// </summary>
        public BLerror CalculateElevation(out double height, double x, double y, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    height = Double.NaN;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // A one-element array serves as the native output slot. Pinning it gives native
                // code a stable address to write the height to.
                double[] heightArr = new double[1];
                unsafe
                {
                    // The pointer is valid only inside this block, which is why the read of
                    // heightArr[0] happens here too.
                    fixed (double* heightArrPtr = heightArr)
                    {
                        BLerror err = NatQUAVENIA.BDataLoader_CalculateElevation(dataLoader, new SWIGTYPE_p_double((IntPtr)heightArrPtr, false), x, y, crs);

                        height = heightArr[0];
                        return err;
                    }
                }
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Elevation at (x, y) without a crs argument; otherwise the same as above.
        /// </summary>
        public BLerror CalculateElevation(out double height, double x, double y)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    height = Double.NaN;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // One pinned slot receives the computed height.
                double[] heightArr = new double[1];
                unsafe
                {
                    fixed (double* heightArrPtr = heightArr)
                    {
                        BLerror err = NatQUAVENIA.BDataLoader_CalculateElevation(dataLoader, new SWIGTYPE_p_double((IntPtr)heightArrPtr, false), x, y);

                        height = heightArr[0];
                        return err;
                    }
                }
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Returns the ground length between two points and the points of the computed path. When
        /// the handle is zero, lengthInMeters is NaN and pointsArray is null.
        /// </summary>
        public BLerror CalculateGroundLength(out double lengthInMeters, out double[] pointsArray, double inix, double iniy, double dstx, double dsty, string crs)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    lengthInMeters = Double.NaN;
                    pointsArray = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // Three output slots are pinned below: the length, the point count and the
                // coordinates.
                double[] lenghtInMetersArr = new double[1];
                int[] numPointsArr = new int[1];
                // A fixed buffer of 22 doubles that native code fills with x,y pairs.
                double[] pointsArr = new double[22];

                unsafe
                {
                    fixed (double* lenghtInMetersArrPtr = lenghtInMetersArr)
                    {
                        fixed (int* numPointsArrPtr = numPointsArr)
                        {
                            fixed (double* pointsArrPtr = pointsArr)
                            {
                                // Every output pointer is built inside the three nested fixed
                                // blocks, so all addresses are pinned during the call.
                                BLerror err = NatQUAVENIA.BDataLoader_CalculateGroundLength(dataLoader, new SWIGTYPE_p_double((IntPtr)lenghtInMetersArrPtr, false), new SWIGTYPE_p_int((IntPtr)numPointsArrPtr, false), new SWIGTYPE_p_double((IntPtr)pointsArrPtr, false), inix, iniy, dstx, dsty, crs);
                                lengthInMeters = lenghtInMetersArr[0];

                                // Sizes the result from the reported count: 3 points give an array
                                // of 6, filled from pointsArr[0..5]. A count of 0 gives an empty
                                // array.
                                pointsArray = new double[2 * numPointsArr[0]];
                                // Copies element by element from the buffer into the right-sized
                                // array returned to the caller.
                                for (int i = 0; i < pointsArray.Length; i++)
                                    pointsArray[i] = pointsArr[i];

                                return err;
                            }
                        }
                    }
                }
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Ground length without a crs argument, using the same buffers and copy.
        /// </summary>
        public BLerror CalculateGroundLength(out double lengthInMeters, out double[] pointsArray, double inix, double iniy, double dstx, double dsty)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                if (dataLoader == 0)
                {
                    lengthInMeters = Double.NaN;
                    pointsArray = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                double[] lenghtInMetersArr = new double[1];
                int[] numPointsArr = new int[1];
                // The same 22-double coordinate buffer as the crs overload.
                double[] pointsArr = new double[22];

                unsafe
                {
                    fixed (double* lenghtInMetersArrPtr = lenghtInMetersArr)
                    {
                        fixed (int* numPointsArrPtr = numPointsArr)
                        {
                            fixed (double* pointsArrPtr = pointsArr)
                            {
                                // Native code writes the length, the count and the coordinates
                                // into the pinned slots.
                                BLerror err = NatQUAVENIA.BDataLoader_CalculateGroundLength(dataLoader, new SWIGTYPE_p_double((IntPtr)lenghtInMetersArrPtr, false), new SWIGTYPE_p_int((IntPtr)numPointsArrPtr, false), new SWIGTYPE_p_double((IntPtr)pointsArrPtr, false), inix, iniy, dstx, dsty);
                                lengthInMeters = lenghtInMetersArr[0];

                                // The output length is twice the reported point count.
                                pointsArray = new double[2 * numPointsArr[0]];
                                for (int i = 0; i < pointsArray.Length; i++)
                                    pointsArray[i] = pointsArr[i];

                                return err;
                            }
                        }
                    }
                }
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        #endregion

        #region Raw imagery data
        
        /// <summary>
        /// Renders the rectangle (xMin, yMin)–(xMax, yMax) at width × height through a
        /// PrivateBImage whose line buffer is sized from width. The Bitmap is taken from the buffer
        /// only on success, so any failure leaves image null.
        /// </summary>
        public unsafe BLerror LoadOrthoArea(out Bitmap image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer, string styles, string time)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Created per call, so concurrent renders do not share a line buffer.
                QUAVENIA.PrivateBImage imageBuffer = new QUAVENIA.PrivateBImage(width);

                // Starts as UNSPECIFIED so the variable has a value outside the pinned block.
                BLerror err = BLerror.BL_ERROR_UNSPECIFIED;
                lock (imageBuffer)
                {

                    // Pins the managed line array so native code can write into it by address.
                    fixed (byte* bufferPtr = imageBuffer.line)
                    {
                        // linePtr must be set inside the fixed block, where the pinned address is
                        // valid. Native code reaches the buffer through it during the call.
                        imageBuffer.linePtr = new SWIGTYPE_p_unsigned_char((IntPtr)bufferPtr, false);
                        err = NatQUAVENIA.BDataLoader_LoadOrthoArea(dataLoader, imageBuffer, xMin, yMin, xMax, yMax, crs, width, height, orientation, baselayer, styles, time);
                    }
                }

                // On failure the partially built bitmap is not returned.
                if (err == BLerror.BL_SUCCESS)
                    image = imageBuffer.bitmap;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Converts the rendered area to a BitmapSource and reports every failure as
        /// BL_ERROR_NOT_FOUND.
        /// </summary>
        public BLerror LoadOrthoArea(out BitmapSource image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer, string styles, string time)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoArea(out retImage, xMin, yMin, xMax, yMax, crs, width, height, orientation, baselayer, styles, time);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Area render without a time value; otherwise the same as above.
        /// </summary>
        public unsafe BLerror LoadOrthoArea(out Bitmap image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer, string styles)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // The line buffer width must match the width passed to native code below.
                QUAVENIA.PrivateBImage imageBuffer = new QUAVENIA.PrivateBImage(width);

                BLerror err = BLerror.BL_ERROR_UNSPECIFIED;
                lock (imageBuffer)
                {

                    // Keeps the line array fixed in memory for the native call.
                    fixed (byte* bufferPtr = imageBuffer.line)
                    {
                        imageBuffer.linePtr = new SWIGTYPE_p_unsigned_char((IntPtr)bufferPtr, false);
                        err = NatQUAVENIA.BDataLoader_LoadOrthoArea(dataLoader, imageBuffer, xMin, yMin, xMax, yMax, crs, width, height, orientation, baselayer, styles);
                    }
                }

                // The bitmap is returned only on BL_SUCCESS.
                if (err == BLerror.BL_SUCCESS)
                    image = imageBuffer.bitmap;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form of the render without a time value.
        /// </summary>
        public BLerror LoadOrthoArea(out BitmapSource image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer, string styles)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoArea(out retImage, xMin, yMin, xMax, yMax, crs, width, height, orientation, baselayer, styles);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Area render with baselayer but no styles or time.
        /// </summary>
        public unsafe BLerror LoadOrthoArea(out Bitmap image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Sized by the requested width.
                QUAVENIA.PrivateBImage imageBuffer = new QUAVENIA.PrivateBImage(width);

                BLerror err = BLerror.BL_ERROR_UNSPECIFIED;
                lock (imageBuffer)
                {

                    fixed (byte* bufferPtr = imageBuffer.line)
                    {
                        imageBuffer.linePtr = new SWIGTYPE_p_unsigned_char((IntPtr)bufferPtr, false);
                        // Native code fills imageBuffer through linePtr.
                        err = NatQUAVENIA.BDataLoader_LoadOrthoArea(dataLoader, imageBuffer, xMin, yMin, xMax, yMax, crs, width, height, orientation, baselayer);
                    }
                }

                if (err == BLerror.BL_SUCCESS)
                    image = imageBuffer.bitmap;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form of the baselayer-only render.
        /// </summary>
        public BLerror LoadOrthoArea(out BitmapSource image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoArea(out retImage, xMin, yMin, xMax, yMax, crs, width, height, orientation, baselayer);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Area render with orientation only, so native code picks the layer.
        /// </summary>
        public unsafe BLerror LoadOrthoArea(out Bitmap image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                QUAVENIA.PrivateBImage imageBuffer = new QUAVENIA.PrivateBImage(width);

                BLerror err = BLerror.BL_ERROR_UNSPECIFIED;
                lock (imageBuffer)
                {

                    fixed (byte* bufferPtr = imageBuffer.line)
                    {
                        // The pointer wrapper is valid only inside this fixed block.
                        imageBuffer.linePtr = new SWIGTYPE_p_unsigned_char((IntPtr)bufferPtr, false);
                        err = NatQUAVENIA.BDataLoader_LoadOrthoArea(dataLoader, imageBuffer, xMin, yMin, xMax, yMax, crs, width, height, orientation);
                    }
                }

                if (err == BLerror.BL_SUCCESS)
                    image = imageBuffer.bitmap;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form of the orientation-only render.
        /// </summary>
        public BLerror LoadOrthoArea(out BitmapSource image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation)
        {
            Bitmap retImage;
            BLerror err = LoadOrthoArea(out retImage, xMin, yMin, xMax, yMax, crs, width, height, orientation);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }
        
        /// <summary>
        /// Renders a width × height image of discrete imagery centred on (x, y) at zoomLevel, with
        /// orientation and time, using the same pinned line-buffer scheme as LoadOrthoArea.
        /// </summary>
        public unsafe BLerror LoadDiscreteImageArea(out Bitmap image, double x, double y, string crs, int width, int height, int zoomLevel, BLorientation orientation, string time)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                // Line buffer sized by width, as in the area renders.
                QUAVENIA.PrivateBImage imageBuffer = new QUAVENIA.PrivateBImage(width);

                BLerror err = BLerror.BL_ERROR_UNSPECIFIED;
                lock (imageBuffer)
                {

                    fixed (byte* bufferPtr = imageBuffer.line)
                    {
                        // Binds the pinned address before the native call and uses it only inside
                        // this block.
                        imageBuffer.linePtr = new SWIGTYPE_p_unsigned_char((IntPtr)bufferPtr, false);
                        err = NatQUAVENIA.BDataLoader_LoadDiscreteImageArea(dataLoader, imageBuffer, x, y, crs, width, height, zoomLevel, orientation, time);
                    }
                }

                // The image is taken only on success.
                if (err == BLerror.BL_SUCCESS)
                    image = imageBuffer.bitmap;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form of the discrete-image render, with failures reported as
        /// BL_ERROR_NOT_FOUND.
        /// </summary>
        public BLerror LoadDiscreteImageArea(out BitmapSource image, double x, double y, string crs, int width, int height, int zoomLevel, BLorientation orientation, string time)
        {
            Bitmap retImage;
            BLerror err = LoadDiscreteImageArea(out retImage, x, y, crs, width, height, zoomLevel, orientation, time);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Discrete-image render without a time value.
        /// </summary>
        public unsafe BLerror LoadDiscreteImageArea(out Bitmap image, double x, double y, string crs, int width, int height, int zoomLevel, BLorientation orientation)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                QUAVENIA.PrivateBImage imageBuffer = new QUAVENIA.PrivateBImage(width);

                BLerror err = BLerror.BL_ERROR_UNSPECIFIED;
                lock (imageBuffer)
                {

                    fixed (byte* bufferPtr = imageBuffer.line)
                    {
                        // Native code writes into the pinned line buffer through linePtr.
                        imageBuffer.linePtr = new SWIGTYPE_p_unsigned_char((IntPtr)bufferPtr, false);
                        err = NatQUAVENIA.BDataLoader_LoadDiscreteImageArea(dataLoader, imageBuffer, x, y, crs, width, height, zoomLevel, orientation);
                    }
                }

                if (err == BLerror.BL_SUCCESS)
                    image = imageBuffer.bitmap;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form without a time value.
        /// </summary>
        public BLerror LoadDiscreteImageArea(out BitmapSource image, double x, double y, string crs, int width, int height, int zoomLevel, BLorientation orientation)
        {
            Bitmap retImage;
            BLerror err = LoadDiscreteImageArea(out retImage, x, y, crs, width, height, zoomLevel, orientation);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }

        /// <summary>
        /// Discrete-image render with the zoom level only, so native code chooses orientation and
        /// time.
        /// </summary>
        public unsafe BLerror LoadDiscreteImageArea(out Bitmap image, double x, double y, string crs, int width, int height, int zoomLevel)
        {
            rwl.AcquireReaderLock(60000);
            try
            {
                image = null;

                if (dataLoader == 0)
                    return BLerror.BL_ERROR_NOT_INITIALIZED;

                QUAVENIA.PrivateBImage imageBuffer = new QUAVENIA.PrivateBImage(width);

                BLerror err = BLerror.BL_ERROR_UNSPECIFIED;
                lock (imageBuffer)
                {

                    fixed (byte* bufferPtr = imageBuffer.line)
                    {
                        // linePtr is tied to this fixed block and is not valid after it.
                        imageBuffer.linePtr = new SWIGTYPE_p_unsigned_char((IntPtr)bufferPtr, false);
                        err = NatQUAVENIA.BDataLoader_LoadDiscreteImageArea(dataLoader, imageBuffer, x, y, crs, width, height, zoomLevel);
                    }
                }

                if (err == BLerror.BL_SUCCESS)
                    image = imageBuffer.bitmap;

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form of the zoom-only render. A null Bitmap or any failure yields
        /// BL_ERROR_NOT_FOUND.
        /// </summary>
        public BLerror LoadDiscreteImageArea(out BitmapSource image, double x, double y, string crs, int width, int height, int zoomLevel)
        {
            Bitmap retImage;
            BLerror err = LoadDiscreteImageArea(out retImage, x, y, crs, width, height, zoomLevel);
            if (err == BLerror.BL_SUCCESS && retImage != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(retImage);
                return BLerror.BL_SUCCESS;
            }

            image = null;
            return BLerror.BL_ERROR_NOT_FOUND;
        }
        
        #endregion
    }
}
