/*
 * The two kinds of change reported by CommandsChangedEventArgs: a command added or removed.
 */
namespace DorlaTo.Platform.Core.Command
{
    /// <summary>
    /// 命令表的变化类别（与System.Design中的同名枚举一致；本工程不引用System.Design，
    /// 命名空间内的类型优先于using导入的类型，所以两者不会冲突）
    /// </summary>
    public enum MenuCommandsChangedType
    {
        CommandAdded,
        CommandRemoved
    }
}
