/*
 * Loads the appSettings add entries from config\dorlato.app.config into a dictionary the first
 * time any value is asked for. Every typed getter goes through GetStringValue and falls back to
 * its default when a key is missing or cannot be parsed. Load only discards the cache, and the
 * file is read again on the next access. IsOpenMode can be overridden in memory on top of the file
 * value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DorlaTo.Common.CharHelper
{
    /// <summary>
    /// 读取程序目录下config\dorlato.app.config的appSettings
    /// </summary>
    public static class ConfigAppSettingsHelper
    {
        private static Dictionary<string, string> _settings;

        private static Dictionary<string, string> Settings
        {
            get
            {
                // A missing file gives an empty dictionary, so every getter returns its default,
                // and the file is not looked for again until Load is called.
                if (_settings == null)
                {
                    var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "dorlato.app.config");
                    _settings = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        // Only add elements directly under the root's appSettings are read. A
                        // later entry with the same key overwrites an earlier one, and an entry
                        // with no key attribute throws ArgumentNullException.
                        foreach (var add in XElement.Load(path).Elements("appSettings").Elements("add"))
                        {
                            _settings[(string)add.Attribute("key")] = (string)add.Attribute("value");
                        }
                    }
                }
                return _settings;
            }
        }

        /// <summary>
        /// 放弃已读的配置，下次取值时重新读取配置文件
        /// </summary>
        public static void Load()
        {
            _settings = null;
        }

        public static string GetStringValue(string key, string defaultValue = "")
        {
            string value;
            // A key whose value attribute is missing is stored as null, and null is returned
            // instead of defaultValue.
            return Settings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetIntValue(string key, int defaultValue = 0)
        {
            int value;
            // Passing null as the fallback makes a missing key fail to parse, so it returns
            // defaultValue, just as "abc" or "" does.
            return int.TryParse(GetStringValue(key, null), out value) ? value : defaultValue;
        }

        public static bool GetBooleanValue(string key, bool defaultValue = false)
        {
            bool value;
            // bool.TryParse accepts true or false in any case, with surrounding whitespace. Values
            // such as "1" or "yes" give defaultValue.
            return bool.TryParse(GetStringValue(key, null), out value) ? value : defaultValue;
        }

        private static bool? _isOpenMode;

        /// <summary>
        /// 本地视频用系统的"打开方式"对话框打开（配置项IsOpenMode）；打开一次后由调用方清除
        /// </summary>
        public static bool IsOpenMode
        {
            // Once a value has been assigned, it wins over the file for the rest of the process,
            // and Load does not clear it.
            get { return _isOpenMode ?? GetBooleanValue("IsOpenMode"); }
            set { _isOpenMode = value; }
        }
    }
}
