using System.Collections.Generic;

namespace DorlaTo.Model.TeachModel.Object
{
    /// <summary>
    /// 一组教学对象（复制、粘贴时用）
    /// </summary>
    public class ObjCollection : List<TeachObjectBase>
    {
    }
}
