// Stand-in for the CAD host maker's managed library Bentley.ECObjects.UI: context menus of property panes and
// grids as 003's XDataTree code collects them (menu providers hand out menu entries; the entries become
// WinForms menu items, an entry's children its submenu, and clicking an item activates its entry), and
// the standard values (name and value) a property offers, and the property pane: a WinForms control that
// shows the instances of its instance list set (one line an instance: its class and id).
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    /// <summary>A context menu entry: its name, label, whether it can be chosen, its parent entry; Activated runs it.</summary>
    public partial interface IECContextMenuEntry
    {
        string Name { get; }
        string DisplayLabel { get; }
        bool Enabled { get; }
        IECContextMenuEntry ParentEntry { get; }
        void Activated();
    }

    public partial class ECContextMenuEntry : IECContextMenuEntry
    {
        public ECContextMenuEntry(string name, string displayLabel, int priority, bool enabled, bool breakBefore, bool breakAfter, IECContextMenuEntry parentEntry)
        {
            Name = name;
            DisplayLabel = displayLabel;
            Priority = priority;
            Enabled = enabled;
            BreakBefore = breakBefore;
            BreakAfter = breakAfter;
            ParentEntry = parentEntry;
        }

        public string Name { get; private set; }
        public string DisplayLabel { get; private set; }
        public int Priority { get; private set; }
        public bool Enabled { get; set; }
        public bool BreakBefore { get; private set; }
        public bool BreakAfter { get; private set; }
        public IECContextMenuEntry ParentEntry { get; private set; }

        /// <summary>An entry that only holds others does nothing when chosen.</summary>
        public virtual void Activated() { }
    }

    public partial class ContextMenuEntryArray : List<IECContextMenuEntry> { }

    /// <summary>Hands out the context menu entries for a request from a control.</summary>
    public partial interface IECContextMenuProvider
    {
        IECContextMenuEntry[] GetMenuItems(string requestor, string controlType, bool isEditingValue, string category,
            ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstPropertyValue, ECEnumerablePropertyDescriptor propertyDescriptor,
            object control, ContextMenuEntryArray menuCollection);
    }

    public partial class ECMenuProviderList : List<IECContextMenuProvider> { }

    public partial class ECEnumerablePropertyDescriptor { }

    public partial class ECFilterList : List<IECPresentationFilter> { }

    /// <summary>The control a property grid sits in.</summary>
    public partial interface IPropertyGridParent { }

    /// <summary>A change of a property of several instances at once.</summary>
    public partial class ECMultiInstanceChangeEventArgs : System.EventArgs { }

    public delegate void BeforeMultiInstanceChangeEventHandler(object sender, ECMultiInstanceChangeEventArgs args);
    public delegate void AfterMultiInstanceChangeEventHandler(object sender, ECMultiInstanceChangeEventArgs args);

    public partial class ECPropertyPane : UserControl
    {
        readonly ListBox m_instances = new ListBox();

        public ECPropertyPane(ECInstanceListSet instanceListSet, ECFilterList filterList, ECMenuProviderList menuProviderList, string requestor,
            bool showNullProperties, bool categorized, bool editable, string stateFileName, int refreshDelay)
        {
            m_instances.Dock = DockStyle.Fill;
            Controls.Add(m_instances);
            SetInstanceListSet(instanceListSet);
        }

        public ECInstanceListSet InstanceListSet { get; private set; }

        /// <summary>Whether the pane keeps its state (expanded categories) across instance list sets.</summary>
        public bool MergeState { get; set; }

        /// <summary>Shows the instances of the set.</summary>
        public void SetInstanceListSet(ECInstanceListSet instanceListSet)
        {
            InstanceListSet = instanceListSet;
            m_instances.Items.Clear();
            if (null == instanceListSet)
                return;
            foreach (ECInstanceList list in instanceListSet)
                foreach (IECInstance instance in list)
                    m_instances.Items.Add(instance.ClassDefinition.Name + " " + instance.InstanceId);
        }

        public virtual void BeforePropertyChangeEventHandler(object sender, ECMultiInstanceChangeEventArgs args) { }
        public virtual void AfterPropertyChangeEventHandler(object sender, ECMultiInstanceChangeEventArgs args) { }
    }

    /// <summary>One value of a property's list of standard values: its shown name and its value.</summary>
    public partial class ECStandardValueMember
    {
        public ECStandardValueMember(string name, int value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public int Value { get; private set; }
    }

    public partial class ECStandardValueMemberArray : List<ECStandardValueMember>
    {
        public ECStandardValueMemberArray(int capacity) : base(capacity) { }
    }

    public partial class MultiPropertyGrid
    {
        public static partial class ContextMenuUtils
        {
            /// <summary>Adds a menu item for each entry without a parent among the entries; an entry's children go in its submenu.</summary>
            public static void CreateCollectedMenuEntries(ContextMenuEntryArray entries, Menu.MenuItemCollection menuItems)
            {
                foreach (IECContextMenuEntry entry in entries)
                {
                    if (null == entry.ParentEntry || !entries.Contains(entry.ParentEntry))
                        menuItems.Add(CreateItem(entry, entries));
                }
            }

            static MenuItem CreateItem(IECContextMenuEntry entry, ContextMenuEntryArray entries)
            {
                MenuItem item = new MenuItem(entry.DisplayLabel);
                item.Enabled = entry.Enabled;
                item.Click += delegate { entry.Activated(); };
                foreach (IECContextMenuEntry child in entries)
                {
                    if (child.ParentEntry == entry)
                        item.MenuItems.Add(CreateItem(child, entries));
                }
                return item;
            }
        }
    }
}
