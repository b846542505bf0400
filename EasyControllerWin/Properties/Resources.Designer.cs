namespace EasyControllerWin.Properties
{
    /// <summary>
    /// Strongly typed access to the program's resources (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("EasyControllerWin.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap multiplexer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("multiplexer"); }
        }
    }
}
