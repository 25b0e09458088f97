/*
 * Members the session, settings, model, level, unit and history wrappers call that their files do not
 * hold: each goes to the host (Module1 / NativeMethods) or to the wrapper's own fields.
 */
using System;
using Bentley.Ustn;
using static Module1;

namespace Bentley.Internal.MicroStation
{
    public sealed partial class Session
    {
        /// <summary>
        /// Sends the key-in text to the host's input queue, placing it at the end so it runs after
        /// input already waiting.
        /// </summary>
        public unsafe void EnqueueKeyinFrom(String keyin, InputSource source, bool journal)
        {
            // The pin lasts only for this block, so the pointer is passed to the native call
            // inside it and not kept.
            fixed (char* text = keyin)
                mdlInput_sendKeyin(text, 0, (int)InputQueuePosition.EndOfQueue, null);
        }

        public unsafe String GetMasterFileName()
        {
            // new String(char*) copies the native name up to its first null character, so the
            // result does not depend on the native buffer afterwards.
            return new String(dgnFileObj_wGetName(dgnFileObj_getActive()));
        }
    }

    public partial class Settings
    {
        public static unsafe UInt32 GetLevelIdFromName(String val, DgnModelRef* modelRef, Boolean setUndoMark)
        {
            // The undo mark is set before the lookup when asked, so the undo boundary comes first.
            if (setUndoMark)
                mdlUndo_mark();
            return mdlLevel_getIdFromName(modelRef, val);
        }

        /// <summary>The active color (raw color index).</summary>
        public static int Color
        {
            // Get and set use the same settings index, which the setter takes after the value.
            get { return Utilities.mossSettings_getInt(1); }
            set { Utilities.mossSettings_setInt(value, 1); }
        }
    }

    public unsafe partial class ModelReference
    {
        string FormatArea2(double uors, bool unitFlag, int precision, int isScientific, int useFractions, bool forceUnitLabels,
                           bool leaveLeadingZero, bool leaveTrailingZeros, int decimalSeparator, int thousandsSeparator, Unit masterUnitInfo,
                           bool defaultToMaster, bool applyRefDisplayScale, bool isArea)
        {
            double uorPerMaster = mdlModelRef_getUorPerMaster(m_modelRefP);
            // Area divides by uor per master squared. Example: with 10000 uor per master,
            // 2,000,000,000 uor gives 2e9 / 1e8 = 20 square master units, suffixed with "2".
            return FormatUnits(uors / (uorPerMaster * uorPerMaster), precision, masterUnitInfo, unitFlag, "2");
        }

        string FormatVolume2(double uors, bool unitFlag, int precision, int isScientific, int useFractions, bool forceUnitLabels,
                             bool leaveLeadingZero, bool leaveTrailingZeros, int decimalSeparator, int thousandsSeparator, Unit masterUnitInfo,
                             bool defaultToMaster, bool applyRefDisplayScale, bool isVolume)
        {
            double uorPerMaster = mdlModelRef_getUorPerMaster(m_modelRefP);
            // Volume divides by the cube. Example: with 1000 uor per master, 5,000,000,000 uor
            // gives 5e9 / 1e9 = 5, suffixed with "3".
            return FormatUnits(uors / (uorPerMaster * uorPerMaster * uorPerMaster), precision, masterUnitInfo, unitFlag, "3");
        }

        static string FormatUnits(double value, int precision, Unit unit, bool unitFlag, string power)
        {
            // A negative precision uses default formatting, otherwise fixed-point with that many
            // decimals. The invariant culture keeps '.' as the separator whatever the locale; for
            // example, 20 with precision 2 gives "20.00".
            string text = precision < 0 ? value.ToString(System.Globalization.CultureInfo.InvariantCulture)
                                        : value.ToString("F" + precision, System.Globalization.CultureInfo.InvariantCulture);
            // The label and power are added only when unitFlag is set and a unit is given;
            // otherwise the bare number is returned.
            return unitFlag && null != unit ? text + " " + unit.Label + power : text;
        }
    }

    internal sealed partial class LevelIDEnumerator
    {
        unsafe void Initialize(DgnModelRef* modelRef, bool includeLibraryLevels, bool useActiveFilter)
        {
            m_modelRef = modelRef;
            m_levelIteratorP = Module1.mdlLevelIterator_create(modelRef);
            // Setting the reset flag makes the next enumeration start from the first level of the
            // newly created iterator.
            m_resetState = true;
        }

        void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        unsafe void ReleaseUnmanaged()
        {
            // Freeing and then nulling the pointer makes a second release a no-op, so the native
            // iterator is never freed twice.
            if (null != m_levelIteratorP)
            {
                Module1.mdlLevelIterator_free(m_levelIteratorP);
                m_levelIteratorP = null;
            }
        }
    }

    public partial class ModelHandle
    {
        void FreeNativeResources(bool disposing)
        {
            // The file object is disposed once and dropped, and the cache reference is cleared as
            // well, whatever the disposing flag.
            if (null != m_dgnFileObject)
            {
                m_dgnFileObject.Dispose();
                m_dgnFileObject = null;
            }
            CleanupOnFinalize();
        }

        unsafe void CleanupOnFinalize()
        {
            m_dgnCache = null;
        }
    }

    public partial class ModelIterator
    {
        private void freeIteratorGC()
        {
            this.freeIterator();
        }
    }

    public partial class DgnHistoryObject
    {
        public unsafe int DesignHistoryRevisionCount
        {
            // Reports zero when no revision vector is held, rather than calling the native count.
            get { return null == m_revisionInfoVector ? 0 : Module1.revisionInfoVector_getCount(m_revisionInfoVector); }
        }
    }

    public partial class Unit
    {
        /// <summary>The host's standard unit of the given number, or null.</summary>
        public static Unit GetUnitFromNumber(int unitNumber)
        {
            // Only these two unit numbers are known; each call builds a new Unit, and any other
            // number gives null.
            switch (unitNumber)
            {
                case 1100: return new Unit("Foot", "Feet", "'", 3048, 10000, 1, 1, 1100);
                case 1125: return new Unit("Inch", "Inches", "\"", 254, 10000, 1, 1, 1125);
                default: return null;
            }
        }
    }
}
