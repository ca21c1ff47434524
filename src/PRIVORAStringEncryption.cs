/// <summary>
/// The PRIVORA mode's saved data (PRIVORADiskDataBase) is encrypted as StringEncryption does it.
/// </summary>
public class PRIVORAStringEncryption : StringEncryption
{
}
