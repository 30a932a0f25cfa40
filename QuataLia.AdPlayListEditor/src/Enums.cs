namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 主窗口菜单发给编辑器的操作
    /// </summary>
    internal enum MainAction
    {
        New,
        Open,
        Close,
        Save,
        SaveAs,
        PlayerSettings,
        CreateCard
    }

    /// <summary>
    /// 播放表的状态
    /// </summary>
    internal enum PlayListStatus
    {
        New,
        Opened,
        Modified,
        Saved,
        Closed,
        Error
    }
}
