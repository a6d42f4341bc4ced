/*
 * Pairs a database resource row with a new id string.
 */
namespace DorlaTo.BookPack.Service.CustmRead
{
    using DorlaTo.Model.Database;

    class ResourceTransf
    {
        public string newID;

        public resource res;
    }
}
