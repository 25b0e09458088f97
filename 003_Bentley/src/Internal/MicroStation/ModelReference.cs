/*
 * Wraps a native model reference pointer. Every query or change is forwarded straight to native
 * model-reference functions imported through Module1, so each property reflects the native state
 * at call time; the only exception is the cached UORsPerMeter factor. A ModelHandle is built
 * lazily and rebuilt whenever the pointer's cache no longer matches the one the handle refers to.
 * Dispose(true) disposes the current handle only if the getter built it. The
 * static Active property keeps one shared instance, repoints it when the active native model
 * changes and clears its cached unit factors. The area and volume formatters delegate to
 * FormatArea2 and FormatVolume2, always adding true as the last argument.
 */
using System;
using Bentley.Ustn;
using static Module1;

namespace Bentley.Internal.MicroStation
{
   /// <summary>
   /// An instance of my class is a C# wrapper of an unmanaged MicroStation (DgnModelRef*) object.
   /// </summary>
   public unsafe partial class ModelReference : IDisposable
   {
      /// <summary>
      /// The native pointer that every call passes on. Nothing in this class frees it, and it may
      /// be null, a case that only CheckAllRights tests for.
      /// </summary>
      protected DgnModelRef* m_modelRefP;
      /// <summary>
      /// Lazily built by the ModelHandle getter and replaced there when its DgnCache differs from
      /// the pointer's cache.
      /// </summary>
      private ModelHandle m_modelHandle;
      /// <summary>
      /// Zero marks the factor as not yet fetched. UORsPerMeter fills it on first read, and Active
      /// resets it to zero when it repoints the shared instance to another model.
      /// </summary>
      protected double m_uorsPerMeter;
      /// <summary>
      /// Zero marks it as unfetched; Active resets it together with m_uorsPerMeter whenever the
      /// active pointer changes.
      /// </summary>
      protected double m_storagePerMeter;
      /// <summary>
      /// Only the ModelHandle getter sets this and the setter clears it, so only a handle the getter
      /// built is disposed, by Dispose(true) or when the getter replaces it.
      /// </summary>
      private bool m_needToDisposeModelHandle;

      /// <summary>
      /// The single instance handed out by Active. Callers share the same object, whose pointer is
      /// swapped in place when the active model changes.
      /// </summary>
      static ModelReference s_activeModelReference = null;

      /// <summary>
      /// Leaves the object in the same starting state as the constructors: no handle, no ownership
      /// flag, and both unit factors zero so they are fetched on demand.
      /// </summary>
      private void Initialize (DgnModelRef* modelRef)
      {
         m_modelRefP = modelRef;
         m_modelHandle = null;
         m_needToDisposeModelHandle = false;
         m_uorsPerMeter = 0.0;
         m_storagePerMeter = 0.0;
      }

      /// <summary>
      /// Constructor taking an unmanaged (DgnModelRef*) value packed into an IntPtr.
      /// </summary>
      /// <param name="modelRef">The unmanaged (C) pointer value should be packed into the IntPtr via IntPtr.ToPointer()</param>
      public ModelReference (IntPtr modelRef)
      {
         // ToPointer unpacks the address without any check, so a zero IntPtr gives a null pointer
         // that later native calls receive as is.
         m_modelRefP = (DgnModelRef*) modelRef.ToPointer();
         m_modelHandle = null;
         m_needToDisposeModelHandle = false;
         m_uorsPerMeter = 0.0;
         m_storagePerMeter = 0.0;
      }

      /// <summary>
      /// Constructor taking an unmanaged (DgnModelRef*) value.
      /// </summary>
      /// <param name="modelRef"></param>
      public ModelReference (DgnModelRef* modelRef)
      {
         // The pointer is stored without validation; the caller stays responsible for keeping the
         // native model alive while this wrapper is used.
         m_modelRefP = modelRef;
         m_modelHandle = null;
         m_needToDisposeModelHandle = false;
         m_uorsPerMeter = 0.0;
         m_storagePerMeter = 0.0;
      }

      ~ModelReference ()
      {
         // Passes false, so only FinalizeNativeResources runs and the ModelHandle is left alone,
         // because other managed objects may already have been finalized at this point.
         Dispose (false);
      }

