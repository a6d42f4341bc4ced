/*
 * Plain data holder pairing an id with a com_id string.
 */
namespace DorlaTo.Bookshelf.MicroClassroomTeacherwFolder
{
    public class ReciveForWeiKeTang
    {
        public string id;

        public string com_id;

    }
}
