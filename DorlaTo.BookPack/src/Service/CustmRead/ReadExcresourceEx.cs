/*
 * Builds the commidity_res_treasure extension row. It is read from the XML file if present and
 * left at its defaults if not. It then takes the commidity's id and platform_id, overwriting any
 * values read from the file.
 */
namespace DorlaTo.BookPack.Service.CustmRead
{
    using DorlaTo.BookPack.Dao;
    using DorlaTo.BookPack.Interface;
    using DorlaTo.Model.Database;
    using System.IO;

    public class ReadExcresourceEx : IReadCommidityEx
    {
        #region IReadCommidityEx 成员

        public object ReadCommidityEx(string fileName, commidity com)
        {
            commidity_res_treasure excSource = new commidity_res_treasure();
           
            if (File.Exists(fileName))
            {
                new ExcresourceExXml().FromXml(fileName, excSource);
            }
            excSource.id = com.id;
            excSource.platform_id = com.platform_id;
            return excSource;
        }

        #endregion
    }
}
