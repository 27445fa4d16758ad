/// <summary>
/// Lists four throwable kinds: gas bomb, grenade, jet plane and shooter jet.
/// </summary>
public enum ThrowableObject
{
    GasBomb,
    GrenadeBomb,
    JetPlane,
    ShooterJet
}
