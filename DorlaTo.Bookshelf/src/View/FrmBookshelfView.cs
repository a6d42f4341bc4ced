/*
 * Holds the lesson center control that SetParams forwards navigation to.
 */
namespace DorlaTo.Bookshelf.View
{
    public partial class FrmBookshelfView
    {
        private IUCLessonCenter _iUCLessonCenter { get; set; }
    }
}
