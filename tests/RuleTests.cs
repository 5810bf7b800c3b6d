/*
 * Checks game rules through a scripted harness. Each test first calls Begin and moves into a scene
 * with ToGame, ToMenu or ToGameover. It then either sets game state directly or feeds text
 * commands to Do, steps frames with Engine.Frame, and asserts on scores, flags, texture offsets,
 * scene names and shown widgets.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

// The rules the jobs rest on: rewards, hits and their flags, hazard speeds, achievements, the score file and the
// controller cursors.
public class RuleTests
{
    [Fact]
    public void BananaRewardDoublesUpToTheEleventh()
    {
        Begin();
        ToGame();
        // With nine bananas held, the next three pickups are the tenth, eleventh and twelfth. They
        // are expected to pay 51200, then 102400 twice, so the reward stops doubling after the
        // eleventh.
        GameBehv.bananaCount = 9;
        foreach (int reward in new[] { 51200, 102400, 102400 })
        {
            GameBehv.pointTimer = -100;
            int before = GameBehv.score;
            Meet(Spawned("Banana(Clone)"));
            Assert.Equal(reward, GameBehv.score - before);
        }
    }

    [Fact]
    public void HurtAnimationPlaysAtEveryHitThenIdles()
    {
        Begin();
        ToGame();
        Meet(Spawned("Asteroid(Clone)"));
        Engine.Frame();
        // The first frame after a hit shows the 3/16 texture offset, and one second later it is
        // back at 0. A second hit one second after that shows the offset again and leaves one
        // life.
        Assert.Equal(3f / 16, Ship.renderer.material.mainTextureOffset.x, 3);
        Do("wait 1");
        Assert.Equal(0f, Ship.renderer.material.mainTextureOffset.x, 3);
        Do("wait 1");
        Meet(Spawned("Asteroid(Clone)"));
        Assert.Equal(1, GameBehv.lives);
        Engine.Frame();
        Assert.Equal(3f / 16, Ship.renderer.material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void HitFlagsNeedThirtySecondsBetweenHits()
    {
        Begin();
        ToGame();
        // At 29 seconds since the last hit, a hit leaves steadyNerves false but restarts
        // steadyTimer at the current time. At 30 seconds the flag is set.
        GameBehv.steadyTimer = Time.time - 29;
        GameBehv.Hit();
        Assert.False(GameBehv.steadyNerves);
        Assert.Equal(Time.time, GameBehv.steadyTimer);
        GameBehv.steadyTimer = Time.time - 30;
        GameBehv.Hit();
        Assert.True(GameBehv.steadyNerves);

        // The first hit records the changed banana count (4 to 5) without setting lostInSpace. The
        // next hit, with the count unchanged and 31 seconds elapsed, sets it.
        GameBehv.bananaCount = 5;
        GameBehv.lisTimer = Time.time - 31;
        GameBehv.lisBananaCount = 4;
        GameBehv.Hit();
        Assert.False(GameBehv.lostInSpace);
        Assert.Equal(5, GameBehv.lisBananaCount);
        GameBehv.lisTimer = Time.time - 31;
        GameBehv.Hit();
        Assert.True(GameBehv.lostInSpace);
    }

    [Fact]
    public void LaterHazardsFlyFaster()
    {
        Begin();
        ToGame();
        // The ship's collider is turned off so hazards fly past it instead of hitting it.
        Ship.collider.enabled = false;
        GameObject early = Spawned("Asteroid(Clone)");
        float x = early.transform.position.x;
        Engine.Frame();
        // Dividing by 30 treats one frame as 1/30 s, so this allows 75 to 150 units per second
        // early on and 300 to 350 once the timer passes 100.
        Assert.InRange(x - early.transform.position.x, 75f / 30 - 0.01f, 150f / 30 + 0.01f);
        Engine.objects.FindAll(o => o.name == "Asteroid(Clone)").ForEach(Object.Destroy);
        Engine.Frame();
        GameBehv.timer = 101;
        GameObject late = Spawned("Asteroid(Clone)");
        x = late.transform.position.x;
        Engine.Frame();
        Assert.InRange(x - late.transform.position.x, 300f / 30 - 0.01f, 350f / 30 + 0.01f);
    }

    [Fact]
    public void AchievementThresholdsArePerRun()
    {
        // The run starts with the network available, and the state is set so that losing the last
        // life ends the run with these totals.
        Begin("network wifi");
        ToGame();
        GameBehv.steadyNerves = true;
        GameBehv.score = 1000000;
        GameBehv.bananaCount = 160;
        GameBehv.lives = 0;
        Do("wait 2.5");
        Assert.Equal("Gameover Scene", Engine.sceneName);
        Do("wait 0.2");
        var unlocked = PlayGameServices.getAllAchievementMetadata().Where(a => a.state == GPGAchievementMetadata.Unlocked).Select(a => a.name);
        // Reaching 160 bananas clears the 50, 75 and 150 thresholds, and a score of 1,000,000
        // clears both point thresholds.
        Assert.Equal(new[] { "50 bananas", "75 bananas", "150 bananas", "500,000 points", "1,000,000 points", "Steady nerves" }, unlocked);

        Begin();
        // A second run that ends with the same score and banana count reports no unlocked
        // achievements.
        ToGameover(1000000, 160, 1);
        Assert.DoesNotContain(PlayGameServices.getAllAchievementMetadata(), a => a.state == GPGAchievementMetadata.Unlocked);
    }

    [Fact]
    public void ScoreFileIsCreatedWhenMissingAndReadsAudioAsOnUnlessFalse()
    {
        Begin();
        string file = ScoreFile();
        // Deleting the file makes ReadAllScoreElements create one with ten entries. The in-memory
        // audio flag is left false.
        File.Delete(file);
        ScoresXML.bAudioEnabled = false;
        ScoresXML.ReadAllScoreElements();
        Assert.True(File.Exists(file));
        Assert.Equal("9", ScoresXML.p[9].id);
        Assert.False(ScoresXML.bAudioEnabled);
        // An empty Enabled element reads as audio on; only False turns it off.
        File.WriteAllText(file, File.ReadAllText(file).Replace("<Enabled>False</Enabled>", "<Enabled></Enabled>"));
        ScoresXML.ReadAllScoreElements();
        Assert.True(ScoresXML.bAudioEnabled);
    }

    [Fact]
    public void MenuCursorTogglesSoundAndStopsAtExtras()
    {
        Begin();
        ToMenu();
        // After the pocket pad connects, pushing axis 0 up puts the cursor on Sound, and key 96
        // presses it.
        Do("pad connect pocket", "wait 0.3", "pad axis 0 -1", "pad axis 0 0");
        Assert.True(Shown("MOGA Sound Normal"));
        Do("pad key 96 down", "pad key 96 up");
        Assert.True(Shown("MOGA Sound Pressed"));
        Do("wait 0.4");
        Assert.Equal(1, Get<UIStateToggleBtn>("Sound").state);
        Assert.False(ScoresXML.bAudioEnabled);
        Assert.True(Shown("MOGA Sound Normal"));

        // Moving right and then down reaches Extras. Pressing it loads ConceptMenu, and Back must
        // not log a detection.
        Do("pad axis 0 1", "wait 0.2", "pad axis 0 0", "pad axis 1 1", "wait 1", "pad axis 1 0");
        Assert.True(Shown("MOGA Extras Normal"));
        Assert.Contains("loaded ConceptMenu", Do("pad key 96 down", "pad key 96 up"));
        Assert.DoesNotContain("detected", Do("tap Back", "wait 0.5"));
    }

    [Fact]
    public void GameOverCursorReachesTheMenuButton()
    {
        Begin();
        ToGameover(0, 0, 1);
        // On the game-over screen, the cursor lands on Main Menu and the FB button is never shown.
        Do("pad connect pro", "wait 0.3", "pad axis 0 -1", "pad axis 0 0");
        Assert.True(Shown("MOGA Main Menu Normal"));
        Assert.False(Shown("MOGA FB Menu Normal"));
        Assert.Contains("loaded Menu Scene", Do("pad key 96 down", "pad key 96 up"));
    }

    [Fact]
    public void HeldStartPausesOnce()
    {
        Begin();
        ToGame();
        Ship.collider.enabled = false;
        // Key 108 is held for 0.4 s. The game must stay paused with the label shown instead of
        // toggling back.
        Do("pad connect pro", "pad key 108 down", "wait 0.4");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Pause Label"));
    }
}
