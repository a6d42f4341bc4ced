namespace DorlaTo.Define.res.resclass
{
    /// <summary>
    /// Student cysavel branch. Same as student common; only the reported branch name differs.
    /// </summary>
    public class ProductRes_s_cysavel : ProductRes_s_common
    {
        /// <summary>
        /// 配置应用的分支
        /// </summary>
        public override string BranchType
        {
            get
            {
                return "cysavel";
            }
        }
    }
}
