/*
 * Naming service giving a page's thumbnail path and comparing assembly versions.
 */
using System;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.ICore.Bus
{
    /// <summary>
    /// 名称服务：缩略图文件名、程序集版本
    /// </summary>
    public interface INameService
    {
        string GeneratePageThumbPath(ProjectModel project, PageModel page);

        string GeneratePageThumbPath(string thumbsDir, string pageNumber);

        bool IsNewAssemblyVersion(Version v1);
    }
}
