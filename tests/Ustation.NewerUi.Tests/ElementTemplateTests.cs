/*
 * Checks two ElementTemplateMgr helpers. The first reads an element colour from a colour struct
 * value: the struct's class name picks a line or a fill colour, its ColorIndex member gives the
 * index, and its ReferenceObject gives the model, falling back to the active model. The second
 * names a standard value by finding it in a member array. ColorStruct is a FakeInstance that also
 * acts as a struct value and answers only ColorIndex.
 */
using Bentley.DgnPlatformNET;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MstnPlatformNET.XDataTree;
using Xunit;
using Host = CadHost.Host;

// Element template values as a loaded add-in reads them: colors from their structs, names of standard values.
public class ElementTemplateTests
{
    public ElementTemplateTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void ColorsLoadFromTheirStructInTheModelTheValueBelongsTo()
    {
        var model = new DgnModel();
        ElementColor line = ElementTemplateMgr.LoadElementColorFromPropertyValue(new ColorStruct("DgnElementColor", 3, model));
        // Raw index 3 reads back from the same model it was loaded in.
        Assert.Equal(3, line.GetRawColorIndex(model));
        Assert.IsType<ElementFillColor>(ElementTemplateMgr.LoadElementColorFromPropertyValue(new ColorStruct("DgnElementFillColor", 5, model)));

        // A value of no object is read in the active model.
        Host.NewDesignFile("templates.dgn");
        // A design file is opened first so that there is an active model, and index 4 is read in
        // it.
        Assert.Equal(4, ElementTemplateMgr.LoadElementColorFromPropertyValue(new ColorStruct("DgnElementColor", 4, null)).GetRawColorIndex(model));

        // Another struct class, a struct without a color, or no struct: no color.
        Assert.Null(ElementTemplateMgr.LoadElementColorFromPropertyValue(new ColorStruct("DgnElementWeight", 3, model)));
        // With no index given, ColorIndex answers null, so the struct holds no colour.
        Assert.Null(ElementTemplateMgr.LoadElementColorFromPropertyValue(new ColorStruct("DgnElementColor", null, model)));
        Assert.Null(ElementTemplateMgr.LoadElementColorFromPropertyValue(null));
    }

    [Fact]
    public void StandardValuesAreNamedByTheirValue()
    {
        var styles = new ECStandardValueMemberArray(2) { new ECStandardValueMember("Solid", 0), new ECStandardValueMember("Dashed", 2) };
        Assert.Equal("Dashed", ElementTemplateMgr.GetNameForValue(2, styles));
        // A value that has no member gives an empty string, not null.
        Assert.Equal("", ElementTemplateMgr.GetNameForValue(7, styles));
    }

    class ColorStruct : FakeInstance, IECStructValue
    {
        /// <summary>
        /// Null means a struct without a colour index.
        /// </summary>
        readonly int? m_index;
        public ColorStruct(string className, int? index, object referenceObject) : base(className) { m_index = index; ReferenceObject = referenceObject; }
        /// <summary>
        /// Only the ColorIndex access string answers, and only when an index was given; any other
        /// access string gives null.
        /// </summary>
        public override IECPropertyValue this[string accessString] { get { return "ColorIndex" == accessString && null != m_index ? new FakeValue { IntValue = m_index.Value } : null; } }
        public IECInstance Instance { get { return this; } }
        public bool IsNull { get { return false; } }
        public int IntValue { get; set; }
        public string StringValue { get; set; }
        public object NativeValue { get; set; }
        public double DoubleValue { get; set; }
        public bool IsPrimitive { get { return false; } }
        public bool IsArray { get { return false; } }
        public int ArrayIndex { get { return -1; } }
        public IECValueContainer Container { get { return null; } }
        public string AccessString { get { return null; } }
        public Bentley.ECObjects.Schema.IECProperty Property { get { return null; } }
        public bool RemovePropertyValue() { return false; }
    }
}
