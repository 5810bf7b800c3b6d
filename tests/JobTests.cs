using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Harness;

// One test a job the game offers, through the example's scenes and commands.
public class JobTests
{
    [Fact]
    public void SplashSignsInCyclesDotsAndLoadsMenu()
    {
        Begin();
        // At 0.4 s the splash has already called init and authenticate and shows the first dot;
        // each later 0.3 s adds a dot, and after three it goes back to plain "Loading".
        string first = Do("wait 0.4", "show");
        Assert.Contains("PlayGameServices: init", first);
        Assert.Contains("PlayGameServices: authenticate", first);
        Assert.Contains("text=\"Loading .\"", first);
        Do("wait 0.3");
        Assert.Equal("Loading . .", Get<TextMesh>("Loading").text);
        Do("wait 0.3");
        Assert.Equal("Loading . . .", Get<TextMesh>("Loading").text);
        Do("wait 0.3");
        Assert.Equal("Loading", Get<TextMesh>("Loading").text);
        // Together with the waits above, the menu is still absent at 3.9 s and loaded by 4.1 s.
        Assert.DoesNotContain("loaded Menu Scene", Do("wait 2.6"));
        Assert.Contains("loaded Menu Scene", Do("wait 0.2"));
    }

    [Fact]
    public void StartButtonStartsAGame()
    {
        Begin();
        ToMenu();
        string shown = Do("tap Start", "wait 0.1");
        Assert.Contains("StartButton", shown);
        Assert.Contains("loaded Game Scene", shown);
    }

    [Fact]
    public void AppsButtonOpensTheStorePage()
    {
        Begin();
        ToMenu();
        Assert.Contains("OpenURL http://www.store.example/store.htm", Do("tap Apps"));
    }

    [Fact]
    public void ExtrasButtonOpensTheConceptArt()
    {
        Begin();
        ToMenu();
        Assert.Contains("loaded ConceptMenu", Do("tap Extras", "wait 0.1"));
    }

