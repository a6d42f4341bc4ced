/*
 * Holds a list of resultClass entries under a single result field.
 */
using System.Collections.Generic;

namespace DorlaTo.Bookshelf.MicroClassroomTeacherwFolder
{
    public class ReceiveWeiKeTang
    {
        public List<resultClass> result;

    }
}
