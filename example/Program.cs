// The start: does the engine's part for one short session on the engine stand-in. It builds only the
// objects the scripts look up (no scene is written, see Host.cs), runs frames, and feeds touches and
// trigger messages.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Host;

static class Program
{
    static void BuildMenu()
    {
        Common(false);
        GameObject menu = new GameObject("Menu");
        // Obj sets the parent before the position, so these positions are world positions and not
        // offsets from the menu.
        GameObject left = Obj("PanelLeft", menu.transform, new Vector3(-65, 3, 0));
        GameObject right = Obj("PanelRight", menu.transform, new Vector3(65, 3, 0));
        GameObject intro = Obj("IntroButton", menu.transform, new Vector3(0, 0, 0), "Untagged", typeof(Collider), typeof(MenuButton));
        intro.GetComponent<MenuButton>().buttonType = MenuButton.MenuButtonType.COLAPSAR;
        // World1 gets the same world point as its panel, PanelLeft, so a tap on World1's position
        // also lands on the panel.
        GameObject world1 = Obj("World1", left.transform, new Vector3(-65, 3, 0), "Untagged", typeof(Collider), typeof(MenuButton));
        world1.GetComponent<MenuButton>().buttonType = MenuButton.MenuButtonType.MENU_MAP1;
        Obj("TextWorld1", left.transform, left.transform.position, "Untagged", typeof(Text));
        Obj("TextWorld2", right.transform, right.transform.position, "Untagged", typeof(Text));
        Obj("lock", right.transform, right.transform.position, "Untagged", typeof(SpriteRenderer));
        SistemaBotones sistema = menu.AddComponent<SistemaBotones>();
        sistema.izquierdo = left;
        sistema.derecho = right;
        sistema.boton = intro;
        sistema.nombre = Obj("GameName", menu.transform, new Vector3(0, 10, 0));
    }

    static void BuildMap()
    {
        Common(false);
        GameObject cube = Obj("Cube_LevelC4", null, new Vector3(5, 0, 0), "Untagged", typeof(Collider));
        // The three star sprites start disabled; Main later counts the enabled ones as the saved
        // stars shown on the cube.
        for (int i = 1; i <= 3; i++) Obj("estrella" + i, cube.transform, cube.transform.position, "Untagged", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
        // "LevelC4" is one of the scene names that Main registers with BuildLevel.
        cube.AddComponent<MenuCube>().levelName = "LevelC4";
    }

    static void BuildLevel()
    {
        Common(true);
        Obj("Hud", null, Vector3.zero, "Untagged", typeof(PlayerHud));
        Obj("Planet", null, Vector3.zero, Tag.PLANET);
        // The player tag is what Utils.Player and Main's FindGameObjectWithTag search for.
        Obj("Hemera", null, new Vector3(0, 3, 0), Tag.PLAYER, typeof(Rigidbody), typeof(Collider), typeof(Player)).layer = 10;
        Obj("Collector", null, new Vector3(2, 3, 0), "Untagged", typeof(Collider), typeof(FixableCollector));
        Obj("Temple", null, new Vector3(6, 3, 0), "Untagged", typeof(Collider), typeof(TemploSalida));
        Obj("PauseButton", null, Vector3.zero, Tag.PAUSE_BUTTON);
        Obj("Level", null, Vector3.zero, "Untagged", typeof(LevelSpecifics));
        GameObject scorePanel = Obj("Score", Obj("LevelCompleteParent", null, Vector3.zero).transform, Vector3.zero);
        // The score panel is inactive before LevelComplete is added, so it starts hidden with
        // three black stars.
        scorePanel.SetActive(false);
        for (int i = 1; i <= 3; i++) Obj("Star" + i, scorePanel.transform, Vector3.zero, "Untagged", typeof(Image)).GetComponent<Image>().color = Color.black;
        scorePanel.AddComponent<LevelComplete>();
        GameObject endMenu = Obj("EndMenuPanel", Obj("EndMenu", null, Vector3.zero, Tag.END_MENU).transform, Vector3.zero);
        endMenu.SetActive(false);
        Obj("ShareTwitter", endMenu.transform, Vector3.zero);
        Obj("ShareFacebook", endMenu.transform, Vector3.zero);
    }

    static void Main()
    {
        Engine.RegisterScene("Wellcome", BuildMenu);
        Engine.RegisterScene("LevelSelectionN", BuildMap);
        Engine.RegisterScene("Earth_1_easy", BuildLevel);
        // BuildLevel serves two scene names, so both build the same level.
        Engine.RegisterScene("LevelC4", BuildLevel);
        // These recipes supply what Player.Kill instantiates ("Casco", "HemeraAlma") and a tagged
        // player with a Rigidbody.
        Resources.Register("Casco", go => { go.AddComponent<Rigidbody>(); go.AddComponent<Casco>(); });
        Resources.Register("HemeraAlma", go => { });
        Resources.Register("Hemera", go => { go.tag = Tag.PLAYER; go.AddComponent<Rigidbody>(); go.AddComponent<Player>(); });

        Console.WriteLine("== main menu; saves in " + Application.persistentDataPath);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Wellcome");
        Engine.Run(0.5f);
        // The origin is where IntroButton sits, so this tap hits the COLAPSAR button.
        Tap(Vector3.zero);
        Engine.Run(1.5f);
        Console.WriteLine("== tap on world 1, at " + GameObject.Find("World1").transform.position);
        Tap(GameObject.Find("World1").transform.position);
        Engine.Run(1.5f);

        MenuCube cube = UnityEngine.Object.FindObjectOfType<MenuCube>();
        int lit = 0;
        // The stars are counted after frames have run, so any that are lit were enabled after
        // BuildMap.
        foreach (SpriteRenderer star in cube.GetComponentsInChildren<SpriteRenderer>()) if (star.enabled) lit++;
        Console.WriteLine("== map: " + cube.levelName + " shows " + lit + " saved star(s); tap on it");
        Tap(cube.transform.position);
        Engine.Run(1f);

        Console.WriteLine("== level " + LevelConfig.GetActualLevelName() + " (" + LevelConfig.GetDifficulty() + "): take the collector, reach the temple");
        GameObject player = GameObject.FindGameObjectWithTag(Tag.PLAYER);
        // SendMessage with the player's collider stands in for a physics trigger contact, because
        // nothing here simulates overlaps.
        GameObject.Find("Collector").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Run(2f);
        GameObject.Find("Temple").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Run(11f);

        // GetStars returns -1 for the current difficulty when the level was never completed.
        Console.WriteLine("== stars stored for LevelC4: " + GameData.GetStars("LevelC4") + ", credits left: " + GameData.GetCredits());
    }
}
