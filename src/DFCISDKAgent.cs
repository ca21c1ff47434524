/// <summary>
/// The platform SDK agent handed on after login with the server list; nothing here calls it yet.
/// </summary>
public interface DFCISDKAgent
{
}
