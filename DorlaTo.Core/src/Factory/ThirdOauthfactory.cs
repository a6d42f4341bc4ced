using DorlaTo.Core.OAuth;
using DorlaTo.Common.Global;
using DorlaTo.Define;

namespace DorlaTo.Core.Factory
{
    public class ThirdOauthFactory
    {
        private static ThirdOauthFactory m_instance;

        /// <summary>
        /// Creates the single instance lazily on first use.
        /// </summary>
        public static ThirdOauthFactory GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new ThirdOauthFactory();
            }

            return m_instance;
        }

        /// <summary>
        /// Reads the branch on every call and returns a new handler each time. Only beldevio gets
        /// the caldario handler.
        /// </summary>
        public IThirdOauth GetThirdAuth()
        {
            var branch = GlobalVariant.Instance.ProductProject.BranchType;
            if (branch == BranchType.beldevio)
            {
                return new ThirdOauth_caldario();
            }
            return new ThirdOauth_default();
        }
    }
}
