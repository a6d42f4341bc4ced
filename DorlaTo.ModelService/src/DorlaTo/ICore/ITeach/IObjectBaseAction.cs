/*
 * Declares save, load, delete and clone for teaching-object data; CloneObject also takes the
 * PageModel the copy belongs to.
 */
using DorlaTo.Model.TeachModel;

namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学对象的数据动作
    /// </summary>
    public interface IObjectBaseAction
    {
        void Save(TeachObjectBase obj);

        void Load(TeachObjectBase obj);

        void DeleteObject(TeachObjectBase obj);

        TeachObjectBase CloneObject(TeachObjectBase obj, PageModel pageModel);
    }
}
