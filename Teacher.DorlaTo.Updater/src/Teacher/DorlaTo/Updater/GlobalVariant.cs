/*
 * Keeps two process-wide path settings in one lazily created shared instance. Program reads
 * UpdateAppPath to find, stop and launch the update program, and passes MbUpdatePath to it as its
 * third argument.
 */
namespace Teacher.DorlaTo.Updater
{
    public class GlobalVariant
    {
        public static GlobalVariant Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GlobalVariant();
                return _instance;
            }
        }

        /// <summary>
        /// 更新程序路径
        /// </summary>
        private string _appPath = string.Empty;

        private string _mbUpdatePath;

        /// <summary>
        /// The constructor is private, so Instance is the only way to reach these values.
        /// </summary>
        private GlobalVariant()
        {
        }

        /// <summary>
        /// 更新程序路径
        /// </summary>
        public string UpdateAppPath
        {
            get { return _appPath; }
            set { _appPath = value; }
        }

        public string MbUpdatePath
        {
            get { return _mbUpdatePath; }
            set { _mbUpdatePath = value; }
        }


        private static GlobalVariant _instance = null;
    }
}
