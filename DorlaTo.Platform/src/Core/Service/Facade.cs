/*
 * Root service facade that owns the UI-layer registry created in its constructor; the other layers
 * are reached through extension methods.
 */
namespace DorlaTo.Platform.Core.Service
{
    /// <summary>
    /// 服务门面（MyApp.Facade），各层通过FacadeExtension取得
    /// </summary>
    public class Facade
    {
        public Facade()
        {
            UI = new UIFacade();
        }

        /// <summary>
        /// 界面层
        /// </summary>
        internal UIFacade UI { get; private set; }
    }
}
