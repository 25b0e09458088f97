/*
 * Members the cell library enumerator and the DGN library iterator call that their files do not
 * hold: the native scan of the host's cell libraries and the host's DGN library list.
 */
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;

namespace Bentley.MstnPlatformNET
{
    public partial class CellLibraryEnumerator
    {
        public unsafe CellLibraryEnumerator(CellLibraryOptions options)
        {
            int numCells, numAllocated;
            m_native = global::Module1.mdlCellList_findLibraries(options, &numCells, &numAllocated);
            m_numCells = numCells;
            m_numAllocatedCells = numAllocated;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // Moves only while the next index stays below m_numCells: with 3 cells, indexes 0, 1
            // and 2 succeed, and the fourth call returns false with the index left at 2.
            if (m_curIndex + 1 >= m_numCells)
                return false;
            m_curIndex++;
            return true;
        }

        public virtual unsafe CellLibraryInfo Current
        {
            get
            {
                // Throws for any index outside 0 to m_numCells - 1, including every index after
                // FreeNative has set the count to 0.
                if (m_curIndex < 0 || m_curIndex >= m_numCells)
                    throw new InvalidOperationException();
                // Pointer arithmetic picks element m_curIndex of the host's array; the bounds
                // check above keeps it inside the filled cells.
                CellDialogInfo* cell = m_native + m_curIndex;
                CellLibraryInfo info = new CellLibraryInfo();
                info.Name = new string(cell->name);
                info.Description = new string(cell->description);
                info.Is3d = 0 != cell->is3d;
                info.IsAnnotation = 0 != cell->isAnnotation;
                info.File = Bentley.DgnPlatformNET.DgnFile.GetDgnFile((IntPtr)cell->fileName);
                return info;
            }
        }

        unsafe void FreeNative()
        {
            // Clearing the pointer makes a second call return here, so the array is deleted once.
            if (null == m_native)
                return;
            global::Module1.delete(m_native);
            m_native = null;
            // Zero counts make MoveNext return false and Current throw once the array is gone.
            m_numCells = m_numAllocatedCells = 0;
        }
    }

    public partial class DgnLibIterator
    {
        public unsafe DgnLibIterator(DgnLibSelector selector)
        {
            m_libs = new List<Bentley.DgnPlatformNET.DgnFile>();
            // Adds one DgnFile for each name the host lists for the selector, in the host's order.
            foreach (IntPtr name in global::Module1.mdlDgnLib_getList(selector))
                m_libs.Add(Bentley.DgnPlatformNET.DgnFile.GetDgnFile(name));
        }
    }
}
