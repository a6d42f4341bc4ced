/*
 * Reads the update version and application settings from XML files and exposes them through one
 * lazily created shared instance. The constructor loads the version from
 * ./updateconfig/update.xml, then productType and host from the appSettings of
 * ../config/dorlato.app.config, and the project type from ../config/versiontype.config. All paths
 * are relative to the current working directory. A failed version read leaves Version empty, but a
 * failure in the app config files escapes the constructor.
 */
using System.Xml.Linq;
using System.Linq;

namespace Teacher.DorlaTo.Updater.Service
{
    public class ConfigService
    {
        private string _version = string.Empty;
        private string _projectType = string.Empty;
        private string _productType = string.Empty;
        private string _url = string.Empty;
        public ConfigService()
        {
            LoadConfig();
        }
        private void LoadConfig()
        {
            LoadVersion();
            LoadAppConfig();
        }

        private void LoadVersion()
        {
            try
            {
                XElement elmConfig = XElement.Load(@"./updateconfig/update.xml");
                XElement elmVersion = elmConfig.Element("version");
                _version = elmVersion.Value;
            }
            catch
            {
                // A missing file or missing version element both end here with an empty version.
                _version = "";
            }
        }

        private void LoadAppConfig()
        {
            XElement elmConfig = XElement.Load(@"../config/dorlato.app.config");
            elmConfig = elmConfig.Element("appSettings");
            var lstEle = elmConfig.Elements();
            // First throws if no entry has this key, and an entry without a key attribute throws
            // before that; neither case is caught here.
            XElement elmProductType = lstEle.Where(i => i.Attribute("key").Value == "productType").First();
            XElement elmHost = lstEle.Where(i => i.Attribute("key").Value == "host").First();
            _productType = elmProductType.Attribute("value").Value;
            _url = elmHost.Attribute("value").Value;

            XElement elmConfigVersionType = XElement.Load(@"../config/versiontype.config");
            XElement elmBranch = elmConfigVersionType.Element("versionType");
            // Program lowercases this value and passes it to getAppName to choose the start
            // executable.
            _projectType = elmBranch.Value;
        }

        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        public string ProjectType
        {
            get
            {
                return _projectType;
            }
            set
            {
                _projectType = value;
            }
        }

        public string ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                _productType = value;
            }
        }

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        public static ConfigService Instance
        {
            get
            {
                // If the constructor throws, _instance stays null and the next access tries
                // loading again.
                if (_instance == null)
                    _instance = new ConfigService();
                return _instance;
            }
        }

        private static ConfigService _instance = null;
    }
}
