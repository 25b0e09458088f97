/*
 * Wraps an integer handle to an image held by native code reached through NatQUAVENIA, and exposes
 * it as a disposable .NET object. It offers tiles, thumbnails and areas as System.Drawing Bitmaps
 * or WPF BitmapSources, point transformation in blocks, single-value measurements and a long run
 * of per-image getters. Every native call is made while holding the shared ReaderWriterLock: the
 * constructor, Dispose and the finalizer take the writer side and all other members the reader
 * side. Reads may therefore overlap one another but never the setting or releasing of the handle.
 * Once the handle is -1 the members return an error code or a fixed sentinel instead of calling
 * native code. The tile, thumbnail and transformation paths allow up to three attempts when the
 * native call throws, logging each failure as a debug event.
 */
using System;
using System.Threading;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace CALTALOR
{

    /// <summary>
    /// Instances can only be created inside this assembly because the constructor is internal.
    /// Callers should Dispose them; the finalizer performs the same release if they do not.
    /// </summary>
    public class BDiscreteImage : IDisposable
    {

        /// <summary>
        /// Directions accepted by TransformPoints. They are translated to the PrilaZoDiscreteImage
        /// enum member by member, by name rather than by numeric cast, so the numbering here need
        /// not match the numbering there.
        /// </summary>
        public enum BLtransformationDirection
        {
            BL_TO_WORLD = 0,
            BL_TO_DISCRETE_IMAGE = 1,
            BL_TO_DISCRETE_IMAGE_3D = 2
        };


        /// <summary>
        /// Returns the member of the same name in PrilaZoDiscreteImage.BLtransformationDirection. A
        /// value outside the three declared members, for example (BLtransformationDirection)7
        /// produced by a cast, reaches the default branch and becomes BL_TO_WORLD instead of
        /// throwing.
        /// </summary>
        private static PrilaZoDiscreteImage.BLtransformationDirection ConvertBLtransformationDirection(BDiscreteImage.BLtransformationDirection transformationDirection)
        {
            switch (transformationDirection)
            {
                case(BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE):
                    return PrilaZoDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE;
                
                case(BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE_3D):
                    return PrilaZoDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE_3D;
                
                case(BDiscreteImage.BLtransformationDirection.BL_TO_WORLD):
                    return PrilaZoDiscreteImage.BLtransformationDirection.BL_TO_WORLD;
                
                default:
                    return PrilaZoDiscreteImage.BLtransformationDirection.BL_TO_WORLD;
            }
        }

        /// <summary>
        /// Integer handle naming the image on the native side; -1 means there is no handle to use.
        /// It is written only under the writer lock, in the constructor, Dispose and the finalizer.
        /// Every public member tests it under the reader lock before calling native code.
        /// </summary>
        private int discreteImage;
        /// <summary>
        /// Guards the handle so it cannot be released while a native call that uses it is running.
        /// Each acquire waits at most 60 * 1000 = 60000 ms, and ReaderWriterLock throws an
        /// ApplicationException on timeout. Every acquire sits before its try block, so a timeout
        /// never reaches a finally that would release a lock that was not taken.
        /// </summary>
        private System.Threading.ReaderWriterLock rwl = new System.Threading.ReaderWriterLock();

        /// <summary>
        /// Stores the handle and passes it to BDiscreteImage_Clone, both under the writer lock, so
        /// no reader can use the object between the two steps. The value is not checked here; an
        /// object built with -1 behaves in every member as a disposed one, apart from the Clone
        /// call made here.
        /// </summary>
        internal BDiscreteImage(int discreteImage)
        {
            rwl.AcquireWriterLock(60 * 1000); //1 min

            try
            {
                this.discreteImage = discreteImage;

                NatQUAVENIA.BDiscreteImage_Clone(discreteImage);
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }


        /// <summary>
        /// The first call hands the handle to BDiscreteImage_Dispose and sets it to -1. Later calls
        /// find -1 and skip the native release, so calling Dispose twice releases the handle once.
        /// </summary>
        public void Dispose()
        {
            rwl.AcquireWriterLock(60 * 1000); //1 min

            try
            {   
                if (discreteImage != -1)
                {
                    NatQUAVENIA.BDiscreteImage_Dispose(discreteImage);
                    discreteImage = -1;
                }

                // Removes the object from the finalization queue, so ~BDiscreteImage does not
                // repeat the release after an explicit Dispose.
                GC.SuppressFinalize(this);
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }


        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization. It
        /// performs the same -1 check and native release under the writer lock.
        /// </summary>
        ~BDiscreteImage()
        {
            rwl.AcquireWriterLock(60 * 1000); //1 min

            try
            {   
                if (discreteImage != -1)
                {
                    NatQUAVENIA.BDiscreteImage_Dispose(discreteImage);
                    discreteImage = -1;
                }
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }


        /// <summary>
        /// Bitmap tile with no overlay: null is forwarded as the overlay and 3 as the attempt
        /// budget.
        /// </summary>
        public BLerror LoadImageTile(out Bitmap image, int zoom, int x, int y)
        {
            return LoadImageTile(out image, zoom, x, y, null, 3);
        }

        /// <summary>
        /// Same as the overload above, but forwards the overlay string unchanged to the native
        /// call.
        /// </summary>
        public BLerror LoadImageTile(out Bitmap image, int zoom, int x, int y, string overlay)
        {
            return LoadImageTile(out image, zoom, x, y, overlay, 3);
        }

        /// <summary>
        /// Core of the Bitmap tile overloads. Native code fills a new PrivateImageReceiver, and on
        /// BL_SUCCESS the receiver's Bitmap becomes the result. A success that yields no bitmap is
        /// reported as BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED. Any other native code is returned
        /// unchanged with image still null, and exceptions go to the retry path.
        /// </summary>
        private BLerror LoadImageTile(out Bitmap image, int zoom, int x, int y, string overlay, int maxRetries)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            // A fresh receiver is built for each attempt, so a retry never sees data from a failed
            // call. The finally block clears it on return and on throw alike.
            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                // Assigned first so the out parameter holds null on every early return, including
                // the disposed case.
                image = null;

                if (discreteImage == -1)
                {
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // The overlay may be null, as the shorter overloads pass it; it goes to native
                // code as given.
                BLerror retVal = NatQUAVENIA.BDiscreteImage_LoadImageTile(discreteImage, imageReceiver, zoom, x, y, overlay);
                
                if (retVal == BLerror.BL_SUCCESS)
                {
                    image = imageReceiver.Bitmap;

                    // A success code alone is not enough: the receiver must also hold a bitmap,
                    // otherwise the call is treated as corrupt data.
                    if (image == null)
                    {
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                    }
                }

                return retVal;
            }
            catch (Exception e)
            {
                // maxRetries counts the attempts left, including this one. Starting from 3, a
                // failure here recurses with 2, a failure there recurses with 1, and a failure at
                // 1 logs "Throwing" and rethrows, so there are three attempts in all. The
                // recursive call takes the reader lock again while this frame still holds it;
                // ReaderWriterLock lets the same thread nest reader acquisitions, and each frame's
                // finally releases one level.
                if (maxRetries > 1)
                {
                    // Each failed attempt is logged as a trace-debug event that includes the full
                    // exception text before trying again.
                    BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Retrying...\n" + e.ToString());
                    return LoadImageTile(out image, zoom, x, y, overlay, maxRetries - 1);
                }

                BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Throwing...\n" + e.ToString());

                // A bare throw rethrows the original exception with its stack trace, after the log
                // entry above.
                throw;
            }
            finally
            {
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// WPF form of the tile loader with the same defaults: no overlay and three attempts.
        /// </summary>
        public BLerror LoadImageTile(out BitmapSource image, int zoom, int x, int y)
        {
            return LoadImageTile(out image, zoom, x, y, null, 3);
        }

        /// <summary>
        /// WPF form with an overlay, forwarded unchanged.
        /// </summary>
        public BLerror LoadImageTile(out BitmapSource image, int zoom, int x, int y, string overlay)
        {
            return LoadImageTile(out image, zoom, x, y, overlay, 3);
        }

        /// <summary>
        /// Mirrors the Bitmap core, but converts the receiver's Bitmap with
        /// Bitmap2BitmapSource.GetBitmapSource. A null conversion result is reported as
        /// BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED.
        /// </summary>
        private BLerror LoadImageTile(out BitmapSource bmpSource, int zoom, int x, int y, string overlay, int maxRetries)
        {
            // Assigned before the lock is requested, so the out value is already null if
            // AcquireReaderLock throws on timeout.
            bmpSource = null;

            rwl.AcquireReaderLock(60 * 1000); //1 min

            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                if (discreteImage == -1)
                {
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                BLerror retVal = NatQUAVENIA.BDiscreteImage_LoadImageTile(discreteImage, imageReceiver, zoom, x, y, overlay);
                
                if (retVal == BLerror.BL_SUCCESS)
                {
                    // The conversion runs inside the try, so an exception it throws counts as a
                    // failed attempt and is retried like a native failure.
                    bmpSource = Bitmap2BitmapSource.GetBitmapSource(imageReceiver.Bitmap);

                    if (bmpSource == null)
                    {
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                    }
                }

                return retVal;
            }
            catch (Exception e)
            {
                if (maxRetries > 1)
                {
                    BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Retrying...\n" + e.ToString());
                    return LoadImageTile(out bmpSource, zoom, x, y, overlay, maxRetries - 1);
                }

                BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Throwing...\n" + e.ToString());

                throw;
            }
            finally
            {
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Bitmap thumbnail with three attempts. The caller receives the Bitmap taken from the
        /// receiver.
        /// </summary>
        public BLerror LoadThumbnail(out Bitmap image)
        {
            return LoadThumbnail(out image, 3);
        }

        /// <summary>
        /// Loads the thumbnail as a Bitmap, converts it to a BitmapSource and disposes the
        /// intermediate Bitmap. Any result other than success with a bitmap is returned as
        /// BL_ERROR_NOT_FOUND with image null, including BL_ERROR_NOT_INITIALIZED after Dispose.
        /// The specific code from the Bitmap path is therefore not passed on.
        /// </summary>
        public BLerror LoadThumbnail(out BitmapSource image)
        {
            Bitmap bmp;
            BLerror retVal = LoadThumbnail(out bmp, 3);

            if (retVal == BLerror.BL_SUCCESS && bmp != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(bmp);
                // The intermediate Bitmap is never handed to the caller, so it is released here
                // once the BitmapSource exists.
                bmp.Dispose();
                return BLerror.BL_SUCCESS;
            }
            else
            {
                image = null;
                return BLerror.BL_ERROR_NOT_FOUND;
            }
        }

        /// <summary>
        /// Core of the thumbnail loaders. It uses the same fresh receiver, null-bitmap check and
        /// three-attempt recursion as the Bitmap tile core, but calls BDiscreteImage_LoadThumbnail,
        /// which takes no zoom, tile coordinates or overlay.
        /// </summary>
        private BLerror LoadThumbnail(out Bitmap image, int maxRetries)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            QUAVENIA.PrivateImageReceiver imageReceiver = new QUAVENIA.PrivateImageReceiver();

            try
            {
                // Assigned inside the try so every early return and every error code leaves the
                // out value null.
                image = null;

                if (discreteImage == -1)
                {
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                BLerror retVal = NatQUAVENIA.BDiscreteImage_LoadThumbnail(discreteImage, imageReceiver);
                
                if (retVal == BLerror.BL_SUCCESS)
                {
                    image = imageReceiver.Bitmap;

                    if (image == null)
                    {
                        return BLerror.BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED;
                    }
                }

                return retVal;
            }
            catch (Exception e)
            {
                if (maxRetries > 1)
                {
                    BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Retrying...\n" + e.ToString());
                    return LoadThumbnail(out image, maxRetries - 1);
                }

                BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Throwing...\n" + e.ToString());

                throw;
            }
            finally
            {
                imageReceiver.Clear();
                rwl.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// Private counterpart of the public BitmapSource thumbnail overload, with the attempt
        /// count as a parameter. It applies the same conversion, the same disposal and the same
        /// mapping of failures to BL_ERROR_NOT_FOUND.
        /// </summary>
        private BLerror LoadThumbnail(out BitmapSource image, int maxRetries)
        {
            Bitmap bmp;
            BLerror retVal = LoadThumbnail(out bmp, maxRetries);

            if (retVal == BLerror.BL_SUCCESS && bmp != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(bmp);
                bmp.Dispose();
                return BLerror.BL_SUCCESS;
            }
            else
            {
                image = null;
                return BLerror.BL_ERROR_NOT_FOUND;
            }
        }


        /// <summary>
        /// Renders a width by height area at the given zoom, passing x, y, crs and overlay to
        /// native code, into a Bitmap. Unlike the tile and thumbnail loaders it has no retry. An
        /// exception from the native call propagates after the finally releases the reader lock.
        /// </summary>
        public BLerror LoadImageArea(out Bitmap image, double x, double y, string crs, int width, int height, int zoom, string overlay)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                image = null;

                if (discreteImage == -1)
                {
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // The buffer object is constructed with width + 1. Its line array is pinned below
                // and its address handed to native code through linePtr.
                QUAVENIA.PrivateBImage bImage = new QUAVENIA.PrivateBImage(width + 1);

                BLerror retVal = BLerror.BL_ERROR_UNSPECIFIED;

                lock (bImage)
                {
                    unsafe
                    {
                        // fixed pins bImage.line so the garbage collector cannot move it while
                        // native code writes through the pointer. The address stored in linePtr is
                        // valid only inside this block, which is why the native call sits here.
                        fixed (byte* ptrLine = bImage.line)
                        {
                            bImage.linePtr = new SWIGTYPE_p_unsigned_char(new IntPtr(ptrLine), false);
                            retVal = NatQUAVENIA.BDiscreteImage_LoadImageArea(discreteImage, bImage, x, y, crs, width, height, zoom, overlay);
                        }
                    }
                }

                if (retVal == BLerror.BL_SUCCESS)
                {
                    // The bitmap is read from bImage only on BL_SUCCESS; any other code leaves
                    // image null.
                    image = bImage.bitmap;
                }

                return retVal;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// BitmapSource form of LoadImageArea. It converts the Bitmap and then disposes it. Any
        /// result other than success with a bitmap, including BL_ERROR_NOT_INITIALIZED, is reported
        /// as BL_ERROR_NOT_FOUND with image null.
        /// </summary>
        public BLerror LoadImageArea(out BitmapSource image, double x, double y, string crs, int width, int height, int zoom, string overlay)
        {
            Bitmap bmp;
            BLerror retVal = LoadImageArea(out bmp, x, y, crs, width, height, zoom, overlay);

            if (retVal == BLerror.BL_SUCCESS && bmp != null)
            {
                image = Bitmap2BitmapSource.GetBitmapSource(bmp);
                bmp.Dispose();
                return BLerror.BL_SUCCESS;
            }
            else
            {
                image = null;
                return BLerror.BL_ERROR_NOT_FOUND;
            }
        }


        /// <summary>
        /// Forwards to BDiscreteImage_LoadMetadata and returns its code unchanged. Nothing is
        /// stored on the managed side, and the getters below call native code on every read either
        /// way.
        /// </summary>
        public BLerror LoadMetadata()
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                return NatQUAVENIA.BDiscreteImage_LoadMetadata(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Wraps the caller's BAttributesReceiver in a new PrivateAttributesReceiver and passes
        /// that wrapper to native code. It returns the native code unchanged, or
        /// BL_ERROR_NOT_INITIALIZED when disposed.
        /// </summary>
        public BLerror GetDataInformation(BAttributesReceiver attributesReceiver)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                QUAVENIA.PrivateAttributesReceiver medAR = new QUAVENIA.PrivateAttributesReceiver(attributesReceiver);
                return NatQUAVENIA.BDiscreteImage_GetDataInformation(discreteImage, medAR);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// Converts the values in points in place, in the given direction and with crs passed
        /// through, allowing three attempts. It returns BL_SUCCESS, or BL_ERROR_NOT_ACCURATE when
        /// any block was flagged inexact, or the first other error code met.
        /// </summary>
        public BLerror TransformPoints(double[] points, BDiscreteImage.BLtransformationDirection direction, string crs)
        {
            return TransformPoints(points, direction, crs, 3);
        }

        /// <summary>
        /// Core of TransformPoints. It splits the array into blocks, sends each as text, and
        /// collects the returned doubles into a side array that is copied back at the end.
        /// </summary>
        private BLerror TransformPoints(double[] points, BDiscreteImage.BLtransformationDirection direction, string crs, int maxRetries)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            // Cleared when any block reports BL_ERROR_NOT_ACCURATE. That code is treated as a
            // warning, not a failure: later blocks still run, results are still written back, and
            // the warning decides the final return code.
            bool ok = true;

            try
            {
                if (discreteImage == -1)
                {
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                // Results collect in aux rather than in points. An early error return or an
                // exception therefore leaves the caller's array untouched, and a retry starts
                // again from the original input.
                double[] aux = new double[points.Length];

                //send the points in blocks of 100
                int i = 0; //i are points processed

                // One receiver pair serves every block. Native code fills the attributes wrapper
                // around itemReceiver, and each block's output is read back from
                // itemReceiver.DoubleArray.
                QUAVENIA.PrivateDoubleArrayReceiver itemReceiver = new QUAVENIA.PrivateDoubleArrayReceiver();
                QUAVENIA.PrivateAttributesReceiver attributesReceiver = new QUAVENIA.PrivateAttributesReceiver(itemReceiver);

                while (i < points.Length)
                {
                    // Block size is 99 values for BL_TO_DISCRETE_IMAGE_3D and 100 for the other
                    // directions, capped by what remains; 99 is a multiple of three and 100 of
                    // two. With 250 values, the 3D direction sends 99, 99 and 52, and the others
                    // send 100, 100 and 50. An empty points array sends no block at all and
                    // reaches the final copy directly.
                    int num2process = Math.Min(direction == BLtransformationDirection.BL_TO_DISCRETE_IMAGE_3D ? 99 : 100, points.Length - i);
                    string points2send = "";

                    for (int j = 0; j < num2process; j++)
                    {
                        // Each value is written with the invariant culture and followed by a
                        // semicolon. The values 1.5 and -2 become "1.5;-2;" whatever the machine's
                        // decimal separator is.
                        points2send = points2send + (points[i + j]).ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
                    }

                    // Emptied before every call so DoubleArray holds only this block's output.
                    itemReceiver.Clear();

                    // The enum is translated here for each block. The crs string is passed
                    // unchanged every time.
                    BLerror retVal = NatQUAVENIA.BDiscreteImage_TransformPoints(discreteImage, attributesReceiver, points2send, ConvertBLtransformationDirection(direction), crs);

                    if (retVal != BLerror.BL_SUCCESS)
                    {
                        if (retVal == BLerror.BL_ERROR_NOT_ACCURATE)
                        {
                            ok = false;
                        }
                        else
                        {
                            return retVal;
                        }
                    }

                    // Native code must return exactly one value per value sent. A mismatch returns
                    // BL_ERROR_CRITICAL_ERROR, and since the results are still only in aux, points
                    // keeps its original values.
                    if (itemReceiver.DoubleArray.Length != num2process)
                    {
                        return BLerror.BL_ERROR_CRITICAL_ERROR;
                    }

                    for (int j = 0; j < num2process; j++)
                    {
                        // Output j of this block belongs at position i + j of the full array, so
                        // blocks land back in their original order.
                        aux[i + j] = itemReceiver.DoubleArray[j];
                    }

                    i += num2process;
                }

                // Reached only after every block has been accepted, so the caller sees either all
                // converted values or none.
                Array.Copy(aux, points, aux.Length);

                if (ok)
                {
                    return BLerror.BL_SUCCESS;
                }
                else
                {
                    return BLerror.BL_ERROR_NOT_ACCURATE;
                }
            }

            catch (Exception e)
            {
                // Same three-attempt scheme as the tile loaders. The recursive call receives the
                // original points array, still unchanged because nothing was copied back before
                // the exception.
                if (maxRetries > 1)
                {
                    BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Retrying...\n" + e.ToString());
                    return TransformPoints(points, direction, crs, maxRetries - 1);
                }

                BEventViewer.InternalNotifyEvent(BEventViewer.BLeventtype.BL_EVENT_TYPE_TRACE_DEBUG, BEventViewer.BLeventcode.BL_EVENT_CODE_GENERIC, "Error in QUAVENIA. Throwing...\n" + e.ToString());

                throw;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// Passes the whole points array, its length in doubles rather than in points, and the
        /// address of a one-element result array to native code. The area is copied out whatever
        /// code returns: it is 0.0 if native code wrote nothing. Only the disposed case sets NaN.
        /// </summary>
        public BLerror CalculateArea(out double area, double[] points)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    area = Double.NaN;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }
            
                double[] areaArray = new double[1];
                BLerror err;
                // Locks the caller's points array for the call, so another thread locking the same
                // array object waits. A null points throws ArgumentNullException here, since lock
                // rejects null.
                lock (points)
                {
                    lock (areaArray)
                    {
                        unsafe
                        {
                            // Both arrays are pinned for the length of the native call so the raw
                            // addresses wrapped below stay valid; they are valid only inside these
                            // blocks.
                            fixed (double* p_areaArray = areaArray)
                            {
                                fixed (double* p_points = points)
                                {
                                    err = NatQUAVENIA.BDiscreteImage_CalculateArea(discreteImage, new SWIGTYPE_p_double(new IntPtr(p_areaArray), false), points.Length, new SWIGTYPE_p_double(new IntPtr(p_points), false));
                                }
                            }
                        }
                    }
                }
                // Read after the fixed blocks end; the value was already written into the managed
                // array during the call.
                area = areaArray[0];
                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Same pattern as CalculateArea: the whole points array and its length go in, and the
        /// result comes back through a pinned one-element array. length holds 0.0 if native code
        /// wrote nothing.
        /// </summary>
        public BLerror CalculateLength(out double length, double[] points)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    length = Double.NaN;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }
                
                double[] lengthArray = new double[1];
                BLerror err;
                // Locking points serializes this call with any other code locking the same array;
                // a null array throws ArgumentNullException at this statement.
                lock (points)
                {
                    lock (lengthArray)
                    {
                        unsafe
                        {
                            fixed (double* p_lengthArray = lengthArray)
                            {
                                fixed (double* p_points = points)
                                {
                                    err = NatQUAVENIA.BDiscreteImage_CalculateLength(discreteImage, new SWIGTYPE_p_double(new IntPtr(p_lengthArray), false), points.Length, new SWIGTYPE_p_double(new IntPtr(p_points), false));
                                }
                            }
                        }
                    }
                }
                length = lengthArray[0];
                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Sends two coordinate pairs by value and receives one double through a pinned one-element
        /// array. As with the other Calculate members, height is filled even when err is an error
        /// code.
        /// </summary>
        public BLerror CalculateHeight(out double height, double x1, double y1, double x2, double y2)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    height = Double.NaN;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                double[] heightArray = new double[1];
                BLerror err;
                lock (heightArray)
                {
                    unsafe
                    {
                        fixed (double* p_heightArray = heightArray)
                        {
                            err = NatQUAVENIA.BDiscreteImage_CalculateHeight(discreteImage, new SWIGTYPE_p_double(new IntPtr(p_heightArray), false), x1, y1, x2, y2);
                        }
                    }
                }
                height = heightArray[0];
                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Same shape as CalculateHeight: two pairs in, one double out through a pinned array,
        /// filled even when err reports failure.
        /// </summary>
        public BLerror CalculateBearing(out double bearing, double x1, double y1, double x2, double y2)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    bearing = Double.NaN;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                double[] bearingArray = new double[1];
                BLerror err;
                lock (bearingArray)
                {
                    unsafe
                    {
                        fixed (double* p_bearingArray = bearingArray)
                        {
                            err = NatQUAVENIA.BDiscreteImage_CalculateBearing(discreteImage, new SWIGTYPE_p_double(new IntPtr(p_bearingArray), false), x1, y1, x2, y2);
                        }
                    }
                }
                bearing = bearingArray[0];
                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Takes a single point and returns one value through a pinned one-element array. height is
        /// 0.0 if native code wrote nothing, and NaN only when disposed.
        /// </summary>
        public BLerror CalculateElevation(out double height, double x, double y)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    height = Double.NaN;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                double[] heightArray = new double[1];
                BLerror err;
                lock (heightArray)
                {
                    unsafe
                    {
                        fixed (double* p_heightArray = heightArray)
                        {
                            err = NatQUAVENIA.BDiscreteImage_CalculateElevation(discreteImage, new SWIGTYPE_p_double(new IntPtr(p_heightArray), false), x, y);
                        }
                    }
                }
                height = heightArray[0];
                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// Same single-point pattern as CalculateElevation, with the result returned in angle.
        /// </summary>
        public BLerror CalculateHeightMeasuringAngle(out double angle, double x, double y)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    angle = Double.NaN;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                double[] angleArray = new double[1];
                BLerror err;
                lock (angleArray)
                {
                    unsafe
                    {
                        fixed (double* p_angleArray = angleArray)
                        {
                            err = NatQUAVENIA.BDiscreteImage_CalculateHeightMeasuringAngle(discreteImage, new SWIGTYPE_p_double(new IntPtr(p_angleArray), false), x, y);
                        }
                    }
                }
                angle = angleArray[0];
                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// Receives three outputs through pinned buffers: a length, a point count and a coordinate
        /// buffer of 22 doubles. It then returns a trimmed copy holding only the points native code
        /// reported.
        /// </summary>
        public BLerror CalculateGroundLength(out double lengthInMeters, out double[] pointsArray, double inix, double iniy, double dstx, double dsty)
        {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    lengthInMeters = Double.NaN;
                    pointsArray = null;
                    return BLerror.BL_ERROR_NOT_INITIALIZED;
                }

                double[] lengthInMetersArray = new double[1];
                int[] numpoints = new int[1];
                // Fixed capacity of 2 * 11 doubles, room for 11 coordinate pairs, allocated here
                // and not grown after the call.
                double [] pointsArrayAux = new double[2 * 11];

                BLerror err;
                // Each buffer is locked and then pinned, so all three addresses stay fixed for the
                // whole native call.
                lock (pointsArrayAux)
                {
                    lock (numpoints)
                    {
                        lock (lengthInMetersArray)
                        {
                            unsafe
                            {
                                fixed (double* p_lengthInMetersArray = lengthInMetersArray)
                                {
                                    fixed (int* p_numpoints = numpoints)
                                    {
                                        fixed (double* p_pointsArrayAux = pointsArrayAux)
                                        {
                                            err = NatQUAVENIA.BDiscreteImage_CalculateGroundLength(discreteImage, new SWIGTYPE_p_double(new IntPtr(p_lengthInMetersArray), false),
                                                                                                        new SWIGTYPE_p_int(new IntPtr(p_numpoints), false), 
                                                                                                        new SWIGTYPE_p_double(new IntPtr(p_pointsArrayAux), false), 
                                                                                                        inix, iniy, dstx, dsty);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
                // Both outputs are copied out whatever err says. Only the disposed path returns
                // NaN and null.
                lengthInMeters = lengthInMetersArray[0];
                
                // Two doubles per point: a count of 4 gives an 8-element array filled from indices
                // 0 to 7 of the buffer, and a count of 0 gives an empty array.
                pointsArray = new double[2*numpoints[0]];
                for(int i=0; i<pointsArray.Length; i++)
                {
                    pointsArray[i] = pointsArrayAux[i];
                }

                return err;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }


		/// <summary>
		/// Each property from here on has one shape: reader lock, a fixed sentinel when the handle
		/// is -1, otherwise one native getter call per read. Nothing is cached, so every read
		/// crosses into native code again. ID returns String.Empty after Dispose.
		/// </summary>
		public string ID
            { get {
                rwl.AcquireReaderLock(60 * 1000); //1 min

                try
                {
                    if (discreteImage == -1)
                    {
                        return String.Empty;
                    }

                    return NatQUAVENIA.BDiscreteImage_GetId(discreteImage);
                }
                finally
                {
                    rwl.ReleaseReaderLock();
                }
            } }


        /// <summary>
        /// Returns String.Empty after Dispose; otherwise the native value is read afresh on each
        /// access.
        /// </summary>
        public string LibCode
        { get {
                rwl.AcquireReaderLock(60 * 1000); //1 min

                try
                {
                    if (discreteImage == -1)
                    {
                        return String.Empty;
                    }

                    return NatQUAVENIA.BDiscreteImage_GetLibCode(discreteImage);
                }
                finally
                {
                    rwl.ReleaseReaderLock();
                }
            }
        }


        /// <summary>
        /// Returns "" after Dispose, which is the same value as String.Empty used by ID and
        /// LibCode.
        /// </summary>
        public string LibCodeExtension
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return "";
                }

                return NatQUAVENIA.BDiscreteImage_GetLibCodeExtension(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }


        /// <summary>
        /// Double-valued getters return NaN after Dispose. Test for it with double.IsNaN, because
        /// NaN compares unequal even to itself.
        /// </summary>
        public double CenterLat
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetCenterLat(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// NaN after Dispose, like CenterLat. Reading both coordinates takes two separate lock
        /// acquisitions and native calls.
        /// </summary>
        public double CenterLon
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetCenterLon(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Returns "" after Dispose.
        /// </summary>
        public string QTreeKey
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return "";
                }

                return NatQUAVENIA.BDiscreteImage_GetQTreeKey(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// NaN after Dispose; otherwise read from native code on each access.
        /// </summary>
        public double GSD
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetGSD(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// The enum has no NaN-style value, so BL_ORIENTATION_ANY is returned after Dispose.
        /// </summary>
        public BLorientation Orientation
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return BLorientation.BL_ORIENTATION_ANY;
                }

                return NatQUAVENIA.BDiscreteImage_GetOrientation(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Returned as the string from native code, with no parsing on the managed side; "" after
        /// Dispose.
        /// </summary>
        public string Date
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return "";
                }

                return NatQUAVENIA.BDiscreteImage_GetDate(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }


        /// <summary>
        /// Int32.MinValue after Dispose, a value no row count can take, so it marks a disposed
        /// object for this getter and ImageCols.
        /// </summary>
        public int ImageRows
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Int32.MinValue;
                }

                return NatQUAVENIA.BDiscreteImage_GetImageRows(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Int32.MinValue after Dispose, matching ImageRows.
        /// </summary>
        public int ImageCols
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Int32.MinValue;
                }

                return NatQUAVENIA.BDiscreteImage_GetImageCols(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// ULx through LRy are eight separate getters, each with its own locked native call.
        /// Reading all eight costs eight lock acquisitions and eight calls, and the values may be
        /// read across a Dispose that happens between them.
        /// </summary>
        public double ULx
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetULx(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double ULy
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetULy(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double URx
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetURx(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double URy
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetURy(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double LLx
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetLLx(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double LLy
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetLLy(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double LRx
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetLRx(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double LRy
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetLRy(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// NaN after Dispose, like the other double getters.
        /// </summary>
        public double CameraLat
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetCameraLat(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double CameraLon
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetCameraLon(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Reads the stored value for the image; it is separate from CalculateBearing, which
        /// computes a value from two given points.
        /// </summary>
        public double Bearing
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetBearing(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Roll
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetRoll(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Declin
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetDeclin(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Alt
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetAlt(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Reads the stored value for the image; it is separate from CalculateElevation, which
        /// takes a point.
        /// </summary>
        public double Elevation
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetElevation(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double FPx
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetFPx(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double FPy
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetFPy(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double FocalLen
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetFocalLen(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Returns NaN after Dispose, like the other double getters.
        /// </summary>
        public double K1
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetK1(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double K2
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetK2(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double K3
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetK3(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double PPx
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetPPx(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double PPy
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetPPy(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Omega
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetOmega(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Phi
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetPhi(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Kappa
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetKappa(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Ext0 to Ext8 are nine separate getters with the same NaN sentinel after Dispose.
        /// </summary>
        public double Ext0
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt0(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }
        
        public double Ext1
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt1(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Ext2
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt2(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Ext3
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt3(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Ext4
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt4(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Ext5
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt5(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Ext6
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt6(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Ext7
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt7(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double Ext8
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetExt8(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// PFLID, PFLHCOV, PFLVCOV and PFLINTVL return Int32.MinValue after Dispose, matching
        /// ImageRows and ImageCols rather than the 0 used by FLAGS.
        /// </summary>
        public int PFLID
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Int32.MinValue;
                }

                return NatQUAVENIA.BDiscreteImage_GetPFLID(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public int PFLHCOV
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Int32.MinValue;
                }

                return NatQUAVENIA.BDiscreteImage_GetPFLHCOV(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public int PFLVCOV
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Int32.MinValue;
                }

                return NatQUAVENIA.BDiscreteImage_GetPFLVCOV(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public int PFLINTVL
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return Int32.MinValue;
                }

                return NatQUAVENIA.BDiscreteImage_GetPFLINTVL(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// RMSx to RMSk are six double getters returning NaN after Dispose.
        /// </summary>
        public double RMSx
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetRMSx(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double RMSy
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetRMSy(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double RMSz
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetRMSz(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double RMSo
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetRMSo(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double RMSp
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetRMSp(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double RMSk
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetRMSk(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// NaN after Dispose; SelectedPixelY behaves the same way.
        /// </summary>
        public double SelectedPixelX
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetSelectedPixelX(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public double SelectedPixelY
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return double.NaN;
                }

                return NatQUAVENIA.BDiscreteImage_GetSelectedPixelY(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Returns 0 after Dispose, the same value a native result of 0 would give, so this getter
        /// alone cannot reveal disposal.
        /// </summary>
        public int FLAGS
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return 0;
                }

                return NatQUAVENIA.BDiscreteImage_GetFLAGS(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Returns "" after Dispose.
        /// </summary>
        public string ImageNameOrg
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return "";
                }

                return NatQUAVENIA.BDiscreteImage_GetImageNameOrg(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Returns 0 after Dispose, not Int32.MinValue.
        /// </summary>
        public int UtmZone
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return 0;
                }

                return NatQUAVENIA.BDiscreteImage_GetUtmZone(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Returns false after Dispose, which is also a value the native getter can return.
        /// </summary>
        public bool UtmNorth
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return false;
                }

                return NatQUAVENIA.BDiscreteImage_GetUtmNorth(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// Returns 0 after Dispose, as does ShootId below.
        /// </summary>
        public int FlightLine
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return 0;
                }

                return NatQUAVENIA.BDiscreteImage_GetFlightLine(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        public int ShootId
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return 0;
                }

                return NatQUAVENIA.BDiscreteImage_GetShootId(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

        /// <summary>
        /// After Dispose this returns the digit character '0' (code 48), not the null character
        /// '\0'.
        /// </summary>
        public char Camera
        { get {
            rwl.AcquireReaderLock(60 * 1000); //1 min

            try
            {
                if (discreteImage == -1)
                {
                    return '0';
                }

                return NatQUAVENIA.BDiscreteImage_GetCamera(discreteImage);
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        } }

    }

}
