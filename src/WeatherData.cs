using System;

/// <summary>
/// Serializable net entity with no fields of its own.
/// </summary>
[Serializable]
public class WeatherData : CCAsyncNetEntity
{
}
