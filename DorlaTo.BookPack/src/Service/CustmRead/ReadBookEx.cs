/*
 * Builds the commidity_book extension row, read from the XML file if it exists and given a page
 * count of zero otherwise. It then takes the commidity's id and platform_id, overwriting any
 * values from the file.
 */
namespace DorlaTo.BookPack.Service.CustmRead
{
    using DorlaTo.BookPack.Dao;
    using DorlaTo.BookPack.Interface;
    using DorlaTo.Model.Database;
    using System.IO;

    public class ReadBookEx : IReadCommidityEx
    {
        public object ReadCommidityEx(string fileName, commidity com)
        {
            commidity_book book = new commidity_book();
       
            if (File.Exists(fileName))
            {
                new CommidityExXml().FromXml(fileName, book);
            }
            else
            {
                book.pagecount = 0;
            }
            book.id = com.id;
            book.platform_id = com.platform_id;
            return book;
        }
    }
}
