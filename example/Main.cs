// The host's part: builds the one scene the scripts expect and turns typed commands into clicks.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the live clones that Build makes, so commands and tests reach the same manager and
/// buttons.
/// </summary>
public static class Game
{
    public static GameManager gm;
    public static Buttons attack, team, time;

    static Transform Point(float x, float y)
    {
        var point = new GameObject().transform;
        point.position = new Vector2(x, y);
        return point;
    }

    /// <summary>
    /// The prefab is never instantiated here, so it stays out of Engine.scene: FindObjectOfType
    /// ignores it and no step runs its methods.
    /// </summary>
    static GameObject EnemyPrefab(int hp, int gold)
    {
        var prefab = new GameObject();
        var enemy = prefab.AddComponent<Enemy>();
        enemy.enemyMaxHp = hp;
        enemy.goldDrop = gold;
        prefab.AddComponent<Animator>();
        return prefab;
    }

    /// <summary>
    /// Returns a clone, so the button is in the scene and gets Start and Update; the memberwise
    /// copy leaves template and clone sharing one Text object.
    /// </summary>
    static Buttons Button(float goldCost)
    {
        var template = new GameObject();
        var button = template.AddComponent<Buttons>();
        button.goldCost = goldCost;
        button.buttonAddCostText = new Text();
        return Object.Instantiate(template).GetComponent<Buttons>();
    }

    /// <summary>
    /// LoadScene runs this after destroying the old scene; the manager, hero and buttons join
    /// Engine.scene in that order, which is also the order their Start methods run on the next
    /// step.
    /// </summary>
    public static void Build()
    {
        var template = new GameObject();
        var manager = template.AddComponent<GameManager>();
        manager.playerDamage = 10;
        manager.enemySlider = new Slider();
        manager.goldText = new Text();
        manager.damageText = new Text();
        manager.timeText = new Text();
        manager.enemyScoreText = new Text();
        manager.spawnPoint = Point(0, 0);
        manager.goldPrefab = new GameObject();
        manager.gameOverPanel = new GameObject();
        manager.gameOverPanel.SetActive(false);
        manager.enemies = new[] { EnemyPrefab(30, 10), EnemyPrefab(50, 15) };
        gm = Object.Instantiate(template).GetComponent<GameManager>();

        template = new GameObject();
        template.transform.position = new Vector2(-4, 0);
        template.AddComponent<Animator>();
        var hero = template.AddComponent<Hero>();
        hero.electroBallPrefab = new GameObject();
        var ball = hero.electroBallPrefab.AddComponent<ElectroBall>();
        // speed is a non-public instance field of ElectroBall, so it is set through reflection.
        typeof(ElectroBall).GetField("speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ball, 8f);
        hero.electroBallSpawnPoint = Point(-4, 0);
        Object.Instantiate(template);

        attack = Button(20);
        attack.damageAdd = 5;
        team = Button(30);
        team.friendPrefab = new GameObject();
        // This object is never instantiated, so it stays out of the scene and only serves as the
        // teammate's bullet template.
        var bullets = new GameObject().AddComponent<TeamBullets>();
        bullets.speed = 5;
        bullets.damage = 5;
        team.friendPrefab.AddComponent<Teammate>().bulletPrefab = bullets.gameObject;
        time = Button(20);
    }

    /// <summary>
    /// Steps 0.1 seconds while any time is left, so partial steps round up: Wait(0.25) steps at
    /// 0.25, 0.15 and 0.05, three steps in all; zero or less steps nothing.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (; seconds > 0; seconds -= 0.1f) Engine.Step(0.1f);
    }

    public static void Main()
    {
        SceneManager.builders["Game"] = Build;
        SceneManager.LoadScene("Game");
        // One step lets every Start method run before the first command arrives.
        Engine.Step(0.1f);
        string line;
        while (!Application.quit && (line = System.Console.ReadLine()) != null)
        {
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "click": Engine.Click(Object.FindObjectOfType<Enemy>().gameObject); break;
                case "attack": attack.AttackAdd(); break;
                case "team": team.SpawnTeam(); break;
                case "time": time.AddTime(); break;
                case "restart": attack.Restart(); break;
                case "exit": attack.Exit(); break;
                case "wait" when words.Length > 1 && float.TryParse(words[1], out float seconds):
                    Wait(seconds);
                    break;
                default:
                    System.Console.WriteLine("commands: click, attack, team, time, restart, exit, wait SECONDS");
                    // Skips the step and the status line, so an unknown command or a wait without
                    // a number does not advance time.
                    continue;
            }
            // Each accepted command, wait included, gets one more 0.1 second step before the
            // status line is read from the UI texts.
            Engine.Step(0.1f);
            var screen = $"{gm.goldText.text} | {gm.damageText.text} | {gm.timeText.text} | HP {gm.enemySlider.value}/{gm.enemySlider.maxValue}"
                + $" | costs {attack.buttonAddCostText.text} {team.buttonAddCostText.text} {time.buttonAddCostText.text}";
            if (gm.gameOverPanel.activeSelf) screen += $" | {gm.enemyScoreText.text}";
            System.Console.WriteLine(screen);
        }
    }
}
