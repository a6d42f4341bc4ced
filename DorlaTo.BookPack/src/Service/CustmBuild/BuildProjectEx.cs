/*
 * Writes a teaching project's teach_project record as XML into the package; ReadProjectEx is its
 * counterpart on import.
 */
using System.IO;
using System.Xml.Serialization;
using DorlaTo.Model.Database;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.BookPack.Service.CustmBuild
{
    /// <summary>
    /// 教学工程的扩展信息（工程记录）写成XML，ReadProjectEx读回
    /// </summary>
    public class BuildProjectEx
    {
        public void BuildCommidityEx(ProjectModel model, string fileName)
        {
            // FileMode.Create overwrites an existing file of the same name.
            using (var stream = new FileStream(fileName, FileMode.Create))
            {
                new XmlSerializer(typeof(teach_project)).Serialize(stream, model.Teach_project);
            }
        }
    }
}
