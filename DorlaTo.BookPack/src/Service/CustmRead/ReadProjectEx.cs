/*
 * Deserializes a teach_project extension from the file with XmlSerializer and sets its id to the
 * commidity's. platform_id is not copied.
 */
namespace DorlaTo.BookPack.Service.CustmRead
{
    using DorlaTo.BookPack.Dao; 
    using DorlaTo.BookPack.Interface;
    using DorlaTo.Model.Database;
    using System.Xml.Serialization;
    using System.IO;

    public class ReadProjectEx : IReadCommidityEx
    {
        #region IReadCommidityEx 成员

        public object ReadCommidityEx(string fileName, commidity com)
        {
            teach_project project = new teach_project();
            XmlSerializer xms = new XmlSerializer(typeof(teach_project));
            // FileMode.Open throws FileNotFoundException when the file is missing, so a project
            // package without this file fails ReadCommidityEx.
            FileStream fs = new FileStream(fileName, FileMode.Open);
            project = xms.Deserialize(fs) as teach_project;
            fs.Close();
            project.id = com.id;
            return project;
        }

        #endregion
    }
}