      /// <summary>
      /// Enumeration of cell library types.
      /// </summary>
      public enum CellLibType
      {
         Graphic = 0, //!< CELLLIB_GRAPHIC
         Point = 7    //!< CELLLIB_POINT
      };

      private void DisposeManagedResources ()
      {
         // Passing true is what allows FreeNativeResources to dispose the handle; this path is
         // reached only from Dispose().
         FreeNativeResources (true);
      }

      private void FinalizeNativeResources ()
      {
      }

      private void FreeNativeResources (bool disposing)
      {
         // Disposes only on the explicit Dispose path, and only a handle the getter built.
         if (disposing && m_needToDisposeModelHandle)
         {
            if (null != m_modelHandle)
               m_modelHandle.Dispose();
         }
      }

      /// <summary>
      /// Gets or sets my ModelHandle, ensuring to synch with underlying DgnCache.
      /// </summary>
      public ModelHandle ModelHandle
      {
         get
         {
            // The cached handle is reused only while it refers to the same DgnCache that the
            // native pointer reports now.
            if (null != m_modelHandle)
            {
               // The cache is re-read on every get, so a change on the native side is noticed on
               // the next access.
               DgnCache *cache = mdlModelRef_getCache (m_modelRefP);

               if (m_modelHandle.DgnCache == cache)
                  return m_modelHandle;
            }

            // Reached when there is no handle or the cache differs. The new handle is marked as
            // owned so that FreeNativeResources disposes it.
            if (m_needToDisposeModelHandle && null != m_modelHandle)
               m_modelHandle.Dispose();
            m_modelHandle = new ModelHandle (this, false);
            m_needToDisposeModelHandle = true;

            return m_modelHandle;
         }

         set
         {
            // Stores the value without checking its cache; it is not owned here. The next get
            // replaces it if its DgnCache differs from the pointer's.
            m_modelHandle = value;
            m_needToDisposeModelHandle = false;
         }
      }

      /// <summary>
      /// Gets DgnCache associated with this ModelReference.
      /// </summary>
      public DgnCache* DgnCache
      {
         // Fetched from native code on each read, not cached.
         get { return mdlModelRef_getCache (m_modelRefP); }
      }

      /// <summary>
      /// Returns my unmanaged (DgnModelRef*) value.
      /// </summary>
      public DgnModelRef* DgnModelRefPtr
      {
         get { return m_modelRefP; }
      }

      /// <summary>
      /// Returns my unmanaged (DgnModelRef*) value packed into an IntPtr.
      /// </summary>
      public IntPtr DgnModelRefIntPtr
      {
         get { return (IntPtr)m_modelRefP; }
      }

      /// <summary>
      /// Returns my unmanaged (DgnFileP*) value packed into an IntPtr tha represents my "parent" DgnFile.
      /// </summary>
      public IntPtr DgnFileIntPtr
      {
         // Read on each access from the native model; the pointer is only wrapped, never owned.
         get { return (IntPtr)mdlModelRef_getDgnFile (m_modelRefP); }
      }

      /// <summary>
      /// Returns my unmanaged (MSDgnFile *) value packed into an IntPtr tha represents my "parent" MSDgnFile.
      /// </summary>
      public IntPtr MSDgnFileIntPtr
      {
         // Chains two native calls: first the model's file, then that file's extension object.
         get { return (IntPtr) msDgnFile_getFileExt (mdlModelRef_getDgnFile (m_modelRefP)); }
      }

      /// <summary>
      /// Returns true if the identified ModelReference is the "active" model (i.e. the root of the active DgnFileP*).
      /// </summary>
      public bool IsActive
      {
         // The native functions return int. Only exactly 1 counts as true here, so any other
         // nonzero value reads as false; the same rule applies to the boolean properties below.
         get { return 1 == mdlModelRef_isActiveModel (m_modelRefP); }
      }

      /// <summary>
      /// Returns true if the identified model is a "non-model" (i.e. the main model for a sheet or drawing file).
      /// </summary>
      public bool IsNonModel
      {
         // Asks the model's cache rather than the model reference itself.
         get { return 1 == dgnCache_isNonModel (mdlModelRef_getCache (m_modelRefP)); }
      }

      /// <summary>
      /// Returns true if the identified ModelReference is in the master file.
      /// </summary>
      public bool IsInMaster
      {
         get { return 1 == mdlModelRef_inMasterFile (m_modelRefP); }
      }

