/*
 * Provides one shared log4net logger through a static field.
 */
using log4net;
using System.Reflection;

namespace DorlaTo.Common
{
    public class Log
    {
        public Log()
        {
         
        }
        /// <summary>
        /// The initializer runs inside Log, so the logger is named after Log.
        /// </summary>
        public static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
