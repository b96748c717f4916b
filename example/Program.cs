// The engine's part for the stand-ins in stubs/: builds the two scenes in code, runs frames and turns
// typed commands into clicks, key presses, button presses and contacts (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps the loaded scene's objects in static fields so Command and Status can reach them; each
/// field is set only by its own scene's Build method, so fields of the other scene still point at
/// objects that have left Engine.scene.
/// </summary>
public static class Program
{
    /// <summary>
    /// 0 is the shop and any other index builds the play scene; Command and Status branch on it.
    /// </summary>
    public static int scene;
    /// <summary>
    /// Keyed by the name given to Press, so a later Press with the same name replaces the entry;
    /// Command looks a button up by the second word of 'press'.
    /// </summary>
    public static Dictionary<string, (Button button, Action press)> buttons = new Dictionary<string, (Button, Action)>();
    /// <summary>
    /// Each Animator made through Animate in the current scene, in creation order, which is the
    /// order Status lists their triggers in.
    /// </summary>
    public static List<Animator> animators = new List<Animator>();
    public static gamemanagergun gun;
    public static newmanager manager;
    public static Gamemanager weapon;
    public static Admanager ads;
    public static cubened zone;
    public static kasa kasa;
    public static batreload track;
    /// <summary>
    /// The other side of the contacts Command sends: bat for hits, cube for the 'cube' command.
    /// </summary>
    public static Collider bat, cube;
    /// <summary>
    /// Set in BuildPlay before the pool is built, because Bomb copies this reference into each
    /// bomb.
    /// </summary>
    public static Text highscore;

    /// <summary>
    /// Runs one frame after loading the shop so Start runs on its scripts, then answers each input
    /// line until input ends.
    /// </summary>
    public static void Main()
    {
        Load(0);
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
    }

    /// <summary>
    /// The request is cleared before unloading so the loop in Command that calls Load stops unless
    /// a script asks again; the registries are emptied so nothing of the old scene stays reachable.
    /// </summary>
    public static void Load(int index)
    {
        scene = index;
        SceneManager.requested = -1;
        Engine.Unload();
        buttons.Clear();
        animators.Clear();
        if (index == 0)
            BuildShop();
        else
            BuildPlay();
    }

    public static void BuildShop()
    {
        gun = Make("camera", 0, 2, -44).AddComponent<gamemanagergun>();
        gun.katana1 = Label("katana1");
        gun.baseball1 = Label("baseball1");
        gun.free = Label("free");
        gun.getweapon = Label("getweapon");
        ads = Make("ads").AddComponent<Admanager>();
        Press("left", gun.gotoleft);
        Press("right", gun.gotoright);
        // but1 and startbut receive their Button objects; left and right are only registered.
        gun.but1 = Press("ad", ads.Showads);
        gun.startbut = Press("start", gun.GotofirstScene);
    }

    public static void BuildPlay()
    {
        // The bat tag, Collider, script, Animator and AudioSource all sit on this one object, so
        // hits, clicks and swishes all land on it.
        GameObject weaponObject = Make("weapon", 0, 2, 0);
        weaponObject.tag = "bat";
        bat = weaponObject.AddComponent<Collider>();
        weapon = weaponObject.AddComponent<Gamemanager>();
        weapon.anim = Animate(weaponObject);
        weapon.swish = weaponObject.AddComponent<AudioSource>();
        weapon.katana = Make("katana");
        weapon.baseball = Make("baseball");
        zone = Make("zone").AddComponent<cubened>();
        GameObject cubeObject = Make("cube");
        cubeObject.tag = "cube";
        cube = cubeObject.AddComponent<Collider>();
        kasa = Make("kasa").AddComponent<kasa>();
        track = Make("track").AddComponent<batreload>();
        // Four pieces 18 apart along x: i = 0, 1, 2, 3 gives x -22, -4, 14, 32, all at the same y
        // and z.
        track.array = Enumerable.Range(0, 4).Select(i => Make("piece", -22 + 18 * i, 1.583f, -8.4579f)).ToArray();

        manager = Make("manager").AddComponent<newmanager>();
        manager.scoretext = Label("score");
        manager.scoretext.text = "0";
        manager.combotxt = Label("combo");
        manager.scoreanim = Animate(manager.scoretext.gameObject);
        manager.cam = Animate(Make("camera"));
        manager.but = Press("start", manager.ButtonStart);
        manager.startbut = Animate(manager.but.gameObject);
        highscore = Label("highscore");
        Animator gameover = Animate(Make("gameover"));
        GameObject explosion = Make("explosion"), brokenvase = Make("brokenvase");

        // Every pooled object starts at x 100, past the x 50 cut-off of Track, so none counts
        // until it moves in.
        manager.array = new GameObject[30];
        for (int i = 0; i < 30; i++)
        {
            GameObject o = manager.array[i] = Make("pool" + i, 100, 4, 10);
            o.AddComponent<Collider>();
            // Index 4 is the one product; 0, 10 and 20 become bombs; the other 26 are tagged vases
            // that share one broken-vase object.
            if (i == 4)
                o.AddComponent<marketproductgo>();
            else if (i % 10 == 0)
                Bomb(o, gameover, explosion);
            else
            {
                o.tag = "vazo";
                o.AddComponent<vazo1>().vazo1pref = brokenvase;
            }
        }
        // A bomb outside the pool, so Track, which reads only manager.array, never counts it.
        Bomb(Make("bomb", 1000, 4, 10), gameover, explosion);

        ads = Make("ads").AddComponent<Admanager>();
        Press("ad", ads.Showads);
        Press("restart", manager.EndStart);
        Press("shop", manager.gotoshop);
    }

