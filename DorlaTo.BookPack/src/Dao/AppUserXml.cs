using DorlaTo.Model.Database;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// database\app_user.xml：打包的用户
    /// </summary>
    public class AppUserXml : EntityXml<app_user>
    {
    }
}
