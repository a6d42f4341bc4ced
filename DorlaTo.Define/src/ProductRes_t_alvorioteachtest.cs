namespace DorlaTo.Define
{
    /// <summary>
    /// Teacher teaching-test branch. Same as teacher common; only the reported branch name differs.
    /// </summary>
    public class ProductRes_t_alvorioteachtest : ProductRes_t_common
    {
        /// <summary>
        /// 配置应用的分支
        /// </summary>
        public override string BranchType
        {
            get
            {
                return "alvorioteachtest";
            }
        }
    }
}
