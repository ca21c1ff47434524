using System;

/// <summary>
/// Names the configuration table a table-row class is read from.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ConfigRootAttribute : Attribute
{
    public readonly string name;

    public ConfigRootAttribute(string name)
    {
        this.name = name;
    }
}