      /// <summary>
      /// Returns true if the DgnFileP*, to which the identified ModelReference belongs, is read only.
      /// </summary>
      public bool IsReadOnly
      {
         get { return 1 == mdlModelRef_isReadOnly (m_modelRefP); }
      }

      /// <summary>
      /// Returns true if the identified ModelReference is an attachment to an existng non-root ModelReference.
      /// </summary>
      public bool IsSelfAttachmentToActive
      {
         // Reads the attachment state from the native reference-file function rather than the
         // model-reference one.
         get { return 1 == mdlRefFile_isSelfAttachment (m_modelRefP); }
      }

      /// <summary>
      /// Returns true iff the identified model is a "root" (i.e. not an attachment)
      /// </summary>
      public bool IsRoot
      {
         // True only when the native result is exactly 0.
         get { return 0 == mdlModelRef_isReference (m_modelRefP); }
      }

      /// <summary>
      /// Returns true iff the identified model is an "attachment" (i.e. not a root)
      /// </summary>
      public bool IsAttachment
      {
         // IsRoot tests for 0 and this tests for 1, so a native result other than 0 or 1 would
         // make both properties false.
         get { return 1 == mdlModelRef_isReference (m_modelRefP); }
      }

      /// <summary>
      /// Returns true iff the identified model is a 3-dimensional model.
      /// </summary>
      public bool Is3D
      {
         get { return 1 == mdlModelRef_is3D (m_modelRefP); }
      }

      /// <summary>
      /// Returns true if the identified model is explicitly marked as being 3D.
      /// </summary>
      public bool TreatAs3D
      {
         // Uses a separate native query from Is3D, so the two can differ for the same model.
         get { return 1 == mdlModelRef_treatAs3D (m_modelRefP); }
      }

      /// <summary>
      /// Gets or sets whether the identified non-root model may be placed as a cell into the active model.
      /// Note:  If true (ie bit is not set), model can be placed as a single cell.
      /// Note:  If false (ie bit is set), model can NOT be placed as a single cell.
      /// </summary>
      public bool CanBePlacedAsCell
      {
         get
         {
            // Reads model flag 3. Any positive value means the bit is set, which this property
            // reports as false.
            int cell = mdlModelRef_getModelFlag (m_modelRefP, 3);

            return (cell > 0) ? false : true;
         }

         set
         {
            // NOTE:  Here's where set and get are opposites of one another.  If true, set false, if false, set true.
            int cell = !value ? 1 : 0;
            // Round trip: setting false stores 1, which the getter sees as positive and returns
            // false; setting true stores 0, which reads back as true.
            mdlModelRef_setModelFlag (m_modelRefP, 3, cell); // DEFAULT == 0 (NULL) - true (unset)
         }
      }

      /// <summary>
      /// Gets or sets whether the identified non-root model may be placed as a cell into the active model via Edit.PlaceCellsFromLibrary tool.
      /// Note:  If true (ie bit is not set), model is in the model list.
      /// Note:  If false (ie bit is set), model is NOT in the model list.
      /// </summary>
      public bool IsInModelList
      {
         get
         {
            // Unlike CanBePlacedAsCell, this tests for exactly 0, so a negative flag value reads
            // as false here but as true there.
            return mdlModelRef_getModelFlag (m_modelRefP, 1) == 0;
         }

         set
         {
            // NOTE:  Here's where set and get are opposites of one another.  If true, set false, if false, set true.
            int modelList = !value ? 1 : 0;
            mdlModelRef_setModelFlag (m_modelRefP, 1, modelList); // DEFAULT == 0 (NULL) - true (unset)
         }
      }

      /// <summary>
      /// Gets or sets whether annotation scale of my model propagates into nested references and views.
      /// True indicates propagate.
      /// </summary>
      public bool IsPropagateAnnotationScale
      {
         get
         {
            // Flag 12 at 0 means propagate; any other value reads as false.
            return mdlModelRef_getModelFlag (m_modelRefP, 12) == 0;
         }

         set
         {
            // NOTE:  Here's where set and get are opposites of one another.  If true, set false, if false, set true.
            int propagate = !value ? 1 : 0;
            // Setting false stores 1, so the getter's == 0 test then returns false, keeping the
            // round trip consistent.
            mdlModelRef_setModelFlag (m_modelRefP, 12, propagate); // DEFAULT == 0 (NULL) - true (unset)
         }
      }

