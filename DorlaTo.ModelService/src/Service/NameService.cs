/*
 * Builds page thumbnail paths and compares assembly versions.
 */
using System;
using DorlaTo.Model.TeachModel;
using DorlaTo.ICore.Bus;
using System.Reflection;

namespace DorlaTo.ModelService.Service
{
    public class NameService : INameService
    {
        public string GeneratePageThumbPath(Model.TeachModel.ProjectModel project, Model.TeachModel.PageModel page)
        {
            // Yields "{dir}\{page}_{yyyyMMddHHmmss}.png". Two calls for the same page within one
            // second return the same path.
            return String.Format("{0}\\{1}_{2}.png", project.ThumbsDir, page.PageNumber,
                        DateTime.Now.ToString("yyyyMMddHHmmss")); ;
        }

        public string GeneratePageThumbPath(string thumbsDir, string pageNumber)
        {
            return String.Format("{0}\\{1}_{2}.png", thumbsDir, pageNumber,
                        DateTime.Now.ToString("yyyyMMddHHmmss")); ;
        }


        public bool IsNewAssemblyVersion(Version v1)
        {
            var v2 = Assembly.GetExecutingAssembly().GetName().Version;
            // True only when the running assembly's version is strictly greater than v1, so equal
            // versions give false.
            return v2 > v1;
        }
    }
}
