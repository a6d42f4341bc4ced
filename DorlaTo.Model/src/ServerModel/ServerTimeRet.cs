/*
 * Reply of the server-time call; result is meaningful only when the op code reports success.
 */
using System;

namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// time_getServerTime的应答；成功时_APP_RESULT_OPT_CODE为110
    /// </summary>
    public class ServerTimeRet
    {
        public int _APP_RESULT_OPT_CODE { get; set; }

        public DateTime result { get; set; }
    }
}
