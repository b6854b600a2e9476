// The game's start: plays Unity's part for the level scene LD_GameJam on the stand-in in stubs/.
// It builds the scene's objects as a load of the scene would, runs the frame loop at 60 frames a
// second with a fixed input, and reports the contacts that Unity's physics would.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    // Built inactive, so that its fields are set, as the inspector would, before its Awake.
    static GameObject Inactive(string name, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.SetActive(false);
        return obj;
    }

    static GameObject Prefab(string name, string tag)
    {
        var prefab = new GameObject(name) { tag = tag, isPrefab = true };
        prefab.AddComponent<Bullet>();
        prefab.AddComponent<Rigidbody2D>();
        return prefab;
    }

    static Transform Point(string name, float x, float y)
    {
        var point = new GameObject(name).transform;
        point.position = new Vector3(x, y, 0f);
        return point;
    }

    static T Part<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static IntReference Counter() => ScriptableObject.CreateInstance<IntReference>();

    static void Contact(GameObject a, GameObject b)
    {
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
        b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
    }

    static void Main()
    {
        SceneManager.LoadScene("LD_GameJam");

        var audio = Inactive("AudioManager", "AudioManager");
        var manager = audio.AddComponent<AudioManager>();
        var music = audio.AddComponent<AudioSource>();
        Engine.SetField(manager, "musicSource", music);
        Engine.SetField(manager, "SfxSource", audio.AddComponent<AudioSource>());
        foreach (var clip in typeof(AudioManager).GetFields())
            clip.SetValue(manager, new AudioClip { name = clip.Name });
        audio.SetActive(true);

        IntReference kills = Counter(), fireflies = Counter(), relics = Counter(), deaths = Counter(), score = Counter();
        var inputLocked = ScriptableObject.CreateInstance<BoolReference>();

        var ground = new GameObject("Ground") { layer = LayerMask.NameToLayer("Ground") };
        ground.transform.position = new Vector3(0f, -1f, 0f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(100f, 1f);

        var player = Inactive("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        var animator = player.AddComponent<Animator>();
        var playerCollider = player.AddComponent<BoxCollider2D>();
        var move = player.AddComponent<Deplacement>();
        move.moveSpeed = 150f;
        move.JumpForce = 50;
        move.rb = body;
        move.PlayerAnimator = animator;
        move._Highscore = score;
        move.Monstrestuees = kills;
        move.Reliques = relics;
        move.Lucioles = fireflies;
        move.nbMorts = deaths;
        move._HighscoreSave = Counter();
        move.MonstrestueesSave = Counter();
        move.ReliquesSave = Counter();
        move.LuciolesSave = Counter();
        move.nbMortsSave = Counter();
        move.MonstresMorts = Part<TextMeshProUGUI>("MonstresMorts");
        move._Lucioles = Part<TextMeshProUGUI>("Lucioles");
        move._relique = Part<TextMeshProUGUI>("Reliques");
        move.inputLocked = inputLocked;
        var shoot = player.AddComponent<Shoot>();
        shoot.speed = 8;
        shoot.toto = Point("toto", 0.8f, 0f);
        shoot.totoGros = Point("totoGros", 1f, 0f);
        shoot.totoLeft = Point("totoLeft", -0.8f, 0f);
        shoot.totoGrosLeft = Point("totoGrosLeft", -1f, 0f);
        shoot.balle = Prefab("balle", "bullet");
        shoot.balleGrosse = Prefab("balleGrosse", "bigbullet");
        shoot.PlayerAnimator = animator;
        shoot.Image1 = new GameObject("Image1");
        shoot.Image2 = new GameObject("Image2");
        shoot.Image3 = new GameObject("Image3");
        var respawn = player.AddComponent<Respawn>();
        respawn.threshold = -10f;
        respawn.affiVie1 = new GameObject("Vie1");
        respawn.affiVie2 = new GameObject("Vie2");
        respawn.affiVie3 = new GameObject("Vie3");
        respawn.PlayerAnimator = animator;
        respawn.inputLocked = inputLocked;
        respawn.nbMorts = deaths;
        player.SetActive(true);

        var menu = Inactive("Pause");
        var pause = menu.AddComponent<Pause>();
        pause.pause_menu = new GameObject("PauseMenu");
        pause.StopSounds = new GameObject("StopSounds");
        pause.GoSounds = new GameObject("GoSounds");
        pause.Play = Part<Button>("Continuer");
        pause.StopSound = Part<Button>("StopSound");
        pause.GoSound = Part<Button>("GoSound");
        pause.Quitter = Part<Button>("Quitter");
        pause.MusiqueDeFond = music;
        pause.Niveau = "Menu";
        menu.AddComponent<Musique>().musique_fond = music;
        menu.SetActive(true);

        var firefly = Inactive("Luciole");
        firefly.transform.position = new Vector3(2.5f, 0.8f, 0f);
        firefly.AddComponent<Lucioles>()._Lucioles = fireflies;
        firefly.SetActive(true);

        var relic = Inactive("Relique");
        relic.transform.position = new Vector3(5.5f, 1.8f, 0f);
        relic.AddComponent<Relique>()._Relique = relics;
        relic.SetActive(true);

        var enemy = Inactive("AIBasicFly", "enemy");
        enemy.transform.position = new Vector3(8f, 0.5f, 0f);
        var fly = enemy.AddComponent<AIBasicFly>();
        fly.detectZone = enemy.AddComponent<BoxCollider2D>();
        fly.detectZone.isTrigger = true;
        fly.posShoot = Point("posShoot", 7.5f, 0.5f);
        fly.balle = Prefab("balleE", "bulletE");
        fly.Monstretuee = kills;
        enemy.SetActive(true);

        // Walk right, jump (with no gravity in the stand-in, the player keeps rising), scroll to the
        // next shot, fire, pause and continue; the contacts come when the objects would meet.
        Input.SetAxis("Horizontal", 1f);
        for (int frame = 1; frame <= 300; frame++)
        {
            switch (frame)
            {
                case 5: Input.PressKey(KeyCode.Space); break;
                case 10: enemy.SendMessage("OnTriggerEnter2D", playerCollider); break;
                case 30: Input.mouseScrollDelta = Vector2.up; break;
                case 40: Input.PressKey(KeyCode.Mouse0); break;
                case 50: firefly.SendMessage("OnTriggerEnter2D", playerCollider); break;
                case 110: relic.SendMessage("OnTriggerEnter2D", playerCollider); break;
                case 155: Contact(player, GameObject.FindGameObjectWithTag("bulletE")); break;
                case 158: Contact(enemy, GameObject.FindGameObjectWithTag("bigbullet")); break;
                case 180: Input.SetAxis("Horizontal", 0f); break;
                case 200: Input.PressKey(KeyCode.Escape); break;
                case 260: pause.Play.onClick.Invoke(); break;
            }
            Engine.Frame(1f / 60f);
            if (frame % 60 == 0)
                Console.WriteLine($"{frame / 60} s: player at {player.transform.position}, lives {respawn.lifes}, "
                    + $"kills {move.MonstresMorts.text}, fireflies {move._Lucioles.text}, relics {move._relique.text}, "
                    + $"score {score.value}, shot {shoot.orderShoot}, paused {pause.pause_menu.activeSelf}");
        }
    }
}
