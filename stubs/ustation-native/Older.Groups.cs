// Stand-in for the CAD host's native core: named groups over the element store. A named group is an element
// of the named group type whose members are element refs, each with its propagation flags; members are
// visited through display paths. The host's named group tool (key-in "group add NAME") adds the selected elements.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal struct NamedGroup { }

internal unsafe delegate int NamedGroupMemberFunc(DisplayPath* displayPath, NamedGroup* namedGroup, int index, void* userArg);

internal unsafe partial class Module1
{
    const int NamedGroupHeaderType = 110;
    static readonly Dictionary<IntPtr, IntPtr> s_namedGroups = new Dictionary<IntPtr, IntPtr>();
    static readonly Dictionary<IntPtr, KeyValuePair<IntPtr, IntPtr>> s_displayPaths = new Dictionary<IntPtr, KeyValuePair<IntPtr, IntPtr>>();

    static ElementData Group(NamedGroup* group) { return ElementOf((void*)s_namedGroups[(IntPtr)group]); }

    /// <summary>The host's named group tool: the elements become members (with no propagation flags) of the named group
    /// of that name in the active model, whose group element is made when there is none. The group element's ref.</summary>
    internal static Bentley.IElementRef* AddToNamedGroup(string name, IEnumerable<IntPtr> elemRefs)
    {
        Bentley.IElementRef* group = FindElement(e => NamedGroupHeaderType == e.Type && string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
        if (null == group)
            group = (Bentley.IElementRef*)AddToModel(new ElementData { Type = NamedGroupHeaderType, Name = name, GroupMembers = new List<KeyValuePair<IntPtr, uint>>() });
        List<KeyValuePair<IntPtr, uint>> members = ElementOf(group).GroupMembers;
        foreach (IntPtr member in elemRefs)
            if (member != (IntPtr)group && !members.Exists(m => m.Key == member))
                members.Add(new KeyValuePair<IntPtr, uint>(member, 0));
        return group;
    }

    /// <summary>The named group of a group element, or null when the element is no named group.</summary>
    internal static NamedGroup* mdlNamedGroup_createFromElementRef(Bentley.IElementRef* elemRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        if (null != Remote) return (NamedGroup*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef, (IntPtr)modelRef);
        ElementData element = ElementOf(elemRef);
        if (null == element || NamedGroupHeaderType != element.Type)
            return null;
        if (null == element.GroupMembers)
            element.GroupMembers = new List<KeyValuePair<IntPtr, uint>>();
        IntPtr group = Marshal.AllocHGlobal(8);
        s_namedGroups[group] = (IntPtr)elemRef;
        return (NamedGroup*)group;
    }
    internal static void mdlNamedGroup_free(NamedGroup* group)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)group); return; }
        s_namedGroups.Remove((IntPtr)group);
        Marshal.FreeHGlobal((IntPtr)group);
    }

    /// <summary>Calls the function for each member (for nested groups, their members after them unless only direct members are visited).</summary>
    internal static int mdlNamedGroup_traverse(NamedGroup* group, NamedGroupMemberFunc function, int traverseType, void* userArg)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)group, function, traverseType, (IntPtr)userArg);
        int index = 0;
        return Traverse(Group(group), group, function, 0 != (traverseType & 4), userArg, ref index);
    }
    static int Traverse(ElementData group, NamedGroup* handle, NamedGroupMemberFunc function, bool directOnly, void* userArg, ref int index)
    {
        foreach (KeyValuePair<IntPtr, uint> member in group.GroupMembers)
        {
            IntPtr path = Marshal.AllocHGlobal(8);
            s_displayPaths[path] = new KeyValuePair<IntPtr, IntPtr>(member.Key, (IntPtr)s_activeModel);
            int status = function((DisplayPath*)path, handle, index++, userArg);
            s_displayPaths.Remove(path);
            Marshal.FreeHGlobal(path);
            if (0 != status)
                return status;
            ElementData nested = ElementOf((void*)member.Key);
            if (!directOnly && null != nested && null != nested.GroupMembers && 0 != (status = Traverse(nested, handle, function, false, userArg, ref index)))
                return status;
        }
        return 0;
    }
    internal static Bentley.IElementRef* mdlDisplayPath_getElem(DisplayPath* path, int index) { if (null != Remote) return (Bentley.IElementRef*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)path, index); return (Bentley.IElementRef*)s_displayPaths[(IntPtr)path].Key; }
    internal static Bentley.Ustn.DgnModelRef* mdlDisplayPath_getPathRoot(DisplayPath* path) { if (null != Remote) return (Bentley.Ustn.DgnModelRef*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)path); return (Bentley.Ustn.DgnModelRef*)s_displayPaths[(IntPtr)path].Value; }

    /// <summary>The direct members that are elements and those that are groups.</summary>
    internal static void mdlNamedGroup_countMembers(NamedGroup* group, out int members, out int groups)
    {
        if (null != Remote) { object[] args = { (IntPtr)group, null, null }; InHostDomain(MethodBase.GetCurrentMethod(), args); members = (int)args[1]; groups = (int)args[2]; return; }
        members = groups = 0;
        foreach (KeyValuePair<IntPtr, uint> member in Group(group).GroupMembers)
        {
            ElementData element = ElementOf((void*)member.Key);
            if (null != element && NamedGroupHeaderType == element.Type)
                groups++;
            else
                members++;
        }
    }
    /// <summary>The propagation flags of a member (0 when the element is no member).</summary>
    internal static int mdlNamedGroup_getMemberFlags(NamedGroup* group, Bentley.IElementRef* member, out uint flags)
    {
        if (null != Remote) { object[] args = { (IntPtr)group, (IntPtr)member, null }; object result = InHostDomain(MethodBase.GetCurrentMethod(), args); flags = (uint)args[2]; return (int)result; }
        flags = 0;
        foreach (KeyValuePair<IntPtr, uint> m in Group(group).GroupMembers)
            if (m.Key == (IntPtr)member)
            {
                flags = m.Value;
                return 0;
            }
        return 32768;
    }
    internal static int mdlNamedGroup_setMemberFlags(NamedGroup* group, Bentley.IElementRef* member, uint flags)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)group, (IntPtr)member, flags);
        List<KeyValuePair<IntPtr, uint>> members = Group(group).GroupMembers;
        int i = members.FindIndex(m => m.Key == (IntPtr)member);
        if (i < 0)
            return 32768;
        members[i] = new KeyValuePair<IntPtr, uint>((IntPtr)member, flags);
        return 0;
    }
    /// <summary>The number of named groups of the model that have the element as a member.</summary>
    internal static int mdlNamedGroup_findGroupsContaining(int a, int b, Bentley.IElementRef* elemRef)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), a, b, (IntPtr)elemRef);
        int count = 0;
        foreach (IntPtr element in s_elementRefs)
        {
            ElementData data = s_elementData[element];
            if (!data.Deleted && null != data.GroupMembers && data.GroupMembers.Exists(m => m.Key == (IntPtr)elemRef))
                count++;
        }
        return count;
    }
}
