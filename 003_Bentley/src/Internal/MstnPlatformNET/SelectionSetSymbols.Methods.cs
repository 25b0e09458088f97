/*
 * Answers questions about the current selection for native callers. SelectionContainsAny walks the
 * selected elements in index order and stops at the first that passes a test.
 * SelectionContainsTypes builds that test from element type numbers, and the public predicates
 * supply fixed type lists, a caller's type or a level name. GetElementLevelName reads the level of
 * the single selected element instead.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
    {
    public partial class SelectionSetSymbols
        {
        //---------------------------------------------------------------
        // Whether one of the selected elements passes the test (its element ref and model).
        //---------------------------------------------------------------
        private static unsafe bool SelectionContainsAny (Func<IntPtr, IntPtr, bool> test)
            {
            // The count is read once, before the loop.
            int count = Module1.mdlSelect_numSelected ();
            for (int i = 0; i < count; i++)
                {
                void* elemRef;
                void* modelRef;
                // An element whose fetch returns a nonzero status is skipped rather than ending
                // the search, and the test runs only after a successful fetch.
                if (0 == Module1.mdlSelect_getElement (i, &elemRef, &modelRef) && test ((IntPtr) elemRef, (IntPtr) modelRef))
                    return true;
                }
            // Reached when the selection is empty or no element passes, so both give false.
            return false;
            }

        //---------------------------------------------------------------
        // Whether a selected element is of one of the element types.
        //---------------------------------------------------------------
        private static unsafe bool SelectionContainsTypes (params int[] elementTypes)
            {
            // An element matches when its type is anywhere in the list; an empty list matches
            // nothing.
            return SelectionContainsAny ((elemRef, modelRef) => Array.IndexOf (elementTypes, Module1.elementRef_getElementType ((void*) elemRef)) >= 0);
            }

        //---------------------------------------------------------------
        // Text elements (17) and text nodes (7).
        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SelectionContainsText ()
            {
            return SelectionContainsTypes (17, 7);
            }

        //---------------------------------------------------------------
        // Open paths: lines (3), line strings (4), curves (11), complex strings (12), arcs (16), B-spline curves (27).
        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SelectionContainsLinear ()
            {
            return SelectionContainsTypes (3, 4, 11, 12, 16, 27);
            }

        //---------------------------------------------------------------
        // Closed areas: shapes (6), complex shapes (14), ellipses (15).
        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SelectionContainsFillableArea ()
            {
            return SelectionContainsTypes (6, 14, 15);
            }

        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SelectionContainsSpecifiedElementType (int elementType)
            {
            // A single caller-given type goes through the same check as the fixed lists.
            return SelectionContainsTypes (elementType);
            }

        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SelectionContainsElementOnLevel (string levelName)
            {
            // The level id is resolved to a name within the element's own model, then compared
            // ordinally ignoring case, so "walls" matches a level named "Walls".
            return SelectionContainsAny ((elemRef, modelRef) =>
                string.Equals (levelName, Module1.mdlLevel_getName ((void*) modelRef, Module1.elementRef_getLevel ((void*) elemRef)), StringComparison.OrdinalIgnoreCase));
            }

        //---------------------------------------------------------------
        // The level name of the one selected element; empty otherwise.
        //---------------------------------------------------------------
        public static unsafe string GetElementLevelName ()
            {
            void* elemRef;
            void* modelRef;
            // The || short-circuits, so the element is fetched only when exactly one is selected;
            // either failure gives an empty string.
            if (!IsSingleElementSelectionActive () || 0 != Module1.mdlSelect_getElement (0, &elemRef, &modelRef))
                return string.Empty;

            // A null name from the host becomes empty, so callers never receive null.
            return Module1.mdlLevel_getName (modelRef, Module1.elementRef_getLevel (elemRef)) ?? string.Empty;
            }
        }
    }
