// Plays Unity's part: builds the "start" and "gameplay" scenes, runs frames and passes typed taps and animation events.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Loads the start scene, then runs each line read from standard input as one command and
    /// prints the status it returns, until input ends.
    /// </summary>
    public static void Main()
    {
        Load("start");
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    /// <summary>
    /// Application.LoadLevel drops every object not marked by DontDestroyOnLoad and raises
    /// isLoadingLevel. The new scene's objects are then built here by hand, the flag is lowered,
    /// and one 0.02 second frame runs so their components get Awake, Start and a first Update.
    /// </summary>
    public static void Load(string level)
    {
        Application.LoadLevel(level);
        if (level == "start")
        {
            var audio = new GameObject("Audio");
            // While this object is inactive, RunFrame skips its components, so its AudioControl
            // gets no Awake here; the object itself is what menuControl receives as Audio.
            audio.SetActive(false);
            var sounds = audio.AddComponent<AudioControl>();
            sounds._audio = audio.AddComponent<AudioSource>();
            sounds._st = new AudioClip { name = "st" };
            sounds._fn = new AudioClip { name = "fn" };
            sounds._die = new AudioClip { name = "Die" };
            sounds._hit = new AudioClip { name = "hit" };
            sounds._attackHead = new AudioClip { name = "attackHead" };
            sounds._attackLeg = new AudioClip { name = "attackLeg" };
            new GameObject("menu").AddComponent<menuControl>().Audio = audio;
        }
        else
        {
            var background = new GameObject("background").AddComponent<changeBg>();
            background._spr = background.gameObject.AddComponent<SpriteRenderer>();
            background.img = new[] { new Sprite { name = "bg0" }, new Sprite { name = "bg1" }, new Sprite { name = "bg2" } };
            var score = new GameObject("score").AddComponent<ScorePlayControl>();
            score._lb = score.gameObject.AddComponent<UILabel>();
            var over = new GameObject("gameover").AddComponent<GoControl>();
            over.name = new[] { new GameObject("win"), new GameObject("lose") };
            over.name[0].SetActive(false);
            over.name[1].SetActive(false);
            over._score = over.gameObject.AddComponent<UILabel>();
            // The gameover object starts inactive, so GameObject.Find cannot see it and Status
            // prints no win or lose part until it is shown.
            over.gameObject.SetActive(false);
            Fighter(new GameObject("player").AddComponent<PlayerControl>(), 8, -3, 0, score, over);
            // The enemy is turned 180 degrees about y, so its local x axis points toward the
            // player: a move along its own right lowers its world x.
            var enemy = Fighter(new GameObject("enemy").AddComponent<EnemyControl>(), 9, 3, 180, score, over);
            enemy._render = enemy.gameObject.AddComponent<SpriteRenderer>();
            enemy._tabl = new GameObject("table");
        }
        Application.isLoadingLevel = false;
        Application.RunFrame(0.02f);
    }

    // wires what PlayerControl and EnemyControl share, as the Inspector would
    static dynamic Fighter(dynamic fighter, int layer, float x, float turn, ScorePlayControl score, GoControl over)
    {
        // fighter is dynamic so one method can fill the same-named members of both PlayerControl
        // and EnemyControl; a member that either class lacks fails only when this runs.
        GameObject body = fighter.gameObject;
        // The layer sets which bit of a mask finds this body in Physics2D.OverlapCircle: 1 << 9,
        // which is 512, matches only the enemy.
        body.layer = layer;
        body.transform.localPosition = new Vector3(x, 0, 0);
        body.transform.eulerAngles = new Vector3(0, turn, 0);
        body.AddComponent<Collider2D>().radius = 0.5f;
        fighter._ani = body.AddComponent<Animator>();
        // The check points sit one unit ahead along the body's facing: for the enemy at x=3 turned
        // 180 degrees, local (1, -0.3) lands at world (2, -0.3).
        fighter.PosCheckLeg = Child(body, "PosCheckLeg", -0.3f);
        fighter.PosCheckHead = Child(body, "PosCheckHead", 0.3f);
        fighter._hpControl = new GameObject(body.name + "Hp").AddComponent<hpControl>();
        fighter._hpControl._spr = fighter._hpControl.gameObject.AddComponent<UISprite>();
        fighter.hp = 5f;
        fighter._scoreControl = score;
        fighter._GO = over;
        return fighter;
    }

    static Transform Child(GameObject body, string name, float y)
    {
        var child = new GameObject(name).transform;
        child.parent = body.transform;
        child.localPosition = new Vector3(1, y, 0);
        return child;
    }

    /// <summary>
    /// "wait S" runs round(S / 0.02) frames, so "wait 1" runs 50 and "wait 0.06" runs 3; otherwise
    /// the method is sent to the first active object with that name.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length != 2)
            return "say OBJECT METHOD or wait SECONDS";
        if (words[0] == "wait")
            for (int frame = 0; frame < Math.Round(float.Parse(words[1]) / 0.02f); frame++)
                Application.RunFrame(0.02f);
        else if (GameObject.Find(words[0]) is GameObject target)
            target.SendMessage(words[1]);
        else
            Console.WriteLine("no object " + words[0]);
        // A LoadLevel called during the command has only cleared the scene, so the scene is
        // finished here before the status is built.
        if (Application.isLoadingLevel)
            Load(Application.loadedLevelName);
        return Status();
    }

    static string Status()
    {
        var status = "level " + Application.loadedLevelName;
        if (Application.loadedLevelName != "gameplay")
            return status;
        status += Show(GameObject.Find("player").GetComponent<PlayerControl>()) + Show(GameObject.Find("enemy").GetComponent<EnemyControl>())
            + " | score " + GameObject.Find("score").GetComponent<ScorePlayControl>()._lb.text;
        var over = GameObject.Find("gameover")?.GetComponent<GoControl>();
        return over == null ? status : status + $" | {(over.name[0].activeSelf ? "win" : "lose")} {over._score.text}";
    }

    static string Show(dynamic fighter) =>
        $" | {fighter.gameObject.name} {fighter._stt} x={fighter.transform.position.x:0.00} {fighter._ani.state} hp={fighter._hpControl._spr.fillAmount:0.00}";
}
