/*
 * Exposes the current state of drawing locks as parameterless static methods that return bool, and
 * registers them as expression symbols. Every method except ElementTemplateAssociationLockEnabled
 * reads the matching property of Locks; that one asks the native
 * MdlSystem_isElementTemplateAssocLocked instead. PublishSymbols creates an "ActiveLock" namespace
 * in the given global context and adds a static-method symbol for each of the fifteen lock
 * methods, so expressions evaluated with that context can call them by name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Bentley.MstnPlatformNET;
using Bentley.ECObjects.Expressions;

namespace Bentley.Internal.MstnPlatformNET
{
	public partial class ActiveLockSymbols
	{
		/// <summary>
		/// U1 marshals the result as a single byte for native callers instead of the default
		/// four-byte BOOL; the same attribute is on each lock method in this class.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool AxisLockEnabled()
		{
			return Locks.AxisLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool AssociationLockEnabled()
		{
			return Locks.AssociationLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool AnnotationScaleLockEnabled()
		{
			return Locks.AnnotationScaleLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool GraphicGroupLockEnabled()
		{
			return Locks.GraphicGroupLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool ConstructionPlaneLockEnabled()
		{
			return Locks.ConstructionPlaneLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool ConstructionSnapLockEnabled()
		{
			return Locks.ConstructionSnapLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool SnapLockEnabled()
		{
			return Locks.SnapLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool TextNodeLockEnabled()
		{
			return Locks.TextNodeLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool UnitLockEnabled()
		{
			return Locks.UnitLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool GridLockEnabled()
		{
			return Locks.GridLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsometricLockEnabled()
		{
			return Locks.IsometricLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool LevelLockEnabled()
		{
			return Locks.LevelLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool AngleLockEnabled()
		{
			return Locks.AngleLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool PatternAssociationLockEnabled()
		{
			return Locks.PatternAssociationLockEnabled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool ElementTemplateAssociationLockEnabled()
		{
			// Unlike the other lock methods, this one reads the state through a native call rather
			// than a Locks property.
			return MdlSystem_isElementTemplateAssocLocked();
		}

		///-------------------------------------------------------------------------------------
		public static void PublishSymbols(ref ECContext globalContext)
		{
			// The symbols go into this child context, which the namespace symbol wraps, so they
			// are reached under the ActiveLock name rather than being added to the global context
			// directly.
			ECContext activeLockContext = new ECContext();

			var activeLockNS = new NamespaceSymbol("ActiveLock", activeLockContext);
			globalContext.AddSymbol(activeLockNS);

			// Identifies this class as the type where each registered method name is looked up.
			TypeIdentifier classId = new TypeIdentifier(typeof(ActiveLockSymbols));

			string name;
			// Each string serves both as the symbol name and as the method name bound on this
			// class, so it must match a method here exactly; renaming a method without changing
			// its string breaks that symbol.
			name = "ElementTemplateAssociationLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "PatternAssociationLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "IsometricLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "LevelLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "AngleLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "UnitLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "GridLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "TextNodeLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "SnapLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "ConstructionSnapLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "ConstructionPlaneLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "GraphicGroupLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "AnnotationScaleLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "AssociationLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));

			name = "AxisLockEnabled";
			activeLockContext.AddSymbol(new StaticMethodSymbol(name, classId, name));
		}
	}
}
