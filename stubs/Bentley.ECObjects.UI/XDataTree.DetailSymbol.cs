// Stand-in for the CAD host maker's managed library Bentley.ECObjects.UI: the type converters a property pane asks
// for a property's list of standard values (a drop-down) or whether typed text is taken, as 003's detailing symbol
// style editor derives them; the pane's extended types and categories (instances naming them) and the lookup of a
// collected context menu entry by name.
using System.ComponentModel;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    /// <summary>Offers the standard values its subclass lists (shown name and value) as the property's drop-down.</summary>
    public abstract partial class ECSimpleListTypeConverter : TypeConverter
    {
        protected abstract ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor);

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(GetStandardValueMemberArray(null, null));
        }
    }

    /// <summary>Formats a property's value; its subclass says whether typed text is taken.</summary>
    public abstract partial class ECCustomFormatTypeConverter : TypeConverter
    {
        public abstract bool CanConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex);
    }
}

namespace Bentley.ECObjects.UI
{
    /// <summary>The pane's extended types (how a property is shown and edited, by name), categories and menu entries.</summary>
    public partial class ECPropertyPane
    {
        static readonly Bentley.ECObjects.Schema.ECClass s_extendedTypeClass = new Bentley.ECObjects.Schema.ECClass("ExtendedType", new[] { "Name" });
        static readonly Bentley.ECObjects.Schema.ECClass s_categoryClass =
            new Bentley.ECObjects.Schema.ECClass("Category", new[] { "Name", "DisplayLabel", "Description", "Priority", "Expand" });

        /// <summary>An extended type instance of that name.</summary>
        public static IECInstance CreateExtendedType(string name)
        {
            IECInstance extendedType = new ECInstance { ClassDefinition = s_extendedTypeClass };
            extendedType["Name"].StringValue = name;
            return extendedType;
        }

        /// <summary>A category instance: its name, shown label, description, sort priority and whether it starts expanded.</summary>
        public static IECInstance CreateCategory(string name, string displayLabel, string description, int priority, bool expand)
        {
            IECInstance category = new ECInstance { ClassDefinition = s_categoryClass };
            category["Name"].StringValue = name;
            category["DisplayLabel"].StringValue = displayLabel;
            category["Description"].StringValue = description;
            category["Priority"].IntValue = priority;
            category["Expand"].NativeValue = expand;
            return category;
        }

        /// <summary>The entry of that name among the entries; null when there is none.</summary>
        public static IECContextMenuEntry FindContextMenuEntryByName(ContextMenuEntryArray entries, string name)
        {
            return null == entries ? null : entries.Find(entry => entry.Name == name);
        }
    }
}
