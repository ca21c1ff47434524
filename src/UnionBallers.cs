/// <summary>
/// Groups a source baller with optional other ballers; the one-argument constructor leaves others
/// null.
/// </summary>
public sealed class UnionBallers
{
    public Baller sourcer;

    public Baller[] others;

    public UnionBallers(Baller sourcer,Baller[] others)
    {
        this.sourcer = sourcer;
        this.others = others;
    }

    public UnionBallers(Baller sourcer)
    {
        this.sourcer = sourcer;
    }
}
