namespace QuataLia.Heron.WinShell
{
    /// <summary>
    /// 文件浏览器中的一项（文件夹或文件）
    /// </summary>
    internal class ShellItem
    {
    }

    /// <summary>
    /// Shell 项的更新类型
    /// </summary>
    internal enum ShellItemUpdateType
    {
        Created,
        Renamed,
        Updated,
        Deleted
    }
}
