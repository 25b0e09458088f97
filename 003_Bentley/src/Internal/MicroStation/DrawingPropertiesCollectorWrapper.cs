/*
 * Wraps a native drawing properties collector pointer. IsValid asks native code whether the
 * collector is valid, and CollectFromDrawingModel passes the collector together with a model's
 * native pointer to native collection code, which gathers the properties into the collector. The
 * finalizer and Dispose() both route through Dispose(bool), which uses the true path for explicit
 * disposal and the false path for finalization.
 */
using System;
using Bentley.Ustn;
using static Module1;

namespace Bentley.Internal.MicroStation
{
   /// <summary>
   /// Wrapper for a drawing properties collector object to collect and save drawing properties from a drawing model in a
   /// 2d model as memory only properties.  Finds the property when asked, and remembers most recently found association.
   /// </summary>
   public sealed unsafe partial class DrawingPropertiesCollectorWrapper : IDisposable
   {
      ~DrawingPropertiesCollectorWrapper ()
      {
         Dispose (false);
      }

      /// <summary>
      /// Determines whether the DrawingPropertiesCollector is valid.
      /// </summary>
      /// <returns>true if the object is valid.</returns>
      public bool IsValid
      {
         get
         {
            // Valid only when verifyValid returns the ResultOfSearch value 2; every other result
            // reads as false.
            return (DrawingPropertiesCollector.ResultOfSearch) 2 == verifyValid (m_dpCollector);
         }
      }

      /// <summary>
      /// Collect the drawing model properties into this.
      /// </summary>
      /// <param name="modelRef"> The model reference to drawing properties search within.</param>
      public void CollectFromDrawingModel(ModelReference modelRef)
      {
         // modelRef must not be null, since its pointer is read before the native call. Nothing is
         // returned, because the results are gathered into the collector.
         collectDrawingModelProperties (m_dpCollector, modelRef.DgnModelRefPtr);
      }

      // IDisposable implementation
      protected void Dispose (bool b)
      {
         if (b)
         {
            // Explicit disposal path; the finalizer passes false and reaches
            // FinalizeNativeResources instead.
            DisposeManagedResources ();
         }
         else
         {
            FinalizeNativeResources ();
         }
      }

      public void Dispose ()
      {
         Dispose (true);
         // Suppresses the finalizer so that Dispose(false) does not run again after explicit
         // disposal.
         GC.SuppressFinalize (this);
      }

      private DrawingPropertiesCollector* m_dpCollector;
   };
}
