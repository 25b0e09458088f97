// Stand-in for the CAD host's native core: its cell library scan and DGN library lists. The cell
// libraries are the files the configuration variable MS_CELLLIST names (files, or folders with a
// file pattern such as dir/*.cel); the DGN libraries are the existing files MS_DGNLIBLIST names (their data
// trees are read from them in NewerUi.XDataTree.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public unsafe struct CellDialogInfo
{
    public fixed char name[64];
    public fixed char description[128];
    public int is3d;
    public int isAnnotation;
    public char* fileName;
}

internal unsafe partial class Module1
{
    static readonly Dictionary<string, IntPtr> s_libraryNames = new Dictionary<string, IntPtr>(StringComparer.OrdinalIgnoreCase);

    /// <summary>The native (kept) name of a library file.</summary>
    static IntPtr LibraryName(string path)
    {
        IntPtr name;
        if (!s_libraryNames.TryGetValue(path, out name))
            s_libraryNames[path] = name = Marshal.StringToHGlobalUni(path);
        return name;
    }

    /// <summary>The files a list configuration variable names, in its order (patterns expanded, missing files left out).</summary>
    static List<string> ListedFiles(string variable)
    {
        List<string> files = new List<string>();
        string list = Environment.GetEnvironmentVariable(variable) ?? "";
        foreach (string entry in list.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string dir = Path.GetDirectoryName(entry), pattern = Path.GetFileName(entry);
            if (Directory.Exists(entry))
            {
                dir = entry;
                pattern = "*";
            }
            if (pattern.IndexOfAny(new char[] { '*', '?' }) >= 0)
            {
                if (Directory.Exists(dir))
                {
                    string[] found = Directory.GetFiles(dir, pattern);
                    Array.Sort(found, StringComparer.OrdinalIgnoreCase);
                    files.AddRange(found);
                }
            }
            else if (File.Exists(entry))
                files.Add(entry);
        }
        return files;
    }

    /// <summary>Scans the cell libraries into a new array of records (freed with delete).</summary>
    internal static CellDialogInfo* mdlCellList_findLibraries(Bentley.DgnPlatformNET.CellLibraryOptions options, int* numCells, int* numAllocated)
    {
        List<string> files = ListedFiles("MS_CELLLIST");
        *numCells = *numAllocated = files.Count;
        CellDialogInfo* cells = (CellDialogInfo*)@new((ulong)(Math.Max(1, files.Count) * sizeof(CellDialogInfo)));
        for (int i = 0; i < files.Count; i++)
        {
            CellDialogInfo* cell = cells + i;
            *cell = new CellDialogInfo();
            string name = Path.GetFileNameWithoutExtension(files[i]);
            for (int c = 0; c < name.Length && c < 63; c++)
                cell->name[c] = name[c];
            cell->fileName = (char*)LibraryName(files[i]);
        }
        return cells;
    }

    /// <summary>The DGN libraries of the session (every selector sees the whole list).</summary>
    internal static List<IntPtr> mdlDgnLib_getList(Bentley.DgnPlatformNET.DgnLibSelector selector)
    {
        return ListedFiles("MS_DGNLIBLIST").ConvertAll(LibraryName);
    }
}
