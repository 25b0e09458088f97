// Stand-in for the installer's shared page library (SetupPagesLib): the system-icon helper, the install-folder view
// model over the InstallDirectory variable, and the library's button and licence strings.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using WixInstallBA;

namespace SetupPagesLib
{
    public static class Util
    {
        public static BitmapImage GetSystemImage(Icon icon)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                icon.ToBitmap().Save(stream, ImageFormat.Png);
                stream.Position = 0;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                return image;
            }
        }
    }

    public class InstallDirectoryViewModel : SetupNotifyPropertyChanged
    {
        public string InstallDirectory
        {
            get { return WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("InstallDirectory"); }
            set
            {
                WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("InstallDirectory", value);
                OnPropertyChanged();
            }
        }
    }
}

namespace SetupPagesLib.Properties
{
    public static class Resources
    {
        public static string AcceptCheckBoxCompanionApp_Title => "I accept the {<Link Name=\"License Agreement\"/>} for the selected products";
        public static string ActionButtonName_Install => "Install";
        public static string ActionButtonToolTip_Install => "Install the selected products";
        public static string ActionButtonName_Layout => "Download";
        public static string ActionButtonToolTip_Layout => "Download the installation files for the selected products";
        public static string ActionButtonName_Modify => "Modify";
        public static string ActionButtonToolTip_Modify => "Apply the changes to the selected products";
    }
}
