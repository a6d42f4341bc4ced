namespace DorlaTo.Define
{
    /// <summary>
    /// Teacher selbevex branch. Same as teacher common; only the reported branch name differs.
    /// </summary>
    public class ProductRes_t_selbevex : ProductRes_t_common
    {
        /// <summary>
        /// 配置应用的分支
        /// </summary>
        public override string BranchType
        {
            get
            {
                return "selbevex";
            }
        }
    }
}
