/// <summary>
/// Game difficulty; the names appear in analytics level names, e.g. "EARTH-1_EASY".
/// </summary>
public enum Difficulty
{
    EASY,
    NORMAL
}
