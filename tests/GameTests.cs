/*
 * Drives the game scene through Scenes.Play's text events and checks the player controller, legs,
 * blood, score and ground against expected numbers. The constructor rebuilds the game before each
 * test. The static helpers look objects up by tag or name on each use, so they reach the objects
 * of the current scene. Engine objects, Input and PlayerPrefs are static, so a test must reset any
 * of them it relies on, as the high-score test does.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that the tests run one at a time on the engine's static state.
public class GameTests
{
    /// <summary>
    /// Reloading index 1 gives a fresh game. The release event clears a touch left by an earlier
    /// test and steps one frame, so each script has run Start before the test body.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        SceneManager.LoadScene(1);
        Scenes.Play("release");
    }

    static playercontroll Game => GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>();
    static jiocontroll Legs => Game.player.GetComponentInChildren<jiocontroll>();
    static Vector2 Velocity => Game.player.GetComponent<Rigidbody2D>().velocity;
    static float Scale => GameObject.FindGameObjectWithTag("allbody").transform.localScale.x;
    static string GameOver => Game.nowscore.text + " " + Game.highscore.text;
    /// <summary>
    /// Counts only shown hearts in the normal colour; lost and hidden ones do not count.
    /// </summary>
    static int Blood => Game.bloodPictures.Count(image => image.gameObject.activeSelf && image.color.Equals(Game.normalcolor));

    static void Play(params string[] events)
    {
        foreach (var e in events) Scenes.Play(e);
    }

    [Fact]
    public void MenuHelpShowsAndClosesAndStartLoadsTheGame()
    {
        SceneManager.LoadScene(0);
        var help = GameObject.Find("canvas").GetComponent<startbottoncontro>().gam;
        Play("help");
        Assert.True(help.activeSelf);
        // Close must come while help is shown, since its button is found only then. Start then
        // loads the game with its two starting legs.
        Play("close", "start");
        Assert.False(help.activeSelf);
        Assert.Equal(2, Legs.jiosNum);
    }

    [Fact]
    public void MusicLivesOnAcrossSceneLoads()
    {
        SceneManager.LoadScene(0);
        var music = GameObject.Find("music");
        Play("start");
        Assert.Same(music, GameObject.Find("music"));
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void PlayerRunsAtMovespeedUnderTheScore()
    {
        Play("key S");
        Assert.Equal(13, Velocity.x);
        Assert.Equal("分数：0", Game.scoreText.text);
    }

    [Fact]
    public void TouchJumpsOncePerTouchAndLandingGivesJumpsBack()
    {
        // The first leg slot is filled by Start during the constructor's frame.
        var leg = Legs.jios[0].GetComponent<Animator>();
        Play("touch");
        Assert.Equal(5, Velocity.y);
        Assert.True(GameObject.FindGameObjectWithTag("playerjump").GetComponentInChildren<AudioSource>().isPlaying);
        Assert.True(leg.GetBool("jump"));
        Play("land", "touch");
        Assert.Equal(1, Game.jumpNum);
        Assert.False(leg.GetBool("jump"));
        Play("release", "touch");
        Assert.Equal(0, Game.jumpNum);
    }

    [Fact]
    public void LegsComeAndGoAndSetTheSpeed()
    {
        Play("enter leg");
        // The expected speeds follow 10 plus the leg count: 3 legs give 13, 1 gives 11 and 2 give
        // 12.
        Assert.Equal((3, 13f), (Legs.jiosNum, Game.movespeed));
        Play("enter spike", "key A");
        Assert.Equal((1, 11f), (Legs.jiosNum, Game.movespeed));
        Play("key S");
        Assert.Equal((2, 12f), (Legs.jiosNum, Game.movespeed));
    }

    [Fact]
    public void AtSixLegsOneIsSwappedAndAtNoneBloodIsLost()
    {
        // Four S presses take two legs to six. The fifth, at six, keeps the count and swaps the
        // last leg for a new one.
        Play("key S", "key S", "key S", "key S");
        var sixth = Legs.jios[5];
        Play("key S");
        Assert.Equal((6, 16f), (Legs.jiosNum, Game.movespeed));
        Assert.True(sixth.GetComponent<Animator>().GetBool("lose"));
        Assert.NotSame(sixth, Legs.jios[5]);
        // Six A presses take six legs to none; the seventh, with no legs left, costs blood
        // instead.
        Play("key A", "key A", "key A", "key A", "key A", "key A", "key A");
        Assert.Equal((0, 10f, 2), (Legs.jiosNum, Game.movespeed, Blood));
        Assert.True(GameObject.FindGameObjectWithTag("playerbody").GetComponent<Animator>().GetBool("hurt"));
    }

    [Fact]
    public void BloodRunsOutToGameOverAndOnlyABetterScoreIsKept()
    {
        // PlayerPrefs survive between tests, so the stored high score is reset first.
        PlayerPrefs.SetFloat("high", 0);
        Play("enter geishuxing", "enter wolf", "enter spike");
        Assert.Equal((1, 3), (Blood, Game.bloodPictures.Count(image => image.gameObject.activeSelf)));
        Play("enter spike");
        Assert.True(Game.gmover.activeSelf);
        Assert.Equal("最终得分：10 历史最高：10", GameOver);
        Assert.True(Game.getnewhighscore.activeSelf);
        // After restart, two wolves end the game at score 0, below the kept 10, so the new-high
        // panel stays hidden.
        Play("restart", "enter wolf", "enter wolf");
        Assert.Equal("最终得分：0 历史最高：10", GameOver);
        Assert.False(Game.getnewhighscore.activeSelf);
    }

    [Fact]
    public void WingGivesThreeJumps()
    {
        Play("enter getwing", "touch", "land");
        Assert.True(Game.wing.activeSelf);
        Assert.Equal(3, Game.jumpNum);
    }

    [Fact]
    public void GeishuxingIsFatOrMuscleByItsPicture()
    {
        var food = GameObject.Find("geishuxing").GetComponent<geishuxing>();
        Assert.Same(food.pictures[food.x], food.pi.sprite);
        Play("enter geishuxing");
        Assert.Equal("分数：10", Game.scoreText.text);
        // Starting from speed 12 and scale 1, picture 0 gives 11 and 1.05, and the other picture
        // gives 13 and 0.95.
        Assert.Equal(food.x == 0 ? (11f, 1.05f) : (13f, 0.95f), (Game.movespeed, Scale));
    }

    [Fact]
    public void MuscleShrinksTheBodyNoFurtherThanATenth()
    {
        for (int i = 0; i < 30; i++) Game.getjirou();
        Assert.InRange(Scale, 0.09f, 0.1f);
    }

    [Fact]
    public void BomoMakesTheCloudsOfLaterSegmentsSolid()
    {
        // Taken before entering groundPlace. Afterwards Find returns the next segment's newer
        // cloud, while this one stays disabled.
        var cloud = GameObject.Find("skycloud").GetComponent<BoxCollider2D>();
        Play("enter getbomo", "enter groundPlace");
        Assert.True(Game.bomo.activeSelf);
        Assert.False(cloud.enabled);
        Assert.True(GameObject.Find("skycloud").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void ClothRaisesTheBloodLimitAndHeals()
    {
        Play("enter spike", "enter spike", "enter spike", "enter getcloth");
        Assert.True(Game.cloth.activeSelf);
        Assert.Equal((4, 3), (Game.bloodLimit, Blood));
    }

    [Fact]
    public void ClothStopsAtTheBloodLimitAndHealsNoFurther()
    {
        // Four cloths would raise the limit past five, but it stops at five and blood fills up to
        // it.
        for (int i = 0; i < 4; i++) Game.getcloth();
        Assert.Equal((5, 5), (Game.bloodLimit, Game.nowblood));
    }

    [Fact]
    public void WolfCostsThreeLegsAndTheHornKillsIt()
    {
        Play("enter wolf");
        Assert.Equal((0, 2), (Legs.jiosNum, Blood));
        var wolf = GameObject.Find("wolfbody");
        Play("enter geijiao", "horn wolf");
        Assert.True(wolf.GetComponent<Animator>().GetBool("die"));
        Assert.False(Game.jiao.activeSelf);
        Assert.Same(wolf, GameObject.Find("wolfbody"));
        // 40 frames advance engine time by 0.8 at 0.02 each, after which the wolf body is gone.
        Play("wait 40");
        Assert.Null(GameObject.Find("wolfbody"));
    }

    [Fact]
    public void EnteringASegmentLaysTheNextOnceAndDropsTheOneBefore()
    {
        var first = GameObject.Find("groundPlace");
        // Renamed so that its later removal can be checked by name.
        first.transform.parent.gameObject.name = "first";
        Play("enter groundPlace");
        var next = GameObject.Find("groundPlace");
        // A second entry into the first segment must not lay another segment.
        first.SendMessage("OnTriggerEnter2D", Game.player.GetComponent<Collider2D>());
        Assert.Same(next, GameObject.Find("groundPlace"));
        Assert.Equal(GameObject.FindGameObjectWithTag("ground").transform, next.transform.parent.parent);
        Assert.Equal(GameObject.FindGameObjectWithTag("groundPlace").transform.position.x, next.transform.position.x);
        Assert.Matches("segment[01]", next.transform.parent.gameObject.name);
        Play("enter groundPlace");
        Assert.Null(GameObject.Find("first"));
    }
}
