/*
 * Integer network-state codes used after a request: 0 for disconnected, 1 for connected.
 */
namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 请求后的网络状态，传给AppNetwork.SetNetworkState
    /// </summary>
    public static class NetworkState
    {
        public const int DisConnection = 0;
        public const int Connectioned = 1;
    }
}
