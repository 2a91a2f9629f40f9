using System.Drawing;
using System.Resources;

namespace qpos_KIT.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan = new ResourceManager("qpos_KIT.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap OBDAVIO { get { return (Bitmap)resourceMan.GetObject("OBDAVIO"); } }
        internal static Bitmap User1 { get { return (Bitmap)resourceMan.GetObject("User1"); } }
        internal static Bitmap driver_setup1 { get { return (Bitmap)resourceMan.GetObject("driver_setup1"); } }
        internal static Bitmap KeyMgmt1 { get { return (Bitmap)resourceMan.GetObject("KeyMgmt1"); } }
        internal static Bitmap log51 { get { return (Bitmap)resourceMan.GetObject("log51"); } }
    }
}
