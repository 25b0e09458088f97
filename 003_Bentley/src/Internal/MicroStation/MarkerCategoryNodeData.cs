namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// This class is used to store the marker information. 
    /// xAttributeId is used to store the <see cref="HUDSettings"/> in the file.
    /// isEnabled stores wheather to display markers.
    /// </summary>
    public class MarkerCategoryNodeData
    {
        /// <summary>
        /// Xatttribute Id.
        /// </summary>
        public int xAttributeId;

        /// <summary>
        /// true if markers are enabled.
        /// </summary>
        public bool isEnabled;

        /// <summary>
        /// Constructor
        /// </summary>
        public MarkerCategoryNodeData()
        {
            xAttributeId = 0;
            isEnabled = true;
        }
    }
}
