/*
 * Builds the menu (build index 0) and game (index 1) scenes from engine objects wired to the
 * game's scripts. It also turns the host's text commands into touches, keys, collisions, button
 * clicks or waits. SceneManager.LoadScene calls the builders stored by Register, and each builder
 * fills the static fields that Play and Screen read later. In the menu, game is left null so
 * Screen can tell the two scenes apart. Play applies one event, steps the frames and returns
 * Screen's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part: the scenes as the editor would build them, and the host's events.
public static class Scenes
{
    /// <summary>
    /// Keyed by the button object itself, so each scene load adds entries for its new buttons. Play
    /// first finds a button by name among the live active objects, then looks it up here.
    /// </summary>
    static readonly Dictionary<GameObject, Action> buttons = new();
    static startbottoncontro menu;
    static playercontroll game;

    public static void Register() => SceneManager.scenes = new Action[] { Menu, Game };

    static GameObject New(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// AddComponent sends Awake at once, so fields set on the result afterwards are seen only from
    /// Start on, which runs at the next Frame.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component, new() =>
        New(name, parent, tag).AddComponent<T>();

    static void Menu()
    {
        game = null;
        var music = New("music");
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<remind>();
        menu = Add<startbottoncontro>("canvas");
        // The help panel starts hidden. Play can find the close button under it only while the
        // panel is shown, since Find skips objects whose parents are inactive.
        menu.gam = New("help panel", menu.transform, active: false);
        buttons[New("start", menu.transform)] = menu.startGame;
        buttons[New("help", menu.transform)] = menu.show;
        buttons[New("close", menu.gam.transform)] = menu.close;
    }

    static void Game()
    {
        foreach (var tag in new[] { "playerget", "playerhurt", "playerjump" })
            Add<AudioSource>("sound", New(tag, null, tag).transform);
        var player = New("Player", null, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        // The spawn point is the only object tagged groundPlace; the segments' groundPlace objects
        // keep the default tag.
        New("spawn", player.transform, "groundPlace").transform.localPosition = new Vector3(30, 0, 0);
        var legs = Add<jiocontroll>("allbody", player.transform, "allbody");
        Add<Animator>("body", legs.transform, "playerbody");
        legs.jiosPlace = Enumerable.Range(0, 6).Select(i => New("jiosPlace", legs.transform).transform).ToArray();
        legs.jios = new GameObject[6];
        // Once marked as a prefab, the leg template is skipped by Find and Frame and serves only
        // as a source to copy.
        legs.jioGameobject = Engine.Prefab(Add<Animator>("jio").gameObject);

        game = Add<playercontroll>("playercontroll", null, "playercontroll");
        game.player = player;
        game.wing = New("wing", player.transform, active: false);
        game.bomo = New("bomo", player.transform, active: false);
        game.cloth = New("cloth", player.transform, active: false);
        // Tagged so that Play's horn command can find it, but hidden, so that command fails until
        // the horn is shown.
        game.jiao = New("jiao", player.transform, "jiao", false);
        game.jiao.AddComponent<BoxCollider2D>();
        game.normalcolor = new Color(1, 1, 1, 1);
        game.losedcolor = new Color(0.3f, 0.3f, 0.3f, 1);
        var canvas = New("canvas").transform;
        game.gmover2 = New("game panel", canvas);
        game.scoreText = Add<Text>("score", game.gmover2.transform);
        game.bloodPictures = Enumerable.Range(0, 5).Select(i => Add<Image>("blood", game.gmover2.transform)).ToArray();
        // Hidden until game over, which also hides the restart button under it from Play.
        game.gmover = New("game over panel", canvas, active: false);
        game.nowscore = Add<Text>("nowscore", game.gmover.transform);
        game.highscore = Add<Text>("highscore", game.gmover.transform);
        game.getnewhighscore = New("new high score", game.gmover.transform, active: false);
        buttons[New("restart", game.gmover.transform)] = game.restart;

        var ground = New("ground", null, "ground");
        var groundList = new GameObject[2];
        // Both segments get the same array before it is filled, so once the loop ends each
        // groundPlace sees both prefabs. Copies clone the array but keep those prefab references.
        for (int i = 0; i < groundList.Length; i++) groundList[i] = Segment("segment" + i, groundList);
        GameObject.Instantiate(groundList[0], new Vector3(), new Quaternion()).transform.parent = ground.transform;
    }

    static GameObject Segment(string name, GameObject[] groundList)
    {
        var segment = New(name).transform;
        Add<groundPlace>("groundPlace", segment).groundList = groundList;
        Add<isground>("floor", segment);
        Add<getJio>("leg", segment);
        Add<getJio>("spike", segment).flag = 1;
        var food = Add<geishuxing>("geishuxing", segment);
        food.pi = food.gameObject.AddComponent<SpriteRenderer>();
        food.pictures = new[] { new Sprite(), new Sprite() };
        Add<getwing>("getwing", segment);
        Add<getbomo>("getbomo", segment);
        Add<getcloth>("getcloth", segment);
        Add<geijiao>("geijiao", segment);
        Add<wolf>("wolf", Add<Animator>("wolfbody", segment).transform);
        var cloud = Add<BoxCollider2D>("skycloud", segment);
        cloud.enabled = false;
        cloud.gameObject.AddComponent<skycloud>();
        return Engine.Prefab(segment.gameObject);
    }

    // One host event, then the frames after it; returns what the screen shows.
    public static string Play(string line)
    {
        // The added space makes Split give two parts: "touch" becomes "touch " and splits into
        // touch and an empty name, while "enter spike" gives enter and spike.
        var words = (line.Trim() + " ").Split(' ', 2);
        var (word, name) = (words[0], words[1].Trim());
        var frames = 1;
        switch (word)
        {
            case "touch": Input.touchCount = 1; break;
            case "release": Input.touchCount = 0; break;
            case "key":
                if (!Enum.TryParse(name, out KeyCode key)) return "no key " + name;
                // The key is down for one frame only, because Frame clears keysDown at its end.
                Input.keysDown.Add(key);
                break;
            case "enter":
            case "horn":
            case "land":
                // For "enter spike" the Player is the other object and the newest active spike is
                // the target. For horn, the horn object replaces the Player, and land targets
                // floor whatever name is given.
                var other = GameObject.FindGameObjectWithTag(word == "horn" ? "jiao" : "Player");
                var target = GameObject.Find(word == "land" ? "floor" : name);
                if (other == null || target == null) return "nothing to touch: " + (other == null ? word : name);
                if (word == "land") target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
                else target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                break;
            // A number that fails to parse leaves frames at 0, so no frame is stepped.
            case "wait": int.TryParse(name, out frames); break;
            default:
                var button = GameObject.Find(word);
                if (button == null || !buttons.TryGetValue(button, out var click)) return "no button " + word;
                click();
                break;
        }
        for (; frames > 0; frames--) Engine.Frame();
        return Screen();
    }

    public static string Screen()
    {
        if (game == null) return "menu, help " + (menu.gam.activeSelf ? "shown" : "hidden");
        var velocity = game.player.GetComponent<Rigidbody2D>().velocity;
        var blood = game.bloodPictures.Where(image => image.gameObject.activeSelf)
            .Select(image => image.color.Equals(game.losedcolor) ? "○" : "●");
        var shown = new[] { game.wing, game.bomo, game.cloth, game.jiao }.Where(g => g.activeSelf).Select(g => g.name);
        var screen = $"{game.scoreText.text} blood {string.Concat(blood)} legs {game.player.GetComponentInChildren<jiocontroll>().jiosNum}"
            + $" speed {game.movespeed} velocity ({velocity.x}, {velocity.y}) jumps {game.jumpNum}"
            + $" scale {GameObject.FindGameObjectWithTag("allbody").transform.localScale.x} {string.Join(" ", shown)}";
        if (game.gmover.activeSelf)
            screen += $"\n{game.nowscore.text} {game.highscore.text}" + (game.getnewhighscore.activeSelf ? " new high score!" : "");
        return screen;
    }
}
