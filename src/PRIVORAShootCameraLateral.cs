/// <summary>
/// Empty subclass of PRIVORAShootCamera that adds no members of its own.
/// </summary>
public class PRIVORAShootCameraLateral : PRIVORAShootCamera
{
}