    /// <summary>
    /// Every bomb shares the same high-score text, game-over animator and explosion object.
    /// </summary>
    static void Bomb(GameObject o, Animator gameover, GameObject explosion)
    {
        bombmesh bomb = o.AddComponent<bombmesh>();
        bomb.highscore = highscore;
        bomb.gameoveranim = gameover;
        bomb.bombpref = explosion;
    }

    /// <summary>
    /// The GameObject constructor adds each object to Engine.scene, so Unload removes it.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static Text Label(string name) => Make(name).AddComponent<Text>();

    static Animator Animate(GameObject o)
    {
        Animator animator = o.AddComponent<Animator>();
        animators.Add(animator);
        return animator;
    }

    /// <summary>
    /// Command calls the registered action itself; nothing clicks the Button.
    /// </summary>
    static Button Press(string name, Action press)
    {
        Button button = Make(name).AddComponent<Button>();
        buttons[name] = (button, press);
        return button;
    }

    /// <summary>Runs one command and its frames; returns what it has to say and the status line.</summary>
    public static string Command(string line)
    {
        // Words after the second are ignored; an empty line ends as 'unknown command' yet still
        // runs one frame.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string what = words.Length > 0 ? words[0] : "";
        string arg = words.Length > 1 ? words[1] : "";
        string said = null;
        int frames = 1;
        // Seconds become frames at the frame time: 0.7 / 0.02 = 35 frames, 0.02 gives 1, and under
        // 0.01 rounds to 0 and is raised to 1; an unparsable number falls through to 'unknown
        // command'.
        if (what == "wait" && float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
            frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
        else if (what == "click")
            Input.click = true;
        else if (what == "key" && Enum.TryParse(arg, out KeyCode key))
            Input.keys.Add(key);
        else if (what == "press" && buttons.TryGetValue(arg, out var b))
        {
            // A press counts only when the button's object is active and it is interactable;
            // otherwise the action is skipped.
            if (b.button.gameObject.activeInHierarchy && b.button.interactable)
                b.press();
            else
                said = arg + " is not shown";
        }
        else if (scene == 1 && what == "hit" && arg == "kasa")
            kasa.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = bat });
        else if (scene == 1 && (what == "zone" || what == "cube" || what == "hit"))
        {
            // zone and cube both take the first tracked vase, while hit takes the first tracked
            // object of the named kind; an unknown kind tracks nothing.
            GameObject target = Track(what == "hit" ? arg : "vase").FirstOrDefault();
            if (target == null)
                said = "nothing to " + line.Trim();
            else if (what == "zone")
                zone.gameObject.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
            else
                target.SendMessage("OnTriggerEnter", what == "cube" ? cube : bat);
        }
        else if (scene == 1 && what == "drop")
            weapon.transform.position = new Vector3(0, 0.5f, 0);
        else
            said = "unknown command: " + line;

        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            // The weapon is put back after each frame, so only the first frame sees it at y 0.5.
            if (scene == 1 && what == "drop")
                weapon.transform.position = new Vector3(0, 2, 0);
            // A requested scene is loaded at once and given its own frame, so its Start methods
            // run before the next command; a request made in that frame loads again.
            while (SceneManager.requested >= 0)
            {
                Load(SceneManager.requested);
                Engine.Frame();
            }
        }
        return (said == null ? "" : said + "\n") + Status();
    }

    /// <summary>The pooled objects of that kind (vase, bomb, product) that are active with x at most 50.</summary>
    public static IEnumerable<GameObject> Track(string kind) => manager.array.Where(o => o.activeInHierarchy && o.transform.position.x <= 50
        && kind switch
        {
            "vase" => o.GetComponent<vazo1>() != null,
            "bomb" => o.GetComponent<bombmesh>() != null,
            "product" => o.GetComponent<marketproductgo>() != null,
            _ => false
        });

    /// <summary>
    /// Names of the parts that are on an active object and enabled, in the given order; a hidden
    /// part drops out, as in 'baseball1 free getweapon'.
    /// </summary>
    static string Shown(params Behaviour[] parts) =>
        string.Join(" ", parts.Where(p => p.gameObject.activeInHierarchy && p.enabled).Select(p => p.gameObject.name));

    public static string Status()
    {
        // The shop line reads the static weapon index, where 0 is katana and anything else
        // baseball.
        if (scene == 0)
            return $"shop | weapon {(gamemanagergun.index == 0 ? "katana" : "baseball")} | shown {Shown(gun.katana1, gun.baseball1, gun.free, gun.getweapon)}"
                + $" | buttons {Shown(buttons.Values.Select(b => b.button).ToArray())} | camera {gun.transform.position}";
        // The play line reports 'none' when neither weapon object is active and 'hidden' when the
        // score text is disabled; each animator's triggers are sorted so the line does not depend
        // on set order.
        return $"play | weapon {(weapon.katana.activeSelf ? "katana" : weapon.baseball.activeSelf ? "baseball" : "none")}"
            + $" | score {(manager.scoretext.enabled ? manager.scoretext.text : "hidden")} | combo \"{manager.combotxt.text}\" | high score {highscore.text}"
            + $" | triggers {string.Join(" ", animators.Select(a => a.gameObject.name + ":" + string.Join(",", a.triggers.OrderBy(t => t))))}"
            + $" | swish {weapon.swish.plays} | track vases {Track("vase").Count()} bombs {Track("bomb").Count()} products {Track("product").Count()}";
    }
}
