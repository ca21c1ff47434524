/// <summary>
/// AI的类型
/// </summary>
public enum AIType
{
    /// <summary>
    /// Implicit values run from Basis = 0 to ActivateExe = 6 in declaration order.
    /// </summary>
    Basis,
    Passive,
    Initiative,
    Joystick,
    HalfJoystick,
    Extend,
    ActivateExe
}
