// The start: plays the engine's part that Unity plays on a device. It builds scene 0 and then
// scene 2 from the game's real classes, presses the buttons a player would, delivers the contacts
// the physics engine would, and prints what the scripts computed.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int difficulty = 1;   // the difficulty button pressed on the menu
    static int playerSelect = 0; // the saved character: 0 is the fire knight

    static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.SetActive(false); // a scene sets public fields before its objects wake
        if (parent) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Text NewText() => new GameObject("Text").AddComponent<Text>();

    static gameMaster GameController()
    {
        var gm = Make("GameController", "GameController").AddComponent<gameMaster>();
        gm.currentScoreT = NewText(); gm.InputText = NewText(); gm.HScore = NewText(); gm.overallScore = NewText(); gm.deathsText = NewText();
        gm.gameObject.SetActive(true);
        return gm;
    }

    static void Main()
    {
        Engine.Reset(0);
        PlayerPrefs.SetInt("HighScore", 350); PlayerPrefs.SetInt("Xp", 900); PlayerPrefs.SetInt("DeathCount", 2);
        PlayerPrefs.SetInt("PlayerSelect", playerSelect);

        // Scene 0: the main menu.
        gameMaster menu = GameController();
        var buttons = Make("Buttons").AddComponent<changeScreen>();
        buttons.gameObject.SetActive(true);
        Engine.Run(3);
        Console.WriteLine($"Menu: {menu.HScore.text} | {menu.overallScore.text} | {menu.deathsText.text}");
        buttons.changeDifficultyTo(difficulty);
        buttons.changeToScene(2);
        Engine.Run(1);
        Console.WriteLine($"Difficulty {PlayerPrefs.GetInt("DiffSelect")} chosen, scene {Application.loadedLevel} loaded");

        // Scene 2: floor, player, one earth enemy with its bar, and the door to scene 3.
        gameMaster gm = GameController();
        var floor = Make("floor", y: -0.5f).AddComponent<BoxCollider2D>();
        floor.size = new Vector2(30, 1);
        floor.gameObject.SetActive(true);

        GameObject p = Make("Player", "Player", y: 0.5f);
        p.layer = LayerMask.NameToLayer("player");
        var body = p.AddComponent<Rigidbody2D>();
        p.AddComponent<Animator>(); p.AddComponent<AudioSource>();
        var playerCol = p.AddComponent<BoxCollider2D>();
        Make("tag_ground", parent: p.transform, y: -0.6f).SetActive(true);
        GameObject swing = Make("attackTrigger", parent: p.transform, x: 0.5f);
        var trigger = swing.AddComponent<BoxCollider2D>();
        trigger.isTrigger = true;
        swing.AddComponent<attackTrigger>();
        swing.SetActive(true);
        var player = p.AddComponent<Player>();
        player.playerMask = 1 << floor.gameObject.layer;
        var melee = p.AddComponent<playerMeleeAttack>();
        melee.attackTrigger = trigger;
        p.AddComponent<healthBar>().HText = NewText();
        p.GetComponent<healthBar>().content = new GameObject("Fill").AddComponent<Image>();
        p.SetActive(true);

        GameObject e = Make("Enemy", "Enemy", x: 1, y: 0.4f);
        e.layer = LayerMask.NameToLayer("enemy");
        e.AddComponent<Rigidbody2D>(); e.AddComponent<SpriteRenderer>(); e.AddComponent<AudioSource>(); e.AddComponent<Animation>();
        var enemyCol = e.AddComponent<BoxCollider2D>();
        var enemy = e.AddComponent<Enemy>();
        enemy.enemyType = 1;
        enemy.enemyMask = 1;
        enemy.DeathParticle = Engine.Prefab("DeathParticle");
        enemy.deathSound = AudioClip.Create("death", 500, 1, 1000, false);
        var bar = Make("HealthBar", parent: e.transform).AddComponent<enemyHealth>();
        bar.content = new GameObject("Fill").AddComponent<Image>();
        bar.gameObject.SetActive(true);
        e.SetActive(true);

        GameObject d = Make("Door", x: 6);
        d.AddComponent<BoxCollider2D>().isTrigger = true;
        d.AddComponent<door>().LevelToLoad = 3;
        d.SetActive(true);

        // The player's buttons: move right, jump, then hold attack.
        player.StartMoving(1);
        Engine.Run(10);
        Console.WriteLine($"Moving: speed {body.velocity.x}, facing {(player.lookLeft ? "left" : "right")}");
        player.Jump();
        Console.WriteLine($"Jump: vertical speed {body.velocity.y}, air jump ready {player.canDoubleJump}");
        Engine.Touch(enemyCol, playerCol);
        Engine.Run(1);
        Console.WriteLine($"Hit by the enemy: player health {player.currentHealth} of {player.maxHealth}, bar shows {p.GetComponent<healthBar>().HText.text}");
        melee.startAttack(1);
        bool open = false;
        for (int i = 0; i < 60 && enemy.curHealth > 0; i++)
        {
            Engine.Run(1);
            if (trigger.enabled && !open)
            {
                Engine.Touch(trigger, enemyCol); // the swing reaches the enemy
                Console.WriteLine($"Swing at frame {i}: enemy health {enemy.curHealth}");
            }
            open = trigger.enabled;
        }
        melee.startAttack(0);
        Engine.Run(30);
        Console.WriteLine($"Enemy {(enemy ? "still there" : "gone")}, bar {bar.content.fillAmount}: XP {gm.xp}, score {gm.currentScore}");

        Engine.Touch(playerCol, d.GetComponent<BoxCollider2D>());
        Engine.Run(20);
        Console.WriteLine($"Door: scene {Application.loadedLevel} loaded, saved Xp {PlayerPrefs.GetInt("Xp")}, " +
                          $"CurrentScore {PlayerPrefs.GetInt("CurrentScore")}, CurrentHealth {PlayerPrefs.GetInt("CurrentHealth")}");
    }
}
