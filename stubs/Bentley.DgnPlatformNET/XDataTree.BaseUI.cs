// Stand-in for the CAD host maker's managed DGN platform library (Bentley.DgnPlatformNET): the user-interface
// schema the customization editor creates new base-class instances from, and a model's units.
using Bentley.ECObjects.Schema;

namespace Bentley.DgnPlatformNET.XDataTree
{
    public static partial class DgnlibUserInterfaceManager
    {
        static readonly IECSchema s_baseSchema = new ECSchema("UserInterface", 1, 0, new IECClass[] { new ECClass(BaseClassName, new string[0]) });

        public static IECSchema BaseSchema { get { return s_baseSchema; } }
    }
}

namespace Bentley.DgnPlatformNET
{
    /// <summary>A model's units: how many units of resolution make a meter.</summary>
    public partial class ModelInfo
    {
        public double UorPerMeter { get; internal set; }
    }

    public partial class DgnModelRef
    {
        ModelInfo m_modelInfo;

        public ModelInfo GetModelInfo()
        {
            return m_modelInfo ?? (m_modelInfo = new ModelInfo { UorPerMeter = 10000.0 });
        }
    }
}
