// The level scene LD_GameJam as a load of it would build it: each object built inactive, its
// fields set as the inspector would, then activated, after the AudioManager that their Awake finds.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each object is built inactive and activated only after its fields are set, so its Awake sees
/// them. The five counters are shared by reference: a pickup or a kill raises the same instance the
/// player reads and the tests check.
/// </summary>
public class Level
{
    public readonly IntReference kills = Counter(), fireflies = Counter(), relics = Counter(), deaths = Counter(), score = Counter();
    public readonly BoolReference inputLocked = ScriptableObject.CreateInstance<BoolReference>();
    public readonly AudioSource music;
    public readonly GameObject player, firefly, relic, enemy;
    public readonly Collider2D playerCollider;
    public readonly Deplacement move;
    public readonly Shoot shoot;
    public readonly Respawn respawn;
    public readonly Pause pause;
    public readonly AIBasicFly fly;

    public Level()
    {
        // The scene is loaded before the AudioManager is built, because the tests expect a
        // different track for this level, the boss fight and the menu.
        SceneManager.LoadScene("LD_GameJam");
        music = AudioManager();

        var ground = new GameObject("Ground") { layer = LayerMask.NameToLayer("Ground") };
        ground.transform.position = new Vector3(0f, -1f, 0f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(100f, 1f);

        player = Inactive("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        var animator = player.AddComponent<Animator>();
        playerCollider = player.AddComponent<BoxCollider2D>();
        move = player.AddComponent<Deplacement>();
        move.moveSpeed = 150f;
        move.JumpForce = 50;
        move.rb = body;
        move.PlayerAnimator = animator;
        move._Highscore = score;
        move.Monstrestuees = kills;
        move.Reliques = relics;
        move.Lucioles = fireflies;
        move.nbMorts = deaths;
        // These are separate instances from the live counters above, so writing a save counter
        // leaves the live one unchanged.
        move._HighscoreSave = Counter();
        move.MonstrestueesSave = Counter();
        move.ReliquesSave = Counter();
        move.LuciolesSave = Counter();
        move.nbMortsSave = Counter();
        move.MonstresMorts = Part<TextMeshProUGUI>("MonstresMorts");
        move._Lucioles = Part<TextMeshProUGUI>("Lucioles");
        move._relique = Part<TextMeshProUGUI>("Reliques");
        move.inputLocked = inputLocked;
        shoot = player.AddComponent<Shoot>();
        shoot.speed = 8;
        // Muzzle points sit 0.8 and 1 unit to each side of the origin. They are standalone
        // objects, not children, so they stay where they are when the player moves.
        shoot.toto = Point("toto", 0.8f, 0f);
        shoot.totoGros = Point("totoGros", 1f, 0f);
        shoot.totoLeft = Point("totoLeft", -0.8f, 0f);
        shoot.totoGrosLeft = Point("totoGrosLeft", -1f, 0f);
        // The tags "bullet" and "bigbullet" are the ones the enemy tests use to tell a small shot
        // from a big one.
        shoot.balle = Prefab("balle", "bullet");
        shoot.balleGrosse = Prefab("balleGrosse", "bigbullet");
        shoot.PlayerAnimator = animator;
        shoot.Image1 = new GameObject("Image1");
        shoot.Image2 = new GameObject("Image2");
        shoot.Image3 = new GameObject("Image3");
        respawn = player.AddComponent<Respawn>();
        respawn.threshold = -10f;
        respawn.affiVie1 = new GameObject("Vie1");
        respawn.affiVie2 = new GameObject("Vie2");
        respawn.affiVie3 = new GameObject("Vie3");
        respawn.PlayerAnimator = animator;
        respawn.inputLocked = inputLocked;
        respawn.nbMorts = deaths;
        // Activated only once every component has its fields.
        player.SetActive(true);

        var menu = Inactive("Pause");
        pause = menu.AddComponent<Pause>();
        pause.pause_menu = new GameObject("PauseMenu");
        pause.StopSounds = new GameObject("StopSounds");
        pause.GoSounds = new GameObject("GoSounds");
        pause.Play = Part<Button>("Continuer");
        pause.StopSound = Part<Button>("StopSound");
        pause.GoSound = Part<Button>("GoSound");
        pause.Quitter = Part<Button>("Quitter");
        pause.MusiqueDeFond = music;
        // The scene that Quitter loads; the menu test expects "Menu".
        pause.Niveau = "Menu";
        menu.AddComponent<Musique>().musique_fond = music;
        menu.SetActive(true);

        firefly = Inactive("Luciole");
        firefly.transform.position = new Vector3(2.5f, 0.8f, 0f);
        firefly.AddComponent<Lucioles>()._Lucioles = fireflies;
        firefly.SetActive(true);

        relic = Inactive("Relique");
        relic.transform.position = new Vector3(5.5f, 1.8f, 0f);
        relic.AddComponent<Relique>()._Relique = relics;
        relic.SetActive(true);

        enemy = Inactive("AIBasicFly", "enemy");
        enemy.transform.position = new Vector3(8f, 0.5f, 0f);
        fly = enemy.AddComponent<AIBasicFly>();
        // The trigger sits on the enemy itself, so Level.Enter on the enemy counts as the player
        // entering its zone.
        fly.detectZone = enemy.AddComponent<BoxCollider2D>();
        fly.detectZone.isTrigger = true;
        // Half a unit left of the enemy at (8, 0.5).
        fly.posShoot = Point("posShoot", 7.5f, 0.5f);
        fly.balle = Prefab("balleE", "bulletE");
        fly.Monstretuee = kills;
        enemy.SetActive(true);
    }

    /// <summary>
    /// The object tagged AudioManager with its music and SFX sources and blank clips; returns the
    /// music source.
    /// </summary>
    public static AudioSource AudioManager()
    {
        // Built inactive so that both sources and every clip are in place before its Awake, which
        // runs at SetActive below.
        var audio = Inactive("AudioManager", "AudioManager");
        var manager = audio.AddComponent<AudioManager>();
        var music = audio.AddComponent<AudioSource>();
        // The source fields are set through reflection, by name.
        Engine.SetField(manager, "musicSource", music);
        Engine.SetField(manager, "SfxSource", audio.AddComponent<AudioSource>());
        // GetFields() returns every public field, so each must accept an AudioClip; a field of any
        // other type would make SetValue throw. Each clip is named after its field, which lets the
        // tests tell the track by clip.name, for example "background".
        foreach (var clip in typeof(AudioManager).GetFields())
            clip.SetValue(manager, new AudioClip { name = clip.Name });
        audio.SetActive(true);
        return music;
    }

    /// <summary>
    /// Built inactive, so that its fields are set before its Awake.
    /// </summary>
    public static GameObject Inactive(string name, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.SetActive(false);
        return obj;
    }

    public static GameObject Prefab(string name, string tag)
    {
        // isPrefab keeps the template out of the frame loop and out of FindGameObjectWithTag; only
        // copies made by Instantiate act.
        var prefab = new GameObject(name) { tag = tag, isPrefab = true };
        prefab.AddComponent<Bullet>();
        prefab.AddComponent<Rigidbody2D>();
        return prefab;
    }

    public static Transform Point(string name, float x, float y)
    {
        var point = new GameObject(name).transform;
        point.position = new Vector3(x, y, 0f);
        return point;
    }

    public static T Part<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    public static IntReference Counter() => ScriptableObject.CreateInstance<IntReference>();

    /// <summary>
    /// Reports the other object entering the trigger, as Unity's physics would.
    /// </summary>
    public static void Enter(GameObject trigger, GameObject other) => trigger.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    /// <summary>
    /// Reports a collision to both objects, as Unity's physics would.
    /// </summary>
    public static void Contact(GameObject a, GameObject b)
    {
        // Each side receives a Collision2D that names the other, a first and b second.
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
        b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
    }
}
