/*
 * Plain data holder for one result entry: an id and com_id.
 */
namespace DorlaTo.Bookshelf.MicroClassroomTeacherwFolder
{
    public class resultClass
    {
        public string id;

        public string com_id;

    }
}