    [Fact]
    public void SoundToggleMutesEveryLaterSound()
    {
        Begin();
        ToMenu();
        Do("tap Sound");
        Assert.Equal(1, Get<UIStateToggleBtn>("Sound").state);
        Assert.False(Get<AudioSource>("Menu Music").isPlaying);
        Do("tap Sound");
        Assert.Equal(0, Get<UIStateToggleBtn>("Sound").state);
        Assert.True(Get<AudioSource>("Menu Music").isPlaying);

        // The third tap mutes again before the game starts, so the game's sounds must respect the
        // saved toggle.
        Do("tap Sound", "tap Start", "wait 0.1");
        GameObject banana = Spawned("Banana(Clone)");
        Meet(banana);
        // Zero lives ends the run, so the wait below checks that no sound started during the death
        // sequence.
        GameBehv.lives = 0;
        Do("wait 1");
        Assert.Equal(1, GameBehv.bananaCount);
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<AudioSource>() != null && o.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MenuControllerMovesTheCursorAndActivates()
    {
        Begin();
        ToMenu();
        Do("pad connect pro");
        Assert.Equal("MOGA Pro detected", Get<SpriteText>("Debug Label").Text);
        Do("wait 0.3");
        Assert.True(Shown("MOGA Start Normal"));
        Assert.True(Shown("Press A"));

        // The axis goes to 1 and back to 0, and the cursor moves exactly one step. Only the change
        // counts, not holding the stick.
        Do("pad axis 1 1", "pad axis 1 0");
        Assert.True(Shown("MOGA Apps Normal"));
        Assert.False(Shown("MOGA Start Normal"));

        string pressed = Do("pad key 96 down");
        Assert.Contains("OpenURL http://www.store.example/store.htm", pressed);
        Assert.True(Shown("MOGA Apps Pressed"));
        // Holding the key down does not repeat the action.
        Assert.DoesNotContain("OpenURL", Do("wait 0.2"));
        Do("pad key 96 up", "pad disconnect");
        Assert.Equal("Lost MOGA Connection", Get<SpriteText>("Debug Label").Text);
        Assert.False(Shown("MOGA Apps Normal") || Shown("MOGA Apps Pressed") || Shown("Press A"));
    }

    [Fact]
    public void MenuAdsOnlyWhenOnline()
    {
        Begin("network wifi");
        ToMenu();
        string online = Do("wait 1.2");
        Assert.Contains("AdMob banner at top", online);
        Assert.Contains("AdMob interstitial received", online);
        Assert.True(Get<AdController>("AdmobAdAgent").recievedIAd);

        Begin();
        ToMenu();
        string offline = Do("wait 1.2");
        Assert.DoesNotContain("AdMob", offline);
        Assert.False(Get<AdController>("AdmobAdAgent").recievedIAd);
    }

    [Fact]
    public void ConceptArtShowsTitleCreditsThenEveryPicture()
    {
        Begin();
        ToMenu();
        Do("tap Extras", "wait 0.1");
        Assert.Equal("concept title", Get<MeshRenderer>("Concept Title").material.mainTexture.name);
        Do("wait 3");
        Assert.Equal("credits", Get<MeshRenderer>("Concept Title").material.mainTexture.name);
        string shown = Do("wait 3", "show");
        Assert.Null(Find("Concept Title"));
        // The pictures are laid out 200 units apart along x, all at z 75.
        for (int i = 1; i <= 3; i++) Assert.Contains("picplane pos=(" + (i - 1) * 200 + ".0,0.0,75.0) renderer=on texture=concept art " + i, shown);
        Assert.Equal(0, Get<UIScrollList>("Scroll List").scrolledTo);
        Assert.Contains("loaded Menu Scene", Do("tap Back", "wait 0.1"));
    }

    [Fact]
    public void TouchDragMovesTheShipOnAndroidAndInTheEditor()
    {
        foreach (string platform in new[] { "android", "editor" })
        {
            Begin("platform " + platform);
            ToGame();
            Vector3 start = Ship.transform.position;
            Do("touch 640 360", "touch 840 360");
            // A 200 pixel drag across a 1280 pixel width is 200 / 1280 * 2 of the camera's half
            // width. 177.78 is orthographicSize 100 times 16:9, so the ship moves about 55.6
            // units, following the finger exactly.
            Assert.Equal(start.x + 200f / 1280 * 2 * 177.78f, Ship.transform.position.x, 1);
            Assert.Equal(start.y, Ship.transform.position.y, 1);
            Do("touch 640 0", "touch 640 -400");
            // Dragging far below the screen stops the ship at 0.925 of the half height, -92.5.
            Assert.Equal(-0.925f * 100, Ship.transform.position.y, 1);
            Do("release", "touch 100 100", "touch 1300 100");
            // Dragging past the right edge stops the ship at 0.9 of the half width, about 160.
            Assert.Equal(0.9f * 177.78f, Ship.transform.position.x, 1);
            Do("release");
        }
    }

    [Fact]
    public void ScoreTicksEveryTenthOfASecond()
    {
        Begin();
        ToGame();
        Ship.collider.enabled = false;
        int before = GameBehv.score;
        Do("wait 1");
        // Each tick adds 11 in the first phase. One second gives nine or ten ticks depending on
        // frame timing, and never a partial amount.
        Assert.InRange(GameBehv.score - before, 9 * 11, 10 * 11);
        Assert.Equal(0, (GameBehv.score - before) % 11);
        GameBehv.score = 1234560;
        Do("wait 0.2");
        // The label uses the N0 format, so thousands get separators.
        Assert.Equal(GameBehv.score.ToString("N0"), Get<SpriteText>("Score Label").Text);
        Assert.StartsWith("1,234,", Get<SpriteText>("Score Label").Text);
    }

    [Fact]
    public void PhaseBannerAdvancesThePhase()
    {
        Begin();
        ToGame();
        Ship.collider.enabled = false;
        // The phase changes between 20.8 s and 21 s of play.
        Do("wait 20.8");
        Assert.Equal(1, GameBehv.currentPhase);
        Assert.False(Shown("Phase2"));
        Do("wait 0.2");
        Assert.Equal(2, GameBehv.currentPhase);
        Assert.True(Shown("Phase2"));
        Assert.True(Get<AudioSource>("Phase2 SFX").isPlaying);
        // The ship's texture offset moves to 0.5 for the second phase.
        Assert.Equal(0.5f, Ship.renderer.material.mainTextureOffset.x, 2);
        float y = Find("Phase2").transform.position.y;
        Do("wait 0.5");
        Assert.True(Find("Phase2").transform.position.y > y);
        Assert.True(Find("Phase2").renderer.material.color.a < 0.6f);
        Do("wait 0.6");
        Assert.Null(Find("Phase2"));
        int before = GameBehv.score;
        Do("wait 0.1");
        // In the second phase each tick is worth 21.
        Assert.Equal(21, GameBehv.score - before);
    }

    [Fact]
    public void HazardsSpawnFlyAndLeave()
    {
        Begin();
        ToGame();
        Ship.collider.enabled = false;
        Do("wait 29");
        var clones = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToList();
        foreach (string kind in new[] { "Banana", "Asteroid", "CometUp", "CometDown" }) Assert.Contains(clones, o => o.name == kind + "(Clone)");
        var x = clones.ToDictionary(o => o, o => o.transform.position.x);
        Do("wait 0.1");
        // Clones destroyed during the wait are skipped; every one left has moved left.
        foreach (var o in clones.Where(Engine.objects.Contains)) Assert.True(o.transform.position.x < x[o]);
        for (int i = 0; i < 300; i++)
        {
            Engine.Frame();
            // Over 300 frames no hazard lives past x = -250, so they are removed once they leave.
            Assert.DoesNotContain(Engine.objects, o => o.name.EndsWith("(Clone)") && o.transform.position.x < -250);
        }
        // The background tiles stay within this range, so they are recycled rather than drifting
        // away.
        Assert.All(new[] { 0, 1, 2 }, i => Assert.InRange(Find("Background" + i).transform.position.x, -312f, 625f));
    }

    [Fact]
    public void BananaPickupCountsAndDoublesTheReward()
    {
        Begin();
        ToGame();
        int before = GameBehv.score;
        // A large negative pointTimer keeps the tick from adding score, so only pickup points are
        // counted.
        GameBehv.pointTimer = -100;
        GameObject banana = Spawned("Banana(Clone)");
        Meet(banana);
        Assert.Equal(1, GameBehv.bananaCount);
        // The first banana is worth 100 and the second 200, 300 in total.
        Assert.Equal(100, GameBehv.score - before);
        Assert.True(Get<AudioSource>("Pickup SFX").isPlaying);
        Assert.DoesNotContain(banana, Engine.objects);
        Do("wait 0.1");
        Assert.Equal("1", Get<SpriteText>("Banana Label").Text);
        Meet(Spawned("Banana(Clone)"));
        Assert.Equal(300, GameBehv.score - before);
    }

    [Fact]
    public void ObstacleHitCostsOneLifeWithBlinkingInvincibility()
    {
        Begin();
        ToGame();
        Meet(Spawned("Asteroid(Clone)"));
        Assert.Equal(2, GameBehv.lives);
        Assert.True(Get<AudioSource>("Hit SFX").isPlaying && Get<AudioSource>("Nyet SFX").isPlaying);
        bool blinked = false;
        // The ship blinks within six frames of the hit.
        for (int i = 0; i < 6; i++) { Engine.Frame(); blinked |= !Ship.renderer.enabled; }
        Assert.True(blinked);
        GameObject cluster = Find("Asteroid Cluster");
        // The invincibility after a hit outlasts 40 contacts but not 50.
        for (int i = 0; i < 40; i++) Meet(cluster);
        Assert.Equal(2, GameBehv.lives);
        for (int i = 0; i < 10; i++) Meet(cluster);
        Assert.Equal(1, GameBehv.lives);
        Assert.True(Get<AudioSource>("Warn SFX").isPlaying);
        bool lit = false;
        for (int i = 0; i < 6; i++) { Engine.Frame(); lit |= Shown("Warning Light"); }
        Assert.True(lit);
    }

    [Fact]
    public void PowerupEveryTwentyFiveBananas()
    {
        Begin();
        ToGame();
        GameBehv.bananaCount = 24;
        GameBehv.pointTimer = -100;
        int before = GameBehv.score;
        Meet(Spawned("Banana(Clone)"));
        Engine.Frame();
        Assert.NotNull(Find("Powerup(Clone)"));
        Assert.True(Get<AudioSource>("Powerup SFX").isPlaying);
        Assert.Equal(3, GameBehv.lives);
        // The gain from the 25th banana is its reward plus the powerup's 50000. The lives go back
        // up to 3.
        Assert.Equal(102400 + 50000, GameBehv.score - before);
        Assert.True(GameBehv.powerUp);

        Do("wait 0.5");
        // With the tick held back, half a second under the powerup adds nothing more.
        Assert.Equal(102400 + 50000, GameBehv.score - before);
        GameBehv.bananaCount = 49;
        GameBehv.lives = 2;
        // The 50th banana grants a powerup again and refills a missing life.
        Meet(Spawned("Banana(Clone)"));
        Engine.Frame();
        Assert.Equal(3, GameBehv.lives);
    }

    [Fact]
    public void DeathLoadsGameOverAfterTheInterstitial()
    {
        Begin();
        ToGame();
        GameBehv.lives = 1;
        Meet(Spawned("Asteroid(Clone)"));
        Assert.Equal(0, GameBehv.lives);
        Do("wait 0.1");
        Assert.True(Shown("Warning Light"));
        Assert.False(Get<AudioSource>("Game Music").isPlaying);
        Assert.DoesNotContain("loaded Gameover Scene", Do("wait 2.1"));
        // This reads Engine's private coroutine list. Exactly one routine owned by GameBehv runs
        // during the death delay, so the death sequence never starts twice.
        var running = (System.Collections.IEnumerable)typeof(Engine).GetField("coroutines", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.Single(running.Cast<object>(), c => c.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c) is GameBehv);
        Assert.Contains("loaded Gameover Scene", Do("wait 0.2"));

        Begin("network wifi");
        ToMenu();
        Do("wait 1.2", "tap Start", "wait 0.1");
        GameBehv.lives = 0;
        Do("wait 2");
        Assert.Contains("AdMob interstitial shown", Do("wait 0.05"));
        // Time is frozen while the interstitial is on screen.
        Assert.Equal(0f, Time.timeScale);
        string closed = Do("wait 0.2");
        // The scene only loads after the interstitial closes, and time runs again afterwards.
        Assert.True(closed.IndexOf("AdMob interstitial closed") < closed.IndexOf("loaded Gameover Scene"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ControllerMovesAndPausesTheShip()
    {
        Begin();
        ToGame();
        Ship.collider.enabled = false;
        float x = Ship.transform.position.x;
        Do("pad connect pro", "pad axis 0 1");
        // One frame at full stick moves the ship 3.5 units.
        Assert.Equal(x + 3.5f, Ship.transform.position.x, 2);
        Do("wait 3");
        Assert.Equal(0.9f * 177.78f, Ship.transform.position.x, 1);
        Do("pad axis 0 0", "pad key 108 down", "pad key 108 up");
        Assert.True(Shown("Pause Label"));
        Assert.False(Get<AudioSource>("Game Music").isPlaying);
        Assert.Equal(0f, Time.timeScale);
        float timer = GameBehv.timer;
        Do("wait 1");
        // The game timer does not advance while paused.
        Assert.Equal(timer, GameBehv.timer);
        Do("pad key 108 down", "pad key 108 up");
        Assert.False(Shown("Pause Label"));
        Assert.True(Get<AudioSource>("Game Music").isPlaying);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GameOverShowsResultsAndSignsIn()
    {
        Begin();
        ToGameover(600000, 60, 3);
        Assert.Equal("60", Get<SpriteText>("Banana Label").Text);
        Assert.Equal("600,000", Get<SpriteText>("Score Label").Text);
        Assert.Equal("3", Get<SpriteText>("Phase Label").Text);
        // Offline the rank stays blank, and neither the leaderboard nor the trophy button can be
        // tapped.
        Assert.Equal("", Get<SpriteText>("Rank Label").Text);
        Assert.Equal(3, Get<UIButton>("Leaderboard").state);
        Assert.False(Find("Trophy").collider.enabled);

        Begin("network wifi");
        // One rival at 100 on the board means 600000 ranks first.
        PlayGameServices.leaderboards["CgkIrYDw_oALEAIQCg"] = new System.Collections.Generic.Dictionary<string, long> { { "rival", 100 } };
        ToGameover(600000, 60, 3);
        Assert.Equal("1", Get<SpriteText>("Rank Label").Text);
        Assert.Equal(0, Get<UIButton>("Leaderboard").state);
        Assert.Equal(0, Get<UIButton>("Trophy").state);
        Assert.True(Find("Leaderboard").collider.enabled && Find("Trophy").collider.enabled);
        Assert.Equal("top left", AdmobAdAgent.bannerPosition);
        var unlocked = PlayGameServices.getAllAchievementMetadata().Where(a => a.state == GPGAchievementMetadata.Unlocked).Select(a => a.name);
        // 60 bananas and 600000 points unlock just these two achievements, and in this order.
        Assert.Equal(new[] { "50 bananas", "500,000 points" }, unlocked);
    }

    [Fact]
    public void MenuButtonResetsTheRun()
    {
        Begin();
        ToGameover(5000, 7, 2);
        Assert.Contains("loaded Menu Scene", Do("tap Menu", "wait 0.1"));
        Do("tap Start", "wait 0.05");
        Assert.Equal(1, GameBehv.currentPhase);
        Assert.Equal(3, GameBehv.lives);
        Assert.Equal("0", Get<SpriteText>("Banana Label").Text);
        // Within 0.05 s of a fresh start at most one tick has been added.
        Assert.InRange(GameBehv.score, 0, 11);
    }

    [Fact]
    public void LeaderboardAndAchievementsScreens()
    {
        Begin("network wifi");
        ToGameover(600000, 60, 3);
        string board = Do("tap Leaderboard");
        Assert.Contains("Leaderboard CgkIrYDw_oALEAIQCg", board);
        Assert.Contains("1. local-player 600000", board);
        string trophies = Do("tap Trophy");
        Assert.Contains("50 bananas: unlocked", trophies);
        Assert.Contains("75 bananas: revealed", trophies);
    }

    [Fact]
    public void SharePostsTheScoreOnlyOnline()
    {
        Begin("network wifi");
        ToGameover(4321, 3, 1);
        string shared = Do("tap Share", "wait 0.2");
        Assert.Contains("Facebook feed post:", shared);
        Assert.Contains("I just got 4321 points", shared);

        Begin();
        ToGameover(4321, 3, 1);
        Assert.DoesNotContain("Facebook feed post:", Do("tap Share", "wait 0.2"));
    }

    [Fact]
    public void GooglePlayButtonOpensTheStorePage()
    {
        Begin();
        ToGameover(0, 0, 1);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?", Do("tap GooglePlay"));
    }

    [Fact]
    public void GameOverControllerHighlightsAndActivates()
    {
        Begin();
        ToGameover(100, 1, 1);
        Do("pad connect pocket");
        Assert.Equal("MOGA Pocket detected", Get<SpriteText>("Debug Label").Text);
        Do("wait 0.3");
        Assert.True(Shown("MOGA FB Menu Normal"));
        Assert.False(Shown("MOGA FB Menu Pressed"));
        Do("pad axis 1 1", "pad axis 1 0");
        Assert.True(Shown("MOGA Score Menu Normal"));
        Assert.False(Shown("MOGA Score Menu Pressed"));
        Assert.Contains("Leaderboard CgkIrYDw_oALEAIQCg", Do("pad key 109 down"));
        Assert.True(Shown("MOGA Score Menu Pressed"));
        Assert.False(Shown("MOGA Score Menu Normal"));
        Assert.DoesNotContain("Leaderboard", Do("wait 0.2"));
    }

    [Fact]
    public void HighScoreFileRoundTrip()
    {
        Begin();
        ScoresXML.bAudioEnabled = true;
        ScoresXML.CreateNewScoresFile();
        ScoresXML.ReadAllScoreElements();
        // A new file holds ten entries, with id 0, name "Player" and score 0 for each.
        Assert.Equal(new[] { "0", "Player", "0" }, new[] { ScoresXML.p[0].id, ScoresXML.p[0].name, ScoresXML.p[9].score.ToString() });
        ScoresXML.p[2].name = "Kim";
        ScoresXML.p[2].score = 4200;
        // The audio flag is saved with the scores. Setting it back to true before reading shows
        // that the read restores the saved value.
        ScoresXML.bAudioEnabled = false;
        ScoresXML.CreateEdittedScoresFile();
        ScoresXML.bAudioEnabled = true;
        ScoresXML.ReadAllScoreElements();
        Assert.Equal("Kim", ScoresXML.p[2].name);
        Assert.Equal(4200, ScoresXML.p[2].score);
        Assert.False(ScoresXML.bAudioEnabled);
        string file = System.IO.File.ReadAllText(ScoreFile());
        Assert.Contains("<Score>4200</Score>", file);
        Assert.Contains("<Enabled>False</Enabled>", file);
    }

    [Fact]
    public void DecorationsSpinAndFly()
    {
        Begin();
        ToMenu();
        Transform rock = Find("Large Asteroid").transform;
        Vector3 place = rock.position;
        Quaternion turn = rock.rotation;
        Do("wait 1");
        // Comparing the one-decimal text ignores float noise, so the menu rock is shown to stay in
        // place while it turns.
        Assert.Equal(place.ToString(), rock.position.ToString());
        Assert.NotEqual(turn.z, rock.rotation.z);

        Do("tap Start", "wait 0.1");
        Ship.collider.enabled = false;
        GameObject cluster = Find("Asteroid Cluster");
        float x = cluster.transform.position.x;
        Do("wait 0.5");
        Assert.True(cluster.transform.position.x < x);
        Do("wait 10");
        // The cluster has left and been removed within about ten seconds.
        Assert.DoesNotContain(cluster, Engine.objects);
    }
}