      /// <summary>
      /// Enumeration that maps model types to those supported by the unmanaged class.
      /// </summary>
      public enum ModelType
      {
         /// <summary>
         /// Values are cast straight to and from the native int, so they must keep the numbers of
         /// the native constants named in the trailing comments.
         /// </summary>
         Extraction = 2,  //!< DGNMODEL_EXTRACTION
         Sheet = 1,       //!< DGNMODEL_SHEET
         Normal = 0       //!< DGNMODEL_NORMAL
      };

      /// <summary>
      /// Enumeration that maps extended model types to those supported by the unmanaged class.
      /// </summary>
      public enum ModelTypeExtended
      {
         /// <summary>
         /// ExtendedType compares against these only through their int values.
         /// </summary>
         DrawingExtended = 3,    //!< DGNMODEL_DRAWING_EXTENDED
         ExtractionExtended = 2, //!< DGNMODEL_EXTRACTION_EXTENDED
         SheetExtended = 1,      //!< DGNMODEL_SHEET_EXTENDED
         NormalExtended = 0      //!< DGNMODEL_NORMAL_EXTENDED
      };

      /// <summary>
      /// Gets or sets the model type of this model.
      /// </summary>
      public ModelType Type
      {
         // The cast does no range check, so a native value outside the enum comes back as an
         // unnamed ModelType.
         get { return (ModelType)mdlModelRef_getModelType (m_modelRefP); }
         // Writes the raw type only and leaves any drawing mark unchanged; the ExtendedType setter
         // is the one that keeps the two consistent.
         set { mdlModelRef_setModelType (m_modelRefP, (int)value); }
      }

      /// <summary>
      /// Gets or sets the extended model type of this model.
      /// </summary>
      public int ExtendedType
      {
         // Returned as a plain int rather than as ModelTypeExtended, so callers compare against
         // the enum's int values.
         get { return (int) mdlModelRef_getExtendedModelType (m_modelRefP); }
         set
         {
            // Drawing is stored as a normal model type plus a separate drawing mark. For example,
            // setting 3 writes type 0 and then sets the mark if the cache is not already a
            // drawing.
            if ((int) ModelTypeExtended.DrawingExtended == value)
            {
               // NOTE:  We only support Drawing types for true Drawing models AND normal models containing drawing models.
               mdlModelRef_setModelType (m_modelRefP, (int) ModelType.Normal);

               // Checking first avoids rewriting the mark when it is already set.
               if (0 == dgnCache_isDrawing (mdlModelRef_getCache (m_modelRefP)))
                  mdlModelRef_setIsDrawing (m_modelRefP, 1);
            }
            else
            {
               // NOTE:  If we're marked as a drawing, and we no longer are (ie drawing type is being changed for first time)
               // then we need to be sure to remove the mark, so that we can ensure that we forwarded along the correct value.
               if (0 != dgnCache_isDrawing (mdlModelRef_getCache (m_modelRefP)))
                  mdlModelRef_setIsDrawing (m_modelRefP, 0);

               // Any other value, such as 1 for a sheet, has the drawing mark cleared above and is
               // then written as the model type without a range check.
               mdlModelRef_setModelType (m_modelRefP, value);
            }
         }
      }

      /// <summary>
      /// Gets my model ID.
      /// </summary>
      public int ID
      {
         // Read from native code on every access.
         get { return mdlModelRef_getModelID (m_modelRefP); }
      }

      /// <summary>
      /// Gets the model representing the active model.
      /// </summary>
      public static ModelReference Active
      {
         get
         {
            // Re-read on every call because the active model can change between calls.
            DgnModelRef* modelRef = mdlModelRef_getActive ();

            // With no active model, null is returned and the shared instance is kept unchanged for
            // later calls.
            if (null == modelRef)
               return null;

            if (null != s_activeModelReference)
            {
               // Cached unit factors are cleared only when the pointer has changed, so a
               // UORsPerMeter value from the previous model is never reused.
               if (s_activeModelReference.m_modelRefP != modelRef)
               {
                  s_activeModelReference.m_modelRefP = modelRef;
                  s_activeModelReference.m_storagePerMeter = 0.0;
                  s_activeModelReference.m_uorsPerMeter = 0.0;
               }
            }
            else
            {
               // The first call creates the instance. Later calls modify this same object, so
               // anyone holding it sees the new model after any later read of Active.
               s_activeModelReference = new ModelReference (modelRef);
            }

            return s_activeModelReference;
         }
      }

