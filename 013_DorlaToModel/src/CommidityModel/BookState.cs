using DorlaTo.Model.Database;
using DorlaTo.Model.BookType;

namespace DorlaTo.Model.CommidityModel
{
    /// <summary>
    /// Whether a book is in normal use or deleted.
    /// </summary>
    public enum BookState
    {
        Nomal,
        Deleted
    }
}
