/*
 * Serializable holder for one value: the account of the user who last logged in.
 */
using System;

namespace DorlaTo.Model.Database
{
    [Serializable]
    public class AppSystemConfig
    {
        public string LastLoginUserAccount { get; set; }
    }
}