      /// <summary>
      /// Returns UORs per master unit value (i.e. meters) that applies to my associated DgnModelRef*.
      /// </summary>
      public double UORsPerMeter
      {
         get
         {
            // Zero doubles as the unfetched marker, so if the native value were 0.0 it would be
            // fetched again on every read.
            if (0.0 == m_uorsPerMeter)
               m_uorsPerMeter = mdlModelRef_getUorPerMeter (m_modelRefP);

            return m_uorsPerMeter;
         }
      }

      /// <summary>
      /// Returns UORs per master unit value (i.e. meters) that applies to my associated DgnModelRef*.
      /// </summary>
      public double UORsPerMasterUnit
      {
         // Not cached, unlike UORsPerMeter; it goes to native code on every read.
         get { return mdlModelRef_getUorPerMaster (m_modelRefP); }
      }

      /// <summary>
      /// Returns UORs per storage unit value (i.e. square meters) that applies to my associated DgnModelRef*.
      /// </summary>
      public double UORsPerStorage
      {
         // Not cached; fetched from native code on every read.
         get { return mdlModelRef_getUorPerStorage (m_modelRefP); }
      }

      /// <summary>
      /// Returns a localized string representation of a specified area value. The string is formatted using the units
      /// that are specified for area length in the design file; that is, for square units of area. The short label
      /// for the works and subworks units also is appended if they are specified in the design file, but not the short
      /// label for the primary unit.
      /// </summary>
      /// <param name="squareUors">The value to be formatted.</param>
      /// <param name="applyRefDisplayScale">Scale value shown in dialogs by multiplying by the view's view scale for model references.
      /// View scale is determined from 2 factors: the view display attributes which adjust the UORs per display unit, and the ModelReference::GetDisplayScale.</param>
      /// <returns>The localized string for the value.</returns>
      public string FormatArea (double squareUors, bool applyRefDisplayScale)
      {
         // Fixed values: unitFlag false; precision, isScientific and useFractions -1;
         // forceUnitLabels and leaveLeadingZero false; leaveTrailingZeros true; both separators 0;
         // masterUnitInfo null; defaultToMaster true; then the caller's flag and a final true.
         return FormatArea2 (squareUors, false, -1, -1, -1, false, false, true, 0, 0, null, true, applyRefDisplayScale, true);
      }

      /// <summary>
      /// Returns a localized string representation of a specified area value. The string is formatted using the units
      /// that are specified for area length in the design file; that is, for square units of area. The short label
      /// for the works and subworks units also is appended if they are specified in the design file, but not the short
      /// label for the primary unit.
      /// </summary>
      /// <param name="uors">The value to be formatted.</param>
      /// <param name="unitFlag">Explicitly print units of measure.  If true, units will be displayed.</param>
      /// <param name="precision">Explicitly print the decimal or fractional portion of the value.  The range is 0 - 15.  So 11 for example would display up to 11 significant digits to the right of the decimal (or fraction, if fractions are used to display). </param>
      /// <param name="isScientific">If true, value is displayed in E format. Example:  1.0E+000 is 1.</param>
      /// <param name="useFractions">Explicitly use fraction representation to show value which don't have an exact decimal equivalent.
      /// 0: instruct msunits to use fractions if and as specified by unit settings
      /// 1: never use fractions
      /// 2: always use fractions</param>
      /// <param name="forceUnitLabels">If true, standard unit labels are used.</param>
      /// <param name="leaveLeadingZero">The value 0.1234 is displayed as ".1234," and 0.1204 is displayed as "0.1204". Setting true overrides that default so the value is displayed as 0.1234.</param>
      /// <param name="leaveTrailingZeros">If true, the length value 0.1900 is displayed as 0.1900, rather than the default of .19.</param>
      /// <param name="decimalSeparator">Specifies the string to use for the decimal separator (e.g. "." or ",".  The default is ".".</param>
      /// <param name="thousandsSeparator">Specifies the string to use as a thousands separator (e.g. "," or ".".  The default is ",".</param>
      /// <param name="masterUnitInfo">Specifies the master unit information to be used to format the area.  Because master units are displayed as area units
      /// master unit strings should only be used when displaying the master units of design files.  The default value is NULL.</param>
      /// <param name="defaultToMaster">If true, area units information from the name and the subname will be used to format the area rather than sub, master and storage
      /// unit information.  The default value is false.</param>
      /// <param name="applyRefDisplayScale">Scale value shown in dialogs by multiplying by the view's view scale for model references.
      /// View scale is determined from 2 factors: the view display attributes which adjust the UORs per display unit, and the ModelReference::GetDisplayScale.</param>
      /// <returns>The localized string for the value.</returns>
      public string FormatArea (double uors, bool unitFlag, int precision, int isScientific, int useFractions, bool forceUnitLabels, 
                                 bool leaveLeadingZero, bool leaveTrailingZeros, int decimalSeparator, int thousandsSeparator, Unit masterUnitInfo, 
                                 bool defaultToMaster, bool applyRefDisplayScale)
      {
         // Passes every argument through in order and adds true as the final argument, as the
         // short overload does.
         return FormatArea2 (uors, unitFlag, precision, isScientific, useFractions, forceUnitLabels, leaveLeadingZero, leaveTrailingZeros, 
                         decimalSeparator, thousandsSeparator, masterUnitInfo, defaultToMaster, applyRefDisplayScale, true);
      }

