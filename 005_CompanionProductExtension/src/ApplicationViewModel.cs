/*
 * Describes one extra application offered on the folder page: its name, action text and tooltip.
 */
using System;
using WixInstallBA;

namespace CompanionProductExtension
{
    public class ApplicationViewModel : SetupNotifyPropertyChanged
    {
        public string Name { get; set; }
        public string Action { get; set; }
        public string ToolTip { get; set; }
    }
}
