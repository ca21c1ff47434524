using System;

/// <summary>
/// Marks a data field shown in the editor, with its position in the shown list.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class ToEditorAttribute : Attribute
{
    public readonly int index;

    public ToEditorAttribute(int index)
    {
        this.index = index;
    }
}
