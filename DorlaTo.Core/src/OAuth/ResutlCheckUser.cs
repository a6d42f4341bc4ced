/*
 * Holds one boolean result flag as a settable property.
 */
using System.Dynamic;
using DorlaTo.Model.ServerModel;

namespace DorlaTo.Core.OAuth
{
    public class ResutlCheckUser
    {
        public bool result { get; set; } //成功失败标志：成功：true;失败：false
    }
}
