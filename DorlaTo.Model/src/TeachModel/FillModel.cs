/*
 * Background fill of a page or of a project's default page. The constructor creates an empty fill
 * row so Fill is never null at first, while Resource starts null.
 */
using DorlaTo.Common.Extension;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;

namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// 填充（页面背景或工程默认页面背景）：fill 表行及其图片资源
    /// </summary>
    public class FillModel : DependencyProperty
    {
        public FillModel()
        {
            Fill = new fill();
        }

        public fill Fill { get; set; }

        /// <summary>
        /// 填充所用的资源，没有时为 null
        /// </summary>
        public ResourceModel Resource { get; set; }
    }
}
