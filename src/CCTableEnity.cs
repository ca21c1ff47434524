/// <summary>
/// Abstract CCEnity subclass adding only a protected parameterless constructor.
/// </summary>
public abstract class CCTableEnity:CCEnity
{
    protected CCTableEnity()
    {
    }
}
