/// <summary>
/// Subclass that adds nothing and reuses every field of QualifyRandomCard.
/// </summary>
public class QualifyRichMatchRandomCard : QualifyRandomCard
{
}
