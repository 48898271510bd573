namespace UI.StageSelect
{
    /// <summary>
    /// ステージ番号（1から）を渡す
    /// </summary>
    public delegate void ButtonTap(int index);
}
