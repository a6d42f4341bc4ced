/*
 * Describes one resource storage device returned by the server. It carries the device's content
 * kind, priority, type and network kind, plus the FTP host, port, user, password and relative
 * path, and the HTTP URL used to reach it.
 */
namespace DorlaTo.Model.NetworkModel
{
   public class DeviceInfo
    {
       public int deviceContent { get; set; }
       public string deviceContentName { get; set; }
       public int deviceId { get; set; }
       public string deviceName { get; set; }
       public int devicePriority { get; set; }
       public int deviceType { get; set; }
       public string ftpHost { get; set; }
       public string ftpPWD { get; set; }
       public int ftpPort { get; set; }
       public string ftpRelativeURL { get; set; }
       public string ftpUser { get; set; }
       public string httpURL { get; set; }
       public int networkType { get; set; }
       public string networkTypeName { get; set; }
       public int serverId { get; set; }
    }
}
