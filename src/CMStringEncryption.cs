/// <summary>
/// The launcher's saved data (CMDiskDataBase) is encrypted as StringEncryption does it.
/// </summary>
public class CMStringEncryption : StringEncryption
{
}
