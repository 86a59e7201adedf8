namespace 主界面
{
    /// <summary>
    /// A child form has closed or hidden itself.
    /// </summary>
    public delegate void CloseSubForm();

    /// <summary>
    /// A child form hands its list over: the kind of data, the items, and whether it was editing.
    /// </summary>
    public delegate void CommitData(string 类别, System.Collections.ArrayList 数据, bool 编辑模式);

    /// <summary>
    /// Cells of a child form's grid were edited.
    /// </summary>
    public delegate void DataChanged();
}
