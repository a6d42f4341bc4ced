/*
 * The three cases the update prompt can present.
 */
namespace DorlaTo.Updater.Controls
{
    /// <summary>
    /// 升级提示类型：无更新、强制更新、可选更新
    /// </summary>
    public enum UpdateType
    {
        NONE,
        COERCE,
        UNCOERCE
    }
}
