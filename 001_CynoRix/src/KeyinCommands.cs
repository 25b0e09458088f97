namespace CynoRix
{
    /// <summary>
    /// Class that hosts keyins for the RIA <see cref="MyAddin"/>.
    /// </summary>
    public class KeyinCommands
    {
        /// <summary>
        ///     Go to point
        /// </summary>
        /// <param name="unparsed">The unparsed keyword arguments</param>
        public static void GoToPoint(string unparsed)
        {
            double east = 0, north = 0;
            bool redlinePoint = false;
            EvvoTixViewport.GetInput(ref east, ref north, ref redlinePoint);
            if (!redlinePoint)
                return;
            EvvoTixViewport.GoToCoord(east, north);
            EvvoTixViewport.SetTableInfo();
        }
    }

}
