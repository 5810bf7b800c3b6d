// The game's scenes, built in code as the Unity editor would have saved them: each with the objects its scripts use,
// wired as the inspector would, blank placeholder textures, and play objects at z 75.
using UnityEngine;

/// <summary>
/// Each builder below runs when Engine loads the scene registered under its name, and creates that
/// scene's objects through the small helpers that follow.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the names passed to Engine.Load; the concept scene's name is
        // ConceptMenu, with no Scene suffix.
        Engine.Register("Splash Scene", Splash);
        Engine.Register("Menu Scene", Menu);
        Engine.Register("Game Scene", Game);
        Engine.Register("Gameover Scene", Gameover);
        Engine.Register("ConceptMenu", Concept);
    }

    /// <summary>
    /// Play objects default to z 75; only the camera passes z 0.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float z = 75f)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static Texture2D Blank(string name)
    {
        // A 1×1 texture named after its object, so the texture name that Show prints tells which
        // image a renderer carries.
        Texture2D t = new Texture2D(1, 1);
        t.name = name;
        return t;
    }

    /// <summary>
    /// Passing false for shown leaves the renderer disabled, so the object stays invisible until
    /// code turns it on.
    /// </summary>
    static GameObject Sprite(string name, float x, float y, bool shown = true)
    {
        GameObject go = Obj(name, x, y);
        MeshRenderer r = go.AddComponent<MeshRenderer>();
        r.enabled = shown;
        r.material.mainTexture = Blank(name);
        return go;
    }

    /// <summary>
    /// Returns the hidden renderer rather than its object, because the menu scripts keep the
    /// renderers of these normal and pressed highlights.
    /// </summary>
    static MeshRenderer Highlight(string name, float x, float y)
    {
        return Sprite(name, x, y, false).GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// An object at the origin with an AudioSource that is not playing, since Menu starts its music
    /// by hand.
    /// </summary>
    static GameObject Sound(string name)
    {
        GameObject go = Obj(name, 0, 0);
        go.AddComponent<AudioSource>();
        return go;
    }

    static SpriteText Label(string name, float x, float y)
    {
        return Obj(name, x, y).AddComponent<SpriteText>();
    }

    static void Box(GameObject go, float width, float height)
    {
        // Every box is 10 deep along z. Only width and height vary.
        go.AddComponent<Collider>().size = new Vector3(width, height, 10);
    }

    /// <summary>
    /// Every button gets a 40×15 box. A tap then calls the named method on target through Tap,
    /// which skips the call while this box's collider is disabled.
    /// </summary>
    static T Button<T>(string name, float x, float y, MonoBehaviour target, string method) where T : AutoSpriteControlBase, new()
    {
        GameObject go = Sprite(name, x, y);
        Box(go, 40, 15);
        T button = go.AddComponent<T>();
        button.scriptWithMethodToInvoke = target;
        button.methodToInvoke = method;
        return button;
    }

    /// <summary>
    /// Obstacles start at x 200, are tagged Obstacle and get a square box of the given size, for
    /// example 14 for Asteroid and 30 for LargeAsteroid.
    /// </summary>
    static GameObject Obstacle(string name, float size)
    {
        GameObject go = Sprite(name, 200, 0);
        go.tag = "Obstacle";
        Box(go, size, size);
        return go;
    }

    static void Camera()
    {
        // Sits at z 0, in front of the play objects at z 75. An orthographic size of 100 is half
        // the view's height, so the view spans y −100 to 100.
        Obj("Main Camera", 0, 0, 0).AddComponent<Camera>().orthographicSize = 100f;
    }

    static void Splash()
    {
        Camera();
        // The Loading text sits below the centre, at y −60, and is handed to SplashScreenBehv as
        // its text.
        TextMesh text = Obj("Loading", 0, -60).AddComponent<TextMesh>();
        text.text = "Loading";
        Obj("Splash", 0, 0).AddComponent<SplashScreenBehv>().text = text;
        // Only the splash scene creates the ad object. AdController keeps it alive across later
        // loads with DontDestroyOnLoad.
        Obj("AdmobAdAgent", 0, 0).AddComponent<AdController>();
    }

    static void Menu()
    {
        Camera();
        GameObject menu = Obj("Main Menu", 0, 0);
        MainMenuBehv m = menu.AddComponent<MainMenuBehv>();
        // MainMenuBehv and SoundButton share one object, and the sound toggle taps are aimed at
        // SoundButton.
        SoundButton s = menu.AddComponent<SoundButton>();
        m.soundScript = s;
        // Both scripts hold the same AudioSource, so muting through SoundButton affects the music
        // that MainMenuBehv holds.
        m.music = s.music = Sound("Menu Music").GetComponent<AudioSource>();
        m.music.Play(); // Play On Awake
        m.MOGA_button = Sound("MOGA Button SFX").GetComponent<AudioSource>();
        // The sound toggle and its two highlights share the spot (−130.7, −75.9), and each
        // highlight pair below sits on its own button's spot.
        m.soundButton = s.soundButton = Button<UIStateToggleBtn>("Sound", -130.7f, -75.9f, s, "buttonClicked");
        m.startButton = Button<UIButton>("Start", 100, 40, m, "startButtonClicked").gameObject;
        m.appsButton = Button<UIButton>("Apps", 100, 0, m, "appButtonClicked").gameObject;
        m.extrasButton = Button<UIButton>("Extras", 100, -40, m, "extrasButtonClicked").gameObject;
        m.MOGA_Sound_Normal = Highlight("MOGA Sound Normal", -130.7f, -75.9f);
        m.MOGA_Sound_Pressed = Highlight("MOGA Sound Pressed", -130.7f, -75.9f);
        m.MOGA_Start_Normal = Highlight("MOGA Start Normal", 100, 40);
        m.MOGA_Start_Pressed = Highlight("MOGA Start Pressed", 100, 40);
        m.MOGA_Apps_Normal = Highlight("MOGA Apps Normal", 100, 0);
        m.MOGA_Apps_Pressed = Highlight("MOGA Apps Pressed", 100, 0);
        m.MOGA_Extras_Normal = Highlight("MOGA Extras Normal", 100, -40);
        m.MOGA_Extras_Pressed = Highlight("MOGA Extras Pressed", 100, -40);
        m.pressA = Sprite("Press A", 140, 40, false);
        m.debugLabel = Label("Debug Label", 0, 80);
        // A decorative asteroid on the menu, given a speed range of 10 to 30.
        LargeAsteroidIndiBehv asteroid = Sprite("Large Asteroid", -100, 30).AddComponent<LargeAsteroidIndiBehv>();
        asteroid.minSpeed = 10f;
        asteroid.maxSpeed = 30f;
    }

    static void Game()
    {
        Camera();
        GameBehv g = Obj("Game", 0, 0).AddComponent<GameBehv>();

        GameObject ship = Sprite("Player Ship", -120, 0);
        ship.tag = "Player";
        Box(ship, 24, 12);
        // The ship gets the sprite-sheet animator next to PlayerBehv.
        ship.AddComponent<aniSprite>();
        PlayerBehv p = ship.AddComponent<PlayerBehv>();
        p.PickupSFXObject = Sound("Pickup SFX");
        p.HitSFXObject = Sound("Hit SFX");
        p.NyetSFXObject = Sound("Nyet SFX");
        p.GameOverSFXObject = Sound("Game Over SFX");
        p.WarnSFXObject = Sound("Warn SFX");
        p.flames = Sprite("Flames", 0, 0);
        // The flames are parented first, and then their local position is set, so they end up 14
        // units behind the ship. With the ship at (−120, 0, 75), they land at world (−134, 0, 75).
        p.flames.transform.parent = ship.transform;
        p.flames.transform.localPosition = new Vector3(-14, 0, 0);
        g.playerShip = ship;

        g.bananaLabel = Label("Banana Label", -150, 90).gameObject;
        g.scoreLabel = Label("Score Label", 100, 90).gameObject;
        g.pauseLabel = Sprite("Pause Label", 0, 0, false);
        g.warningLight = Sprite("Warning Light", 0, 90, false);
        g.MusicObject = Sound("Game Music");
        g.PowerupSFXObject = Sound("Powerup SFX");
        g.AlienSFXObject = Sound("Alien SFX");

        // Eleven phase banners, Phase1 to Phase11, each with its own sound object.
        Phase<Phase1Behv>(1); Phase<Phase2Behv>(2); Phase<Phase3Behv>(3); Phase<Phase4Behv>(4);
        Phase<Phase5Behv>(5); Phase<Phase6Behv>(6); Phase<Phase7Behv>(7); Phase<Phase8Behv>(8);
        Phase<Phase9Behv>(9); Phase<Phase10Behv>(10); Phase<Phase11Behv>(11);

        // Three scrolling backgrounds at x 0, 312 and 624.
        for (int i = 0; i < 3; i++)
        {
            Sprite("Background" + i, i * 312, 0).AddComponent<ScrollBG>();
        }
        // The cluster is placed in the scene itself and is not among the prefabs handed to
        // Engine.Prefab below.
        GameObject cluster = Obstacle("Asteroid Cluster", 30);
        cluster.AddComponent<AsteroidClusterBehv>();

        // The prefab templates are real scene objects at x 200, just like the other obstacles.
        g.BananaPrefab = Sprite("Banana", 200, 0);
        g.BananaPrefab.tag = "Banana";
        Box(g.BananaPrefab, 8, 8);
        BananaBehv banana = g.BananaPrefab.AddComponent<BananaBehv>();
        banana.minSpeed = 60f;
        banana.maxSpeed = 90f;

        // The cluster template has no renderer or box of its own, only the three child bananas.
        g.BananaClusterPrefab = Obj("BananaCluster", 200, 0);
        BananaClusterBehv bananas = g.BananaClusterPrefab.AddComponent<BananaClusterBehv>();
        bananas.minSpeed = 50f;
        bananas.maxSpeed = 70f;
        for (int i = 0; i < 3; i++)
        {
            GameObject b = Sprite("Banana", 0, 0);
            b.tag = "Banana";
            Box(b, 8, 8);
            b.AddComponent<BananaIndBehv>();
            b.transform.parent = g.BananaClusterPrefab.transform;
            // The children sit at local (0, 0), (10, 8) and (20, 0), because i % 2 lifts only the
            // middle one. Under the cluster at x 200 that is world x 200, 210 and 220.
            b.transform.localPosition = new Vector3(i * 10, (i % 2) * 8, 0);
        }

        g.AsteroidPrefab = Obstacle("Asteroid", 14);
        g.AsteroidPrefab.AddComponent<AsteroidBehv>();
        g.LargeAsteroidPrefab = Obstacle("LargeAsteroid", 30);
        g.LargeAsteroidPrefab.AddComponent<LargeAsteroidBehv>();
        g.CometUpPrefab = Obstacle("CometUp", 16);
        g.CometUpPrefab.AddComponent<aniSprite>();
        g.CometUpPrefab.AddComponent<CometUpBehv>();
        g.CometDownPrefab = Obstacle("CometDown", 16);
        g.CometDownPrefab.AddComponent<aniSprite>();
        g.CometDownPrefab.AddComponent<CometDownBehv>();
        g.AlienPrefab = Obstacle("Alien", 16);
        g.AlienPrefab.AddComponent<aniSprite>();
        g.AlienPrefab.AddComponent<AlienBehv>();
        // The powerup has neither a tag nor a box, unlike the other prefabs.
        g.PowerupPrefab = Sprite("Powerup", 0, 31.3f);
        g.PowerupPrefab.AddComponent<PowerupBehv>();

        // Eight templates go to Engine.Prefab, and the banana cluster goes with its child bananas.
        foreach (GameObject prefab in new GameObject[] { g.BananaPrefab, g.BananaClusterPrefab, g.AsteroidPrefab, g.LargeAsteroidPrefab,
            g.CometUpPrefab, g.CometDownPrefab, g.AlienPrefab, g.PowerupPrefab })
        {
            Engine.Prefab(prefab);
        }
    }

    // A hidden phase banner with its sound; the Phase scripts share no base class, so the field is set by name.
    static void Phase<T>(int n) where T : MonoBehaviour, new()
    {
        // Each banner is hidden at (0, 20). For n = 3 the objects are named Phase3 and Phase3 SFX.
        T banner = Sprite("Phase" + n, 0, 20, false).AddComponent<T>();
        // Each Phase type must have a public field named SFXObject that accepts a GameObject.
        // Otherwise GetField returns null and the SetValue call throws.
        typeof(T).GetField("SFXObject").SetValue(banner, Sound("Phase" + n + " SFX"));
    }

    static void Gameover()
    {
        Camera();
        // The four result labels form a column at x −60, at y 40, 20, 0 and −20.
        GameOverBehv g = Obj("Game Over", 0, 0).AddComponent<GameOverBehv>();
        g.bananaLabel = Label("Banana Label", -60, 40).gameObject;
        g.scoreLabel = Label("Score Label", -60, 20).gameObject;
        g.rankLabel = Label("Rank Label", -60, 0).gameObject;
        g.phaseLabel = Label("Phase Label", -60, -20).gameObject;
        g.funnySFXObject = Sound("Funny SFX");
        g.debugLabel = Label("Debug Label", 0, 80);
        g.MOGA_Main_Menu_Normal = Highlight("MOGA Main Menu Normal", -120, -60);
        g.MOGA_Main_Menu_Pressed = Highlight("MOGA Main Menu Pressed", -120, -60);
        g.MOGA_FB_Menu_Normal = Highlight("MOGA FB Menu Normal", 100, 30);
        g.MOGA_FB_Menu_Pressed = Highlight("MOGA FB Menu Pressed", 100, 30);
        g.MOGA_Score_Menu_Normal = Highlight("MOGA Score Menu Normal", 100, 0);
        g.MOGA_Score_Menu_Pressed = Highlight("MOGA Score Menu Pressed", 100, 0);
        g.MOGA_Trophy_Menu_Normal = Highlight("MOGA Trophy Menu Normal", 100, -30);
        g.MOGA_Trophy_Menu_Pressed = Highlight("MOGA Trophy Menu Pressed", 100, -30);
        g.menuButton = Button<UIButton>("Menu", -120, -60, g, "menuButtonClicked").gameObject;
        // The Share button is kept in no field, so it is reached only by its object name, for
        // example by a tap command.
        Button<UIButton>("Share", 100, 30, g, "facebookButtonClicked");
        // The leaderboard and trophy fields keep the button controls themselves, while the menu
        // and Google Play fields keep their GameObjects.
        g.gamecenterButton = Button<UIButton>("Leaderboard", 100, 0, g, "gameCenterButtonClicked");
        g.trophyButton = Button<UIButton>("Trophy", 100, -30, g, "achievementMenuButtonClicked");
        // The Google Play button at (100, −60) has no highlight pair.
        g.googlePlayButton = Button<UIButton>("GooglePlay", 100, -60, g, "googlePlayButtonClicked").gameObject;
    }

    static void Concept()
    {
        Camera();
        ConceptArtBehv c = Obj("Concept Art", 0, 0).AddComponent<ConceptArtBehv>();
        c.conceptTitleGO = Sprite("Concept Title", 0, 0);
        c.conceptTitle = Blank("concept title");
        c.credits = Blank("credits");
        c.scrollList = Obj("Scroll List", 0, 0).AddComponent<UIScrollList>();
        // The textures and the scroll items are parallel arrays of three, so index i of each
        // belongs together.
        c.textures = new Texture2D[3];
        c.scrollList.sceneItems = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            c.textures[i] = Blank("concept art " + (i + 1));
            // The items are spaced 200 apart along x, at 0, 200 and 400. Each one gets a picplane
            // sprite as a child at its own origin.
            c.scrollList.sceneItems[i] = Obj("Item" + i, i * 200, 0);
            GameObject plane = Sprite("picplane", 0, 0);
            plane.transform.parent = c.scrollList.sceneItems[i].transform;
            plane.transform.localPosition = new Vector3(0, 0, 0);
        }
        // The back button calls BackButton on ConceptArtBehv when tapped.
        c.backButton = Button<UIButton>("Back", -150, -80, c, "BackButton").gameObject;
    }
}
