/*
 * Lists the application's branch variants. Each member's name is the text key that config values,
 * resource keys and method suffixes use.
 */
namespace DorlaTo.Define
{
    /// <summary>
    /// 应用分支类型。成员名与config\versiontype.config的值、资源键后缀（productRes_belrotro）
    /// 及分支方法后缀（ShowTab_caldario）一一对应，大小写须一致
    /// </summary>
    public enum BranchType
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so common is 0 and caldario is
        /// 9. Inserting or reordering members changes the numbers of those that follow.
        /// </summary>
        common,
        common2x,
        common4x,
        belrotro,
        alvorioselftest,
        alvorioteachtest,
        selbevex,
        zaldara,
        peldara,
        caldario,
        cysavel,
        gardetro,
        beldevio,
        galrifen,
        mireto,
        norbeza,
        telvivia,
        book,
        zgzj,
        yixun,
        zaldenex,
        ifeng
    }
}
