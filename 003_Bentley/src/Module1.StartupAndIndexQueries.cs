/*
 * Connects native host structures to managed objects. Native records store 32-bit GCHandle values
 * at fixed byte offsets, and these static helpers turn them back into objects, read or replace the
 * targets, and free them. The ScopedString getters marshal the held string once into unmanaged
 * ANSI or UTF-16 memory and cache that pointer in the record. The index-query builder keeps a path
 * list at offset 12 and a parsed filter at offset 16. ResetQueryBuilder, AddQueryPath and
 * SetQueryFilter fill these, and the class-name, subtype and criteria builders read them back to
 * form EC where-criteria. The other methods pass startup, add-in, named-expression and
 * docking-dialog calls on to managed singletons.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1 {
    /// <summary>
    /// BuildPathCriteria uses PathMatchOperator for each path expression and PathJoinOperator
    /// between consecutive ones. AddSavedViewCriteria uses ValueMatchOperator for a non-empty
    /// argument and EmptyValueOperator for an empty one.
    /// </summary>
    private const Bentley.EC.Persistence.Query.RelationalOperator PathMatchOperator = (Bentley.EC.Persistence.Query.RelationalOperator)7;
    private const Bentley.EC.Persistence.Query.RelationalOperator ValueMatchOperator = (Bentley.EC.Persistence.Query.RelationalOperator)5;
    private const Bentley.EC.Persistence.Query.RelationalOperator EmptyValueOperator = (Bentley.EC.Persistence.Query.RelationalOperator)6;
    private const Bentley.EC.Persistence.Query.LogicalOperator PathJoinOperator = (Bentley.EC.Persistence.Query.LogicalOperator)1;

    /// <summary>
    /// Returns an unmanaged ANSI copy of the string whose GCHandle sits at offset 8. The copy is
    /// made on the first call and stored at offset 12, so later calls return the same pointer
    /// without marshalling again.
    /// </summary>
    internal static unsafe IntPtr GetAnsiString(Bentley.Interop.ScopedString* scopedString) {
        // A nonzero byte at offset 4 stops all three ScopedString getters before they touch the
        // handle.
        if (*(byte*)((byte*)scopedString + 4) != 0) {
            return IntPtr.Zero;
        }
        // Zero at offset 12 means no ANSI copy has been made yet. The slot is separate from the
        // UTF-16 cache at offset 16, so both copies can exist together.
        if (0 == *(int*)((byte*)scopedString + 12)) {
            IntPtr ansi;
            IntPtr handlePtr = new IntPtr(*(int*)((byte*)scopedString + 8));
            GCHandle handle = (GCHandle)handlePtr;
            ansi = Marshal.StringToHGlobalAnsi((string)handle.Target);
            *(int*)((byte*)scopedString + 12) = (int)ansi;
        }
        return new IntPtr(*(int*)((byte*)scopedString + 12));
    }
    /// <summary>
    /// Same offset-4 check as GetAnsiString, then returns the cached ANSI buffer as a char pointer,
    /// or null when the check fails.
    /// </summary>
    internal static unsafe sbyte* GetAnsiChars(Bentley.Interop.ScopedString* scopedString) {
        if (*(byte*)((byte*)scopedString + 4) != 0) {
            return null;
        }
        IntPtr ansi = GetAnsiString(scopedString);
        return (sbyte*)ansi.ToPointer();
    }
    /// <summary>
    /// Only wraps the native descriptor pointer in an IntPtr for CreateSingleton and does nothing
    /// else with it.
    /// </summary>
    internal static unsafe void CreateSystemAddIn(mdlDesc* ustnMdlDescriptor) {
        IntPtr descriptor = new IntPtr((void*)ustnMdlDescriptor);
        Bentley.MicroStation.SystemAddIn.CreateSingleton(descriptor);
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ee* InitStringHandle(ee* root) {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)root = (int)handlePtr;
        return root;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeStringHandle(ee* root) {
        // After Free the slot is set to zero so the released handle value does not stay in the
        // record.
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ee* AssignStringHandle(ee* root, string t) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = (object)t;
        return root;
    }
    /// <summary>
    /// Casts the handle's target to string. A slot still holding InitStringHandle's null target
    /// yields null.
    /// </summary>
    internal static unsafe string GetStringHandle(ee* root) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        return (string)handle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(eg* root) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(ej* root) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ej* CopyHandle(ej* root, ej* source) {
        IntPtr sourcePtr = new IntPtr(*(int*)source);
        IntPtr copyPtr;
        GCHandle sourceHandle = (GCHandle)sourcePtr;
        copyPtr = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
        *(int*)root = (int)copyPtr;
        return root;
    }
    /// <summary>
    /// Keeps root's existing handle and points it at source's target. Root must already hold an
    /// allocated handle. The cast throws InvalidCastException if source holds a non-null object
    /// that is not a TextStyleChangeEventHandler.
    /// </summary>
    internal static unsafe ej* AssignTextStyleHandler(ej* root, ej* source) {
        IntPtr rootPtr;
        Bentley.MicroStation.AddIn.TextStyleChangeEventHandler handler;
        IntPtr sourcePtr = new IntPtr(*(int*)source);
        GCHandle rootHandle;
        GCHandle sourceHandle = (GCHandle)sourcePtr;
        handler = (Bentley.MicroStation.AddIn.TextStyleChangeEventHandler)sourceHandle.Target;
        rootPtr = new IntPtr(*(int*)root);
        rootHandle = (GCHandle)rootPtr;
        rootHandle.Target = (object)handler;
        return root;
    }
    /// <summary>
    /// Frees and zeroes the handle first. Bit 1 of flags then decides whether the root memory
    /// itself is passed to delete. The root pointer is returned in both cases.
    /// </summary>
    internal static unsafe void* DestroyHandle(ej* root, uint flags) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
        if ((flags & 1u) != 0u) {
            delete((void*)root);
        }
        return (void*)root;
    }
    /// <summary>
    /// UTF-16 counterpart of GetAnsiString. It uses the same handle at offset 8 but caches its
    /// buffer at offset 16.
    /// </summary>
    internal static unsafe char* GetUnicodeChars(Bentley.Interop.ScopedString* scopedString) {
        if (*(byte*)((byte*)scopedString + 4) != 0) {
            return null;
        }
        if (0 == *(int*)((byte*)scopedString + 16)) {
            IntPtr handlePtr = new IntPtr(*(int*)((byte*)scopedString + 8));
            IntPtr unicode;
            GCHandle handle = (GCHandle)handlePtr;
            unicode = Marshal.StringToHGlobalUni((string)handle.Target);
            *(int*)((byte*)scopedString + 16) = (int)unicode;
        }
        return (char*)(*(int*)((byte*)scopedString + 16));
    }
    internal static void DefineBuiltinRuntimeMacros() {
        Bentley.Internal.MicroStation.Session.DefineBuiltinRuntimeMacros();
    }
    internal static void CreateSpecialFolders() {
        Bentley.Internal.MicroStation.Session.CreateSpecialFolders();
    }
    internal static void SetCultureFromEnvironment() {
        // MS_ClrUICulture sets the thread's UI culture and MS_ClrCulture sets its formatting
        // culture. Each variable is applied only when ExpandVariable returns non-null. An unknown
        // culture name makes the CultureInfo constructor throw.
        string uiCultureName = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_ClrUICulture");
        string cultureName;
        CultureInfo uiCulture = null;
        if (null != uiCultureName) {
            uiCulture = new CultureInfo(uiCultureName);
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
        cultureName = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_ClrCulture");
        if (null != cultureName) {
            CultureInfo culture;
            // Equals is ordinal and case-sensitive. For example, "de-DE" for both variables reuses
            // one CultureInfo, while "de-de" against "de-DE" builds a second instance.
            if (null != uiCultureName && cultureName.Equals(uiCultureName)) {
                culture = uiCulture;
            }
            else {
                culture = new CultureInfo(cultureName);
            }
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
    internal static int RestoreDefaults([MarshalAs(UnmanagedType.U1)] bool verboseOperation) {
        return Bentley.Internal.MicroStation.Session.RestoreDefaults(verboseOperation);
    }
    internal static void RegisterNativeLogProvider() {
        // A provider is registered only when none exists yet, so repeated calls leave the first
        // registered provider in place.
        if (!Bentley.Logging.LoggerConfig.isInterfaceRegistered()) {
            Bentley.Logging.LoggerConfig.registerLogInterface((Bentley.Logging.Provider.ILogProvider)new Bentley.NativeLogging.Provider.NativeInteropProvider());
        }
    }
    /// <summary>
    /// Copies two WString records, one at offset 0 and one at offset 28, and returns target.
    /// </summary>
    internal static unsafe Bentley.Internal.MicroStation.Elements.ViewTypeDataNative* CopyViewTypeData(Bentley.Internal.MicroStation.Elements.ViewTypeDataNative* target, Bentley.Internal.MicroStation.Elements.ViewTypeDataNative* source) {
        wString_copyRecord((Bentley.WString*)target, (Bentley.WString*)source);
        wString_copyRecord((Bentley.WString*)((byte*)target + 28), (Bentley.WString*)((byte*)source + 28));
        return target;
    }
    /// <summary>
    /// A null HideDuplicateNames value leaves the general setting unchanged. Any nonzero integer,
    /// such as 2, turns hiding on, and 0 turns it off.
    /// </summary>
    internal static unsafe void addGeneral(Bentley.ECObjects.Instance.IECInstance general) {
        Bentley.ECObjects.Instance.IECPropertyValue hideDuplicates = ((Bentley.ECObjects.Instance.IECValueContainer)general)["HideDuplicateNames"];
        if (!hideDuplicates.IsNull) {
            byte flag;
            if (0 == hideDuplicates.IntValue) {
                flag = 0;
            }
            else {
                flag = 1;
            }
            byte hide = flag;
            generalSettings_setHideDuplicateNames(generalSettings_get(), hide != 0);
        }
    }
    /// <summary>
    /// Offset 8 of a connection holds the ECQueryHelper handle. BuildPathCriteria and
    /// IsPathSupported read the same slot.
    /// </summary>
    internal static unsafe int GetIndexPort(Bentley.Ustn.MSIndexConnection* connection) {
        IntPtr handlePtr = new IntPtr(*(int*)((byte*)connection + 8));
        GCHandle handle = (GCHandle)handlePtr;
        return ((Bentley.DgnIndexer.ECQueryHelper)handle.Target).Port;
    }
    /// <summary>
    /// Returns -1 when the handle target is null. This keeps "no results object" separate from a
    /// results object whose count is 0.
    /// </summary>
    internal static unsafe int GetQueryResultCount(Bentley.Ustn.MSIndexQueryResults* queryResults) {
        Bentley.EC.Persistence.QueryResults results;
        IntPtr handlePtr = new IntPtr(*(int*)((byte*)queryResults + 8));
        GCHandle handle = (GCHandle)handlePtr;
        results = (Bentley.EC.Persistence.QueryResults)handle.Target;
        if (null == (object)results) {
            return -1;
        }
        return ((Bentley.ECSystem.PageableContainer<Bentley.ECObjects.Instance.IECInstance>)results).Count;
    }
    /// <summary>
    /// Clears the path list at offset 12 and replaces the filter at offset 16 with the parse of
    /// "File". Parse's success flag is not checked, and the method always returns 0.
    /// </summary>
    internal static unsafe int ResetQueryBuilder(Bentley.Ustn.MSIndexQueryBuilder* builder) {
        IntPtr filterPtr;
        HarvestFilterExpression filter;
        IntPtr pathsPtr = new IntPtr(*(int*)((byte*)builder + 12));
        GCHandle filterHandle;
        Pair<bool, HarvestFilterExpression> parsed;
        GCHandle pathsHandle = (GCHandle)pathsPtr;
        ((List<string>)pathsHandle.Target).Clear();
        parsed = HarvestFilterExpressionParser.Parse("File");
        filter = parsed.Second;
        filterPtr = new IntPtr(*(int*)((byte*)builder + 16));
        filterHandle = (GCHandle)filterPtr;
        filterHandle.Target = (object)filter;
        return 0;
    }
    /// <summary>
    /// A null or empty path returns 32768 and adds nothing. Otherwise the path is appended, so
    /// calling twice with the same path stores it twice.
    /// </summary>
    internal static unsafe int AddQueryPath(Bentley.Ustn.MSIndexQueryBuilder* builder, char* path) {
        if (!(null == path) && 0 != *(ushort*)path) {
            string pathText = new string(path);
            // For example, "projects/site/a.dgn" becomes "projects\site\a.dgn" before it is
            // stored.
            if (pathText.IndexOf('/') > 0) {
                pathText = pathText.Replace('/', '\\');
            }
            IntPtr pathsPtr = new IntPtr(*(int*)((byte*)builder + 12));
            GCHandle pathsHandle = (GCHandle)pathsPtr;
            ((List<string>)pathsHandle.Target).Add(pathText);
            return 0;
        }
        return 32768;
    }
    /// <summary>
    /// A null or empty filter returns 0 and leaves the stored filter as it was. A filter that fails
    /// to parse returns 32768, also with no change.
    /// </summary>
    internal static unsafe int SetQueryFilter(Bentley.Ustn.MSIndexQueryBuilder* builder, char* filter) {
        if (!(null == filter) && 0 != *(ushort*)filter) {
            HarvestFilterExpression storedFilter;
            IntPtr readPtr, writePtr;
            HarvestFilterExpression parsedFilter;
            GCHandle readHandle, writeHandle;
            Pair<bool, HarvestFilterExpression> parsed = HarvestFilterExpressionParser.Parse(new string(filter));
            if (!parsed.First) {
                return 32768;
            }
            parsedFilter = parsed.Second;
            // The parsed filter is stored before the type check, so it replaces the old one even
            // when 32768 is returned.
            writePtr = new IntPtr(*(int*)((byte*)builder + 16));
            writeHandle = (GCHandle)writePtr;
            writeHandle.Target = (object)parsedFilter;
            readPtr = new IntPtr(*(int*)((byte*)builder + 16));
            readHandle = (GCHandle)readPtr;
            storedFilter = (HarvestFilterExpression)readHandle.Target;
            int status;
            // Ordinal, case-sensitive comparison. A stored type of exactly "File" returns 32768,
            // while "file" or any other type returns 0.
            if (!("File" == storedFilter.Type)) {
                status = 0;
            }
            else {
                status = 32768;
            }
            return status;
        }
        return 0;
    }
    /// <summary>
    /// Maps the stored filter type to an index class name, ignoring case. For example, "model"
    /// gives "MODELS" and "drawing" gives "DETAILINGSYMBOLS". A null filter or an unlisted type
    /// gives null.
    /// </summary>
    internal static unsafe string GetQueryClassName(Bentley.Ustn.MSIndexQueryBuilder* builder) {
        string filterType;
        HarvestFilterExpression filter;
        IntPtr filterPtr = new IntPtr(*(int*)((byte*)builder + 16));
        GCHandle filterHandle = (GCHandle)filterPtr;
        filter = (HarvestFilterExpression)filterHandle.Target;
        if (null == filter) {
            return null;
        }
        filterType = filter.Type;
        if (0 == string.Compare(filterType, "FILE", true)) {
            return "FILES";
        }
        if (0 == string.Compare(filterType, "MODEL", true)) {
            return "MODELS";
        }
        if (0 == string.Compare(filterType, "View", true)) {
            return "SAVEDVIEWS";
        }
        if (0 == string.Compare(filterType, "Drawing", true)) {
            return "DETAILINGSYMBOLS";
        }
        return null;
    }
    /// <summary>
    /// Returns the subtype value to match and sets subProp to the property it applies to. subProp
    /// is reset first, so every null return leaves it null.
    /// </summary>
    internal static unsafe string GetQuerySubTypeValue(Bentley.Ustn.MSIndexQueryBuilder* builder, string className, ref string subProp) {
        subProp = null;
        if (0 == string.Compare(className, "FILES", true)) {
            return null;
        }
        string subType;
        int modelType;
        HarvestFilterExpression filter;
        IntPtr filterPtr = new IntPtr(*(int*)((byte*)builder + 16));
        GCHandle filterHandle = (GCHandle)filterPtr;
        filter = (HarvestFilterExpression)filterHandle.Target;
        if (null == filter) {
            return null;
        }
        subType = filter.SubType;
        if (0 == string.Compare(className, "MODELS", true)) {
            // -1 marks "no match". The three tests compare against different names, so at most one
            // of them sets modelType. For example, subtype "Sheet" gives modelType 1, subProp
            // "MODELTYPE", and the return value "1".
            modelType = -1;
            if (0 == string.Compare(subType, "DESIGN", true)) {
                modelType = 0;
            }
            if (0 == string.Compare(subType, "SHEET", true)) {
                modelType = 1;
            }
            if (0 == string.Compare(subType, "DRAWING", true)) {
                modelType = 3;
            }
            if (modelType <= -1) {
                return null;
            }
            subProp = "MODELTYPE";
            return string.Format("{0}", (object)modelType);
        }
        if (0 == string.Compare(className, "SAVEDVIEWS", true)) {
            // The subtype is returned with its own casing, so "plan" is returned as "plan" even
            // though the comparison ignores case.
            if (0 == string.Compare(subType, "Basic", true) || 0 == string.Compare(subType, "Elevation", true) || 0 == string.Compare(subType, "Plan", true) || 0 == string.Compare(subType, "Section", true) || 0 == string.Compare(subType, "Detail", true)) {
                subProp = "SAVEDVIEWTYPE";
                return subType;
            }
        }
        return null;
    }
    /// <summary>
    /// Builds one path-match expression per stored path and returns the joined criteria. The
    /// criteria object is created only inside the loop, so an empty path list returns null.
    /// </summary>
    internal static unsafe Bentley.EC.Persistence.Query.WhereCriteria BuildPathCriteria(Bentley.Ustn.MSIndexQueryBuilder* builder, Bentley.ECObjects.Schema.IECProperty filePathProp) {
        string path;
        Bentley.EC.Persistence.Query.WhereCriteria criteria = null;
        IEnumerator<string> paths;
        int count;
        Bentley.EC.Persistence.Query.PropertyExpression expression;
        Bentley.DgnIndexer.ECQueryHelper queryHelper;
        IntPtr helperPtr;
        Bentley.Ustn.MSIndexConnection* connection;
        Bentley.Ustn.MSIndexQueryBuilder* connectionRoot;
        IntPtr pathsPtr = new IntPtr(*(int*)((byte*)builder + 12));
        GCHandle helperHandle;
        GCHandle pathsHandle = (GCHandle)pathsPtr;
        paths = ((List<string>)pathsHandle.Target).GetEnumerator();
        if (paths.MoveNext()) {
            // The connection is found from the address eight bytes into the builder and is looked
            // up again for each path.
            connectionRoot = (Bentley.Ustn.MSIndexQueryBuilder*)((byte*)builder + 8);
            do {
                if (null == (object)criteria) {
                    criteria = new Bentley.EC.Persistence.Query.WhereCriteria();
                }
                path = paths.Current;
                // Wildcards are converted for the match, so "C:\proj\*.dgn" becomes
                // "C:\proj\%.dgn". A path with no trailing '%', such as "C:\proj", becomes
                // "C:\proj%".
                if (path.IndexOf('*') > 0) {
                    path = path.Replace('*', '%');
                }
                if (!path.EndsWith("%")) {
                    path = string.Concat(path, "%");
                }
                connection = indexQueryBuilder_getConnection((Bentley.gx*)connectionRoot);
                helperPtr = new IntPtr(*(int*)((byte*)connection + 8));
                helperHandle = (GCHandle)helperPtr;
                queryHelper = (Bentley.DgnIndexer.ECQueryHelper)helperHandle.Target;
                // The pattern goes through the query helper's GetServerLocalPath before it is
                // compared against filePathProp.
                expression = new Bentley.EC.Persistence.Query.PropertyExpression(PathMatchOperator, filePathProp, queryHelper.GetServerLocalPath(path));
                criteria.Add((Bentley.EC.Persistence.Query.WhereCriterion)expression);
                count = criteria.Count;
                // Links each new expression to the one before it. With three paths, operators are
                // set after indices 0 and 1, so all three are chained by PathJoinOperator.
                if (count > 1) {
                    criteria.SetLogicalOperatorAfter(count - 2, PathJoinOperator);
                }
            } while (paths.MoveNext());
        }
        return criteria;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AddSavedViewCriteria(Bentley.Ustn.MSIndexQueryBuilder* builder, Bentley.EC.Persistence.Query.WhereCriteria criteria, string className, string subType, Bentley.ECObjects.Schema.IECClass ecClass) {
        if (0 != string.Compare(className, "SAVEDVIEWS", true)) {
            return false;
        }
        Dictionary<string, string> arguments;
        bool added;
        string purpose;
        Bentley.ECObjects.Schema.IECProperty purposeProp;
        string discipline;
        Bentley.ECObjects.Schema.IECProperty disciplineProp;
        HarvestFilterExpression filter;
        Bentley.EC.Persistence.Query.PropertyExpression purposeExpression, emptyPurposeExpression, disciplineExpression, emptyDisciplineExpression;
        IntPtr filterPtr = new IntPtr(*(int*)((byte*)builder + 16));
        GCHandle filterHandle = (GCHandle)filterPtr;
        filter = (HarvestFilterExpression)filterHandle.Target;
        if (null == filter) {
            return false;
        }
        arguments = filter.Arguments;
        if (null == arguments) {
            return false;
        }
        added = false;
        if (arguments.ContainsKey("Discipline")) {
            disciplineProp = ecClass["SAVEDVIEWDISCIPLINE"];
            discipline = arguments["Discipline"];
            // A null or empty Discipline value adds an EmptyValueOperator test against
            // string.Empty, not a value match.
            if (string.IsNullOrEmpty(discipline)) {
                emptyDisciplineExpression = new Bentley.EC.Persistence.Query.PropertyExpression(EmptyValueOperator, disciplineProp, string.Empty);
                criteria.Add((Bentley.EC.Persistence.Query.WhereCriterion)emptyDisciplineExpression);
            }
            else {
                disciplineExpression = new Bentley.EC.Persistence.Query.PropertyExpression(ValueMatchOperator, disciplineProp, discipline);
                criteria.Add((Bentley.EC.Persistence.Query.WhereCriterion)disciplineExpression);
            }
            added = true;
        }
        if (arguments.ContainsKey("Purpose")) {
            purposeProp = ecClass["SAVEDVIEWPURPOSE"];
            purpose = arguments["Purpose"];
            // Purpose follows the same empty-versus-value rule as Discipline, using the
            // SAVEDVIEWPURPOSE property.
            if (string.IsNullOrEmpty(purpose)) {
                emptyPurposeExpression = new Bentley.EC.Persistence.Query.PropertyExpression(EmptyValueOperator, purposeProp, string.Empty);
                criteria.Add((Bentley.EC.Persistence.Query.WhereCriterion)emptyPurposeExpression);
            }
            else {
                purposeExpression = new Bentley.EC.Persistence.Query.PropertyExpression(ValueMatchOperator, purposeProp, purpose);
                criteria.Add((Bentley.EC.Persistence.Query.WhereCriterion)purposeExpression);
            }
            added = true;
        }
        return added;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPathSupported(Bentley.Ustn.MSIndexConnection* connection, char* path, char* extension) {
        if (!(null == path) && 0 != *(ushort*)path) {
            IntPtr helperPtr = new IntPtr(*(int*)((byte*)connection + 8));
            GCHandle helperHandle = (GCHandle)helperPtr;
            return ((Bentley.DgnIndexer.ECQueryHelper)helperHandle.Target).IsPathSupported(new string(path), new string(extension));
        }
        return false;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(hd* root) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(he* root) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(hf* root) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(hg* root) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(ha* root) {
        IntPtr handlePtr = new IntPtr(*(int*)root);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)root = 0;
    }
    /// <summary>
    /// Each call allocates a new GCHandle to the active model reference and returns its int value.
    /// The model stays reachable until that handle is freed.
    /// </summary>
    internal static int GetActiveModelHandle() {
        return (int)GCHandle.ToIntPtr(GCHandle.Alloc((object)Bentley.Internal.MicroStation.ModelReference.Active));
    }
    internal static unsafe void FreeSheetDef(sheetDef** sheetDef) {
        mdlSheetDef_free(sheetDef);
    }
    /// <summary>
    /// Evaluates a named expression and writes 1 or 0 to *result, returning 0 on success. The
    /// inline expression is tried first, and the dgnlib lookup is used only when no inline text is
    /// found. A missing expression or a null evaluation result returns 32768 and leaves *result
    /// untouched.
    /// </summary>
    internal static unsafe int mdlNamedExpression_EvaluateAsCriteria(int* result, char* expressionName, char* dgnlibName) {
        object expressionResult;
        Bentley.Internal.MicroStation.NamedExpression namedExpression;
        string expressionText;
        StringCollection requiredSymbolSets = new StringCollection();
        // GetInlineExpression fills requiredSymbolSets, and that same collection is then passed to
        // EvaluateExpression.
        expressionText = Bentley.Internal.MicroStation.NamedExpressionManager.GetInlineExpression(new string(expressionName), requiredSymbolSets);
        if (!string.IsNullOrEmpty(expressionText)) {
            expressionResult = Bentley.Internal.MicroStation.NamedExpressionManager.EvaluateExpression(expressionText, null, requiredSymbolSets);
        }
        else {
            namedExpression = Bentley.Internal.MicroStation.NamedExpressionManager.GetExpressionFromDgnlibFile(new string(expressionName), new string(dgnlibName), false);
            if (null == namedExpression) {
                return 32768;
            }
            expressionResult = Bentley.Internal.MicroStation.NamedExpressionManager.EvaluateExpression(namedExpression.Expression, null, namedExpression.RequiredSymbolSets);
        }
        if (null == expressionResult) {
            return 32768;
        }
        if (expressionResult.GetType() == typeof(bool)) {
            bool r = (bool)expressionResult;
            int s;
            if (!r) {
                s = 0;
            }
            else {
                s = 1;
            }
            *result = s;
            return 0;
        }
        // A non-bool result is converted. For example, integer 5 gives 1 and string "False" gives
        // 0, while "yes" throws FormatException, which is caught and leads to a return of 32768.
        try {
            bool boolValue = Convert.ToBoolean(expressionResult);
            int boolResult;
            if (!boolValue) {
                boolResult = 0;
            }
            else {
                boolResult = 1;
            }
            *result = boolResult;
            return 0;
        } catch (Exception) {
        }
        return 32768;
    }
    internal static Bentley.MicroStation.AddIn FindAddInByTaskId(string taskId) {
        return Bentley.Internal.MicroStation.DotNetShim.AppManager.FindAddInByTaskId(taskId);
    }
    /// <summary>
    /// Converts the ANSI name arguments to strings and reinterprets the raw fork function and
    /// parameter pointers. The current AppDomain is passed as the target domain.
    /// </summary>
    internal static unsafe mdlDesc* addInManager_loadAddInViaMA(int* statusCodeP, sbyte* addInMaName, sbyte* taskIdP, sbyte* appDomainName, IntPtr iForkFunc, IntPtr iForkParams) {
        return Bentley.Internal.MicroStation.DotNetShim.AppManager.LoadAddInViaMALocalDomain(statusCodeP, new string(addInMaName), new string(taskIdP), new string(appDomainName), (delegate*<Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams, mdlDesc*>)iForkFunc, (Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams*)iForkParams, AppDomain.CurrentDomain);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool addInManager_unloadAddInByTaskId(sbyte* taskIdP, int keepStub) {
        return Bentley.Internal.MicroStation.DotNetShim.AppManager.Instance.UnloadAddInByTaskId(new string(taskIdP), keepStub);
    }
    internal static unsafe void addInManager_handleCommand(command* cmd, sbyte* unparsed, int cmdSource) {
        Bentley.Internal.MicroStation.DotNetShim.AppManager.HandleCommand(cmd, new string(unparsed), cmdSource);
    }
    /// <summary>
    /// Builds the lookup key as the assembly's base name and the task id joined by a comma, such as
    /// "Tools,TASK1". A zero IntPtr from IsAddInLoaded comes back as a null descriptor.
    /// </summary>
    internal static unsafe mdlDesc* addInManager_isAddInLoadedByAssemblyNameAndTaskId(sbyte* assemblyNameP, sbyte* taskIdP) {
        string[] parts;
        string key, taskId;
        string baseName = Bentley.Internal.MicroStation.DotNetShim.AppManager.BaseNameFromAssemblyName(new string(assemblyNameP));
        taskId = new string(taskIdP);
        parts = new string[2];
        parts[0] = baseName;
        parts[1] = taskId;
        key = string.Join(",", parts);
        IntPtr loaded = Bentley.Internal.MicroStation.DotNetShim.AppManager.Instance.IsAddInLoaded(key);
        return (mdlDesc*)loaded.ToPointer();
    }
    /// <summary>
    /// Returns 1 only if Path.GetFileName throws for the name, and 0 otherwise. The call is made
    /// only to detect that exception.
    /// </summary>
    internal static unsafe int mdlSystem_filenameContainsBadCharacters(sbyte* resourceFileNameP) {
        int status;
        string fileName = new string(resourceFileNameP);
        status = 0;
        try {
            string baseName = System.IO.Path.GetFileName(fileName);
        } catch (Exception) {
            status = 1;
        }
        return status;
    }
    /// <summary>
    /// The name is upper-cased with the invariant culture before hashing, so "a.dgn" and "A.DGN"
    /// produce the same value.
    /// </summary>
    internal static unsafe int HashFileName(sbyte* fileName) {
        return Bentley.General.Hash.HighOrderIntFromMD5(new string(fileName).ToUpperInvariant());
    }
    /// <summary>
    /// Creates the managed dialog manager first, then allocates one 4-byte block into
    /// guiManagedGlobals.
    /// </summary>
    internal static unsafe void guiDialog_initializeManagedDialogManager() {
        Bentley.Internal.MicroStation.UMDialogManager.CreateInstance();
        guiManagedGlobals = (guimanagedglobals*)guiDialog_mdlCalloc(1, 4);
    }
    /// <summary>
    /// Returns 1 when a dialog provider exists and 0 when none does. The docking wrappers below
    /// make the same check before calling it.
    /// </summary>
    internal static int guiDialog_isManagedDialogManagerActive() {
        int active;
        if (null == Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            active = 0;
        }
        else {
            active = 1;
        }
        return active;
    }
    /// <summary>
    /// Like most wrappers below, returns the provider's own status when a provider exists and 1
    /// when there is none.
    /// </summary>
    internal static int guiDialog_startNETDockingSystem() {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.StartDockingSystem();
        }
        return 1;
    }
    internal static int mdlDialog_refreshNETDockingSystem() {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.RefreshDockingSystem();
        }
        return 1;
    }
    internal static int mdlDialog_redrawNETDockedDialogs() {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.RedrawDockedDialogs();
        }
        return 1;
    }
    internal static int guiDialog_saveNETDockingSystem() {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.SaveDockingSystem();
        }
        return 1;
    }
    internal static int guiDialog_stopNETDockingSystem() {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.StopDockingSystem();
        }
        return 1;
    }
    /// <summary>
    /// The dialog and the two name pointers are passed to the provider as raw IntPtr values and are
    /// not read here.
    /// </summary>
    internal static unsafe int mdlDialog_loadIntoNETDockingSystem(guidialog* gdP, dockposition position, sbyte* pDisplayName, sbyte* pCacheName) {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            IntPtr dialog;
            IntPtr displayName;
            IntPtr cacheName = new IntPtr((void*)pCacheName);
            displayName = new IntPtr((void*)pDisplayName);
            dialog = new IntPtr((void*)gdP);
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.LoadDialogIntoDockingSystem(dialog, position, displayName, cacheName);
        }
        return 1;
    }
    internal static int guiDialog_selectNETDockingSystemTabs() {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.SelectDockingSystemTabs();
        }
        return 1;
    }
    internal static int mdlDialog_inactivateZoneInNETDockingSystem() {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.InactivateZoneInDockingSystem();
        }
        return 1;
    }
    /// <summary>
    /// Returns null either when no provider exists or when the provider reports a zero parent
    /// handle.
    /// </summary>
    internal static unsafe mswindow* mdlDialog_getNETDockingParentWindow(guidialog* gdP) {
        IntPtr parentHandle;
        mswindow* parent = null;
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            IntPtr dialog = new IntPtr((void*)gdP);
            parentHandle = Bentley.Internal.MicroStation.UMDialogManager.Provider.GetParentWindow(dialog);
            if (IntPtr.Zero != parentHandle) {
                parent = (mswindow*)parentHandle.ToPointer();
            }
        }
        return parent;
    }
    internal static unsafe int mdlDialog_resetNETDockingParentScrollOffset(guidialog* gdP) {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            IntPtr dialog = new IntPtr((void*)gdP);
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.ResetParentScrollOffset(dialog);
        }
        return 1;
    }
    /// <summary>
    /// Walks the host window list from the first window and examines only windows with bit 2048 set
    /// in the 16-bit word at offset 508. It returns the first one whose provider-reported parent
    /// equals parentGwP, or null if none matches.
    /// </summary>
    internal static unsafe mswindow* mdlDialog_getNETDockingChildWindow(mswindow* parentGwP) {
        mswindow* window;
        IntPtr parentHandle;
        mswindow* parent;
        window = mdlWindow_getFirst();
        while (!(null == window)) {
            if ((*(ushort*)((byte*)window + 508) & 2048) != 0) {
                parent = null;
                if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
                    IntPtr windowHandle = new IntPtr((void*)window);
                    parentHandle = Bentley.Internal.MicroStation.UMDialogManager.Provider.GetParentWindow(windowHandle);
                    if (IntPtr.Zero != parentHandle) {
                        parent = (mswindow*)parentHandle.ToPointer();
                    }
                }
                if (parent == parentGwP) {
                    return window;
                }
            }
            window = mdlWindow_getNext(window);
        }
        return null;
    }
    internal static unsafe int mdlDialog_getNETDockedExtents(guidialog* gdP) {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            IntPtr dialog = new IntPtr((void*)gdP);
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.GetNETDockedExtents(dialog);
        }
        return 1;
    }
    /// <summary>
    /// Only after ShowForm returns 0, sets bit 2 in the 16-bit word at offset 508. This is done for
    /// the dialog and for its docking child, found by passing the dialog as the parent.
    /// </summary>
    internal static unsafe int mdlDialog_showWinForm(guidialog* gdP) {
        mswindow* child;
        int status;
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            IntPtr dialog = new IntPtr((void*)gdP);
            status = Bentley.Internal.MicroStation.UMDialogManager.Provider.ShowForm(dialog);
            if (0 == status) {
                *(short*)((byte*)gdP + 508) = (short)(*(ushort*)((byte*)gdP + 508) | 2);
                child = mdlDialog_getNETDockingChildWindow((mswindow*)gdP);
                if (!(null == child)) {
                    *(short*)((byte*)child + 508) = (short)(*(ushort*)((byte*)child + 508) | 2);
                }
            }
        }
        else {
            status = 1;
        }
        return status;
    }
    /// <summary>
    /// Mirrors mdlDialog_showWinForm. The mask 65533 keeps every bit except 2, clearing the bit set
    /// on show for the dialog and its docking child.
    /// </summary>
    internal static unsafe int mdlDialog_hideWinForm(guidialog* gdP) {
        mswindow* child;
        int status;
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            IntPtr dialog = new IntPtr((void*)gdP);
            status = Bentley.Internal.MicroStation.UMDialogManager.Provider.HideForm(dialog);
            if (0 == status) {
                *(short*)((byte*)gdP + 508) = (short)(*(ushort*)((byte*)gdP + 508) & 65533);
                child = mdlDialog_getNETDockingChildWindow((mswindow*)gdP);
                if (!(null == child)) {
                    *(short*)((byte*)child + 508) = (short)(*(ushort*)((byte*)child + 508) & 65533);
                }
            }
        }
        else {
            status = 1;
        }
        return status;
    }
    /// <summary>
    /// Unlike show and hide, closing leaves the flag word at offset 508 unchanged.
    /// </summary>
    internal static unsafe int mdlDialog_closeWinForm(guidialog* gdP) {
        if (null != Bentley.Internal.MicroStation.UMDialogManager.Provider) {
            IntPtr dialog = new IntPtr((void*)gdP);
            return Bentley.Internal.MicroStation.UMDialogManager.Provider.CloseForm(dialog);
        }
        return 1;
    }
}
