// The game's start: plays Unity's part for the level scene LD_GameJam on the stand-in in stubs/.
// It builds the scene's objects, runs the frame loop at 60 frames a second with a fixed input,
// and reports the contacts that Unity's physics would.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        var level = new Level();

        // Walk right, jump (with no gravity in the stand-in, the player keeps rising), scroll to the
        // next shot, fire, pause and continue; the contacts come when the objects would meet.
        Input.SetAxis("Horizontal", 1f);
        for (int frame = 1; frame <= 300; frame++)
        {
            switch (frame)
            {
                case 5: Input.PressKey(KeyCode.Space); break;
                case 10: Level.Enter(level.enemy, level.player); break;
                case 30: Input.mouseScrollDelta = Vector2.up; break;
                case 40: Input.PressKey(KeyCode.Mouse0); break;
                case 50: Level.Enter(level.firefly, level.player); break;
                case 110: Level.Enter(level.relic, level.player); break;
                case 155: Level.Contact(level.player, GameObject.FindGameObjectWithTag("bulletE")); break;
                case 158: Level.Contact(level.enemy, GameObject.FindGameObjectWithTag("bigbullet")); break;
                case 180: Input.SetAxis("Horizontal", 0f); break;
                case 200: Input.PressKey(KeyCode.Escape); break;
                case 260: level.pause.Play.onClick.Invoke(); break;
            }
            Engine.Frame(1f / 60f);
            if (frame % 60 == 0)
                Console.WriteLine($"{frame / 60} s: player at {level.player.transform.position}, lives {level.respawn.lifes}, "
                    + $"kills {level.move.MonstresMorts.text}, fireflies {level.move._Lucioles.text}, relics {level.move._relique.text}, "
                    + $"score {level.score.value}, shot {level.shoot.orderShoot}, paused {level.pause.pause_menu.activeSelf}");
        }
    }
}
