using System;

/// <summary>
/// Names the data table a table-backed entity class is read from.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public sealed class ExistedAttribute : Attribute
{
    public string tableName { get; private set; }

    public ExistedAttribute(string tableName)
    {
        this.tableName = tableName;
    }
}
