/// <summary>
/// KOF push announcement entry; same columns as PRIVORAPushList under its own type.
/// </summary>
public class KOFPushList : PRIVORAPushList {
}
