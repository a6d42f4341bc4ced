/*
 * Pairs an object type identifier with an arbitrary parameter for dragging.
 */
namespace DorlaTo.Model.TeachModel
{
    public class ObjectDragParam
    {
        public string ObjectTypeID { get; set; }

        public object Param { get; set; }
    }
}