      /// <summary>
      /// Returns a localized string representation of a specified volume value. The string is formatted using the units
      /// that are specified for volume length in the design file; that is, for cubic units of volume. The short label
      /// for the works and subworks units also is appended if they are specified in the design file, but not the short
      /// label for the primary unit.
      /// </summary>
      /// <param name="uors">The value to be formatted.</param>
      /// <param name="applyRefDisplayScale">Scale value shown in dialogs by multiplying by the view's view scale for model references.
      /// View scale is determined from 2 factors: the view display attributes which adjust the UORs per display unit, and the ModelReference::GetDisplayScale.</param>
      /// <returns>The localized string for the value.</returns>
      public string FormatVolume (double uors, bool unitFlag, int precision, int isScientific, int useFractions, bool forceUnitLabels,
                                  bool leaveLeadingZero, bool leaveTrailingZeros, int decimalSeparator, int thousandsSeparator,
                                  Unit masterUnitInfo, bool defaultToMaster, bool applyRefDisplayScale)
      {
         // The same pass-through as FormatArea, but to the volume formatter.
         return FormatVolume2 (uors, unitFlag, precision, isScientific, useFractions, forceUnitLabels, leaveLeadingZero, leaveTrailingZeros,
                         decimalSeparator, thousandsSeparator, masterUnitInfo, defaultToMaster, applyRefDisplayScale, true);
      }

      /// <summary>
      /// Determine if the user has the specified rights in the specified model with warning and load failure messages being
      /// displayed for StatusIllegalXReference or StatusReferenceLoadFailure.
      /// </summary>
      /// <param name="rightsMask">Access rights to check</param>
      /// <param name="messageDestination"> whether to display no message, an alert, or the status bar</param>
      /// <returns> Returns MessageCenterStatus</returns>
      public int CheckAllRights (DgnFileRightsMask rightsMask, ResultMessageDestination messageDestination)
      {
         // Copied once so the null test and the native call use the same pointer value.
         DgnModelRef* mRef = m_modelRefP;

         // A null pointer returns 32768 without calling native code, as an int of the same kind as
         // the native status.
         if (null == mRef)
            return 32768;

         // The mask is cast to uint and the destination to the native MessageDestination type, so
         // both managed enums must share the native numeric values.
         return (int) mdlModelRef_checkAllRights (mRef, (uint)(rightsMask), (MessageDestination) messageDestination);
      }

      protected virtual void Dispose (bool b)
      {
         // True comes from Dispose() and false from the finalizer; only the true path touches
         // managed objects such as the ModelHandle.
         if (b)
         {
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
         // Suppresses the finalizer so that Dispose(false) does not run later for an object that
         // was already disposed.
         GC.SuppressFinalize (this);
      }
   }
}
