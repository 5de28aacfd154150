/// <summary>
/// Holds the tag strings compared with GameObject tags across the game, such as END_MENU, which
/// SocialUtils uses to find the end menu. The fields are public static but neither const nor
/// readonly, so any code can reassign them, and each value must match a tag defined in the project.
/// </summary>
public static class Tag {
	public static string PLAYER = "Player";
	public static string PLAYER_HEAD = "PlayerHead";
	public static string PLAYER_PROXIMITY = "PlayerProximity";
    public static string PLANET = "Planet";
	public static string PLANET_CONTAINER = "PlanetContainer";
	public static string PLANETOID = "Planetoid";
	public static string ENEMY = "Enemy";
    public static string ASTEROID = "Asteroid";
	public static string MINE = "Mine";
	public static string ATMOS = "Atmos";
	public static string PLATFORM = "Platform";
	public static string GROUND = "Ground";
	public static string SPACE_SHIP = "SpaceShip";
	public static string HUD_CAMERA = "HudCamera";
	public static string PLAYER_STATUS = "PlayerStatus";
	public static string BACKGROUND = "Background";
	public static string SOUND = "Sound";
	public static string ATM_DETAIL = "AtmDetail";
    public static string END_MENU = "EndMenu";
    public static string PAUSE_BUTTON = "PauseButton";
    public static string EVENT_LISTENER = "EventListener";
}
