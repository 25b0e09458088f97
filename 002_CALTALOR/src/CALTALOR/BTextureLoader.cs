/*
 * Wraps a native-backed texture loader behind a reader-writer lock, so several threads can load
 * textures at once while construction and disposal run exclusively. Each instance owns its own
 * clone of the loader and releases it on Dispose or finalization. After that, every query returns
 * null, false or BL_ERROR_NOT_INITIALIZED. LoadTexture fills a temporary image whose line buffer
 * is pinned for the native call, and the BitmapSource overload converts that Bitmap afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Media.Imaging;

namespace CALTALOR {

/**
 * BTextureLoader class. Threadsafe.
 */
public class BTextureLoader : IDisposable
{
  private NatTextureLoaderReceiver btextureLoader;
  private ReaderWriterLock rwl = new ReaderWriterLock();

  /// <summary>
  /// Clones the argument, so this instance owns and later disposes its own copy independently of
  /// the caller's.
  /// </summary>
  internal BTextureLoader(NatTextureLoaderReceiver btextureLoader)
  {
    // Every lock call here waits up to 60000 ms, and ReaderWriterLock throws ApplicationException
    // if that timeout expires.
    rwl.AcquireWriterLock(60000);
    try {
      this.btextureLoader = btextureLoader.Clone();
    } finally {
      rwl.ReleaseWriterLock();
    }
  }

  public void Dispose()
  {
    rwl.AcquireWriterLock(60000);
    try {
      // The null check makes Dispose repeatable: a second call, or the finalizer after it, finds
      // nothing left to release.
      if (btextureLoader != null) {
        btextureLoader.Dispose();
        btextureLoader = null;
      }
      GC.SuppressFinalize(this);
    } finally {
      rwl.ReleaseWriterLock();
    }
  }

  /** dtor */
  ~BTextureLoader()
  {
    rwl.AcquireWriterLock(60000);
    try {
      if (btextureLoader != null) {
        btextureLoader.Dispose();
        btextureLoader = null;
      }
    } finally {
      rwl.ReleaseWriterLock();
    }
  }

  public BTextureLoader Clone()
  {
    rwl.AcquireReaderLock(60000);
    try {
      if (btextureLoader == null)
        return null;
      // The new instance clones the loader again, so the original and the copy can be disposed
      // separately.
      return new BTextureLoader(btextureLoader);
    } finally {
      rwl.ReleaseReaderLock();
    }
  }

  public unsafe BLerror LoadTexture(out Bitmap image, int quality)
  {
    BLerror retval;

    rwl.AcquireReaderLock(60000);
    try {
      if (btextureLoader == null) {
        image = null;
        return BLerror.BL_ERROR_NOT_INITIALIZED;
      }

      /* Create a temporal btextureImage... */
      QUAVENIA.PrivateBImage btextureImage = new QUAVENIA.PrivateBImage(256);
      retval = BLerror.BL_ERROR_UNSPECIFIED;
      /* ...lock it so that nobody touches it until we finish... */
      lock (btextureImage) {
        /* ...keep the linePtr pinned... */
        fixed(byte *pByteSequence = btextureImage.line) {
          // The wrapped address is valid only inside this fixed block, so the native load below
          // must finish before the block ends.
          btextureImage.linePtr = new SWIGTYPE_p_unsigned_char(new IntPtr((void*)pByteSequence), false);
          /* ...ask for the texture... */
          retval = btextureLoader.LoadTexture((PrilaZoImage)btextureImage, quality);
        }
      }
      /* ...and provide the internal bitmap */
      image = btextureImage.bitmap;
    } finally {
      // Released in finally, so an exception from the native load still frees the read lock.
      rwl.ReleaseReaderLock();
    }
    
    return retval;
  }

  public BLerror LoadTexture(out BitmapSource image, int quality)
  {
    Bitmap tmpImage;
    BLerror ret = LoadTexture(out tmpImage, quality);
    if (ret == BLerror.BL_SUCCESS && tmpImage != null) {
      image = Bitmap2BitmapSource.GetBitmapSource(tmpImage);
      return BLerror.BL_SUCCESS;
    } else {
      image = null;
      // A successful load that yields no bitmap is reported as BL_ERROR_NOT_FOUND, and any other
      // error passes through unchanged.
      return ret != BLerror.BL_SUCCESS ? ret : BLerror.BL_ERROR_NOT_FOUND;
    }
  }

  public string HashCode()
  {
    rwl.AcquireReaderLock(60000);
    try {
      if (btextureLoader == null)
        return null;
      return btextureLoader.HashCode();
    } finally {
      rwl.ReleaseReaderLock();
    }
  }

  public bool Multiresolution()
  {
    rwl.AcquireReaderLock(60000);
    try {
      if (btextureLoader == null)
        return false;
      return btextureLoader.Multiresolution();
    } finally {
      rwl.ReleaseReaderLock();
    }
  }
}

} /* namespace CALTALOR */
