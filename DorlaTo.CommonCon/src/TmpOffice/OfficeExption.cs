/*
 * Exception that carries an error code and a message text, both fixed at construction and exposed
 * through the Code and Message properties.
 */
using System;

namespace DorlaTo.CommonCon.TmpOffice
{
    public class OfficeExption : Exception
    {
        public string Code
        {
            get { return _code; }
        }

        public string Message
        {
            get { return _msg; }
        }

        private string _code = "";
        private string _msg = "";
        public OfficeExption(string code, string msg)
        {
            this._code = code;
            this._msg = msg;
        }
    }
}
