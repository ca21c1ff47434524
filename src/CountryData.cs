/// <summary>
/// Group data type adding nothing to GroupBaseData.
/// </summary>
public class CountryData : GroupBaseData{
}
