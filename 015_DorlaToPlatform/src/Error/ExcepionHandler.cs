using System;
using log4net;

namespace DorlaTo.Platform.Error
{
    /// <summary>
    /// 业务层统一异常处理：记录日志，不向上抛出
    /// </summary>
    public static class ExcepionHandler
    {
        private static readonly ILog _logger = LogManager.GetLogger("ExcepionHandler");

        public static void TryCatchBussinessLayer(Action action, ErrorCode code)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                _logger.Error(code, ex);
            }
        }
    }
}
