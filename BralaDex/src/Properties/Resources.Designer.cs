namespace BralaDex.Properties {
    /// <summary>
    ///   Strongly typed resource class of the images the screens of this part use.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BralaDex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static System.Drawing.Bitmap AddChiled => (System.Drawing.Bitmap)ResourceManager.GetObject("AddChiled", Culture);
        internal static System.Drawing.Bitmap BackupRestore => (System.Drawing.Bitmap)ResourceManager.GetObject("BackupRestore", Culture);
        internal static System.Drawing.Bitmap Close => (System.Drawing.Bitmap)ResourceManager.GetObject("Close", Culture);
        internal static System.Drawing.Bitmap Copy => (System.Drawing.Bitmap)ResourceManager.GetObject("Copy", Culture);
        internal static System.Drawing.Bitmap CreateDataBase1 => (System.Drawing.Bitmap)ResourceManager.GetObject("CreateDataBase1", Culture);
        internal static System.Drawing.Bitmap CreateLocalDataBase1 => (System.Drawing.Bitmap)ResourceManager.GetObject("CreateLocalDataBase1", Culture);
        internal static System.Drawing.Bitmap CreateNetworkDataBase1 => (System.Drawing.Bitmap)ResourceManager.GetObject("CreateNetworkDataBase1", Culture);
        internal static System.Drawing.Bitmap DB_Restore => (System.Drawing.Bitmap)ResourceManager.GetObject("DB_Restore", Culture);
        internal static System.Drawing.Bitmap DrillDown => (System.Drawing.Bitmap)ResourceManager.GetObject("DrillDown", Culture);
        internal static System.Drawing.Bitmap Export1 => (System.Drawing.Bitmap)ResourceManager.GetObject("Export1", Culture);
        internal static System.Drawing.Bitmap Filter => (System.Drawing.Bitmap)ResourceManager.GetObject("Filter", Culture);
        internal static System.Drawing.Bitmap Fined => (System.Drawing.Bitmap)ResourceManager.GetObject("Fined", Culture);
        internal static System.Drawing.Bitmap FormOptions => (System.Drawing.Bitmap)ResourceManager.GetObject("FormOptions", Culture);
        internal static System.Drawing.Bitmap FormOptions1 => (System.Drawing.Bitmap)ResourceManager.GetObject("FormOptions1", Culture);
        internal static System.Drawing.Bitmap HaspDetection1 => (System.Drawing.Bitmap)ResourceManager.GetObject("HaspDetection1", Culture);
        internal static System.Drawing.Bitmap Import => (System.Drawing.Bitmap)ResourceManager.GetObject("Import", Culture);
        internal static System.Drawing.Bitmap JaldaDorSmallest7 => (System.Drawing.Bitmap)ResourceManager.GetObject("JaldaDorSmallest7", Culture);
        internal static System.Drawing.Bitmap Log => (System.Drawing.Bitmap)ResourceManager.GetObject("Log", Culture);
        internal static System.Drawing.Bitmap MoveDown => (System.Drawing.Bitmap)ResourceManager.GetObject("MoveDown", Culture);
        internal static System.Drawing.Bitmap MoveUp => (System.Drawing.Bitmap)ResourceManager.GetObject("MoveUp", Culture);
        internal static System.Drawing.Bitmap New => (System.Drawing.Bitmap)ResourceManager.GetObject("New", Culture);
        internal static System.Drawing.Bitmap OA_About_ENG => (System.Drawing.Bitmap)ResourceManager.GetObject("OA_About_ENG", Culture);
        internal static System.Drawing.Bitmap OPenFromDataBases => (System.Drawing.Bitmap)ResourceManager.GetObject("OPenFromDataBases", Culture);
        internal static System.Drawing.Bitmap Open => (System.Drawing.Bitmap)ResourceManager.GetObject("Open", Culture);
        internal static System.Drawing.Bitmap OpenFile => (System.Drawing.Bitmap)ResourceManager.GetObject("OpenFile", Culture);
        internal static System.Drawing.Bitmap OperPeriod => (System.Drawing.Bitmap)ResourceManager.GetObject("OperPeriod", Culture);
        internal static System.Drawing.Bitmap Paste => (System.Drawing.Bitmap)ResourceManager.GetObject("Paste", Culture);
        internal static System.Drawing.Bitmap Print => (System.Drawing.Bitmap)ResourceManager.GetObject("Print", Culture);
        internal static System.Drawing.Bitmap Refresh => (System.Drawing.Bitmap)ResourceManager.GetObject("Refresh", Culture);
        internal static System.Drawing.Bitmap RunMacro => (System.Drawing.Bitmap)ResourceManager.GetObject("RunMacro", Culture);
        internal static System.Drawing.Bitmap SaveFile => (System.Drawing.Bitmap)ResourceManager.GetObject("SaveFile", Culture);
        internal static System.Drawing.Bitmap SaveToDataBases => (System.Drawing.Bitmap)ResourceManager.GetObject("SaveToDataBases", Culture);
        internal static System.Drawing.Bitmap SortAsc => (System.Drawing.Bitmap)ResourceManager.GetObject("SortAsc", Culture);
        internal static System.Drawing.Bitmap Style => (System.Drawing.Bitmap)ResourceManager.GetObject("Style", Culture);
        internal static System.Drawing.Bitmap x => (System.Drawing.Bitmap)ResourceManager.GetObject("x", Culture);
    }
}
