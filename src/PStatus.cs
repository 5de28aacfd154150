/// <summary>
/// Movement and life states of the player; StatusExtensions groups them into predicates.
/// </summary>
public enum PStatus
{
    PLANET,
    ROLL,
    HIT,
    JUMP,
    DOUBLE_JUMP,
    SPACE,
    ATMOSPHERE,
    STATIC,
    BAILE,
    START,
    MUERTE
}
