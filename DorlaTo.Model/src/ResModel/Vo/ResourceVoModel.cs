/*
 * Joins userDir with resFormat and path, which are separated by a literal "//".
 */
namespace DorlaTo.Model.ResModel.Vo
{
    using System.IO;

    public class ResourceVoModel : ResourceVo
    {
        public string GetFullPath(string userDir)
        {
            return Path.Combine(userDir, string.Format("{0}//{1}", this.resFormat, this.path));
        }
    }
}
