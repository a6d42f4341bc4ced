/*
 * Disposable interface whose single member Navgat takes a string parameter.
 */
using System;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 对外接口
    /// </summary>
    public interface IUCLessonCenter : IDisposable
    {
        void Navgat(string param);
    }
}
