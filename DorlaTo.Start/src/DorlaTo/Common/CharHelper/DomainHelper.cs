/*
 * Keeps keyed values in the current application domain's data store, where all code in that domain
 * can read them.
 */
using System;

namespace DorlaTo.Common.CharHelper
{
    public class DomainHelper
    {
        public static void SetDomainValue(string key, Object password)
        {
            AppDomain.CurrentDomain.SetData(key, password);
        }

        public static T GetDomainValue<T>(string key)
        {
            var getData = AppDomain.CurrentDomain.GetData(key);
            // A missing key gives default(T). A stored value of another type throws
            // InvalidCastException on the cast.
            if (getData == null)
            {
                return default;
            }
            return (T)getData;
        }
    }
}
