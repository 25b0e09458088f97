// Stand-in for the CAD host maker's managed library Bentley.DgnPlatformNET: a colour book entry (its
// name and colour), and the application data a design file carries under a key (kept with the file,
// whichever DgnFile object stands for it).
using System.Collections.Generic;

namespace Bentley.DgnPlatformNET
{
    public partial class ColorBookEntry
    {
        public ColorBookEntry(string name, System.Drawing.Color color) { Name = name; Color = color; }
        public string Name { get; }
        public System.Drawing.Color Color { get; }
    }

    public partial class DgnFile
    {
        static readonly Dictionary<string, Dictionary<string, object>> s_applicationData = new Dictionary<string, Dictionary<string, object>>(System.StringComparer.OrdinalIgnoreCase);

        Dictionary<string, object> ApplicationData
        {
            get
            {
                Dictionary<string, object> data;
                if (!s_applicationData.TryGetValue(m_fileName, out data))
                    s_applicationData[m_fileName] = data = new Dictionary<string, object>();
                return data;
            }
        }

        public object FindApplicationData(string key)
        {
            object value;
            return ApplicationData.TryGetValue(key, out value) ? value : null;
        }
        public void SetApplicationData(string key, object value) { ApplicationData[key] = value; }
        public void RemoveApplicationData(string key) { ApplicationData.Remove(key); }
    }
}
