/*
 * xUnit tests that drive the Game scene the way Main does. The constructor, which xUnit runs
 * before each test, rebuilds the scene through Game.Build and steps once so that every Start
 * method has run. Each test then clicks the enemy, calls button methods directly or advances time
 * with Game.Wait, and checks fields of GameManager, Enemy and the buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        SceneManager.builders["Game"] = Game.Build;
        SceneManager.LoadScene("Game");
        Engine.Step(0.1f);
    }

    /// <summary>
    /// Steps once after the click so that objects it spawned have started before the assertions.
    /// </summary>
    static void Click()
    {
        Engine.Click(Object.FindObjectOfType<Enemy>().gameObject);
        Engine.Step(0.1f);
    }

    [Fact]
    public void ClickingHurtsTheEnemyAndAKillPaysAndBringsTheNext()
    {
        var enemy = Object.FindObjectOfType<Enemy>();
        float hp = enemy.enemyHp;
        Click();
        Assert.Equal(hp - Game.gm.playerDamage, enemy.enemyHp);
        Assert.Equal(enemy.enemyHp, Game.gm.enemySlider.value);
        Assert.Single(Object.FindObjectsOfType<ElectroBall>());
        Assert.Contains("SetHeroAttack", Object.FindObjectOfType<Hero>().GetComponent<Animator>().triggers);

        Game.gm.playerDamage = 1000;
        Click();
        // A hit on the already dead enemy; the checks below expect one payout and one kill only.
        enemy.EnemyBeingAttacked(5);
        Assert.True(enemy == null);
        Assert.Equal((enemy.goldDrop, 1), (Game.gm.playerGold, Game.gm.defeatedEnemy));
        // The killed enemy is gone, and exactly one replacement is active.
        Assert.Single(Object.FindObjectsOfType<Enemy>());
    }

    [Fact]
    public void AFourthClickWhileThreeBoltsFlyDoesNoDamage()
    {
        Game.gm.playerDamage = 1;
        var enemy = Object.FindObjectOfType<Enemy>();
        for (int i = 0; i < 3; i++) Click();
        // Health is read after three clicks, so the fourth must leave it unchanged and, after a
        // second of waiting, the fifth costs exactly 1.
        float hp = enemy.enemyHp;
        Click();
        Assert.Equal(hp, enemy.enemyHp);
        Game.Wait(1);
        Click();
        Assert.Equal(hp - 1, enemy.enemyHp);
    }

    [Fact]
    public void TheDamageUpgradeNeedsGoldAndGetsDearer()
    {
        var gm = Game.gm;
        int damage = gm.playerDamage;
        float cost = Game.attack.goldCost;
        Game.attack.AttackAdd();
        // Without gold nothing changes, not even the cost.
        Assert.Equal((damage, 0, cost), (gm.playerDamage, gm.playerGold, Game.attack.goldCost));

        gm.playerGold = 100;
        Game.attack.AttackAdd();
        // With the scene's values: damage 10 + 5 = 15, gold 100 − 20 = 80, then cost 20 × 1.25 =
        // 25.
        Assert.Equal((damage + (int)Game.attack.damageAdd, 100 - (int)cost), (gm.playerDamage, gm.playerGold));
        Assert.Equal(cost * 1.25f, Game.attack.goldCost);
    }

    [Fact]
    public void ABoughtTeammateShootsTheEnemy()
    {
        Game.gm.playerGold = 100;
        int cost = (int)Game.team.goldCost;
        Game.team.SpawnTeam();
        Assert.Equal(100 - cost, Game.gm.playerGold);
        Assert.Single(Object.FindObjectsOfType<Teammate>());

        var enemy = Object.FindObjectOfType<Enemy>();
        float hp = enemy.enemyHp;
        Game.Wait(4);
        Assert.True(enemy.enemyHp < hp);
    }

    [Fact]
    public void BuyingTimeAddsTenSeconds()
    {
        Game.gm.playerGold = 100;
        int cost = (int)Game.time.goldCost, time = Game.gm.time;
        Game.time.AddTime();
        Assert.Equal((100 - cost, time + 10), (Game.gm.playerGold, Game.gm.time));
    }

    [Fact]
    public void TheCountdownEndsTheGameWithTheKillCount()
    {
        var gm = Game.gm;
        int time = gm.time;
        Game.Wait(1.5f);
        Assert.Equal($"Осталось времени: {time - 1}", gm.timeText.text);

        gm.defeatedEnemy = 2;
        Game.Wait(30);
        Assert.True(gm.gameOverPanel.activeSelf);
        Assert.Equal("Счётчик убитых врагов: 2", gm.enemyScoreText.text);
        // With timeScale 0 the stub's clock stands still, so the countdown stops, as the next
        // check shows.
        Assert.Equal(0, Time.timeScale);
        time = gm.time;
        Game.Wait(2);
        Assert.Equal(time, gm.time);
    }

    [Fact]
    public void RestartStartsOverAndExitQuits()
    {
        Game.gm.playerGold = 50;
        Game.gm.playerDamage = 50;
        Game.Wait(30);
        Game.attack.Restart();
        Engine.Step(0.1f);
        // Gold and damage go back to the values Build sets, and the panel is hidden again.
        Assert.Equal((0, 10, 29, false), (Game.gm.playerGold, Game.gm.playerDamage, Game.gm.time, Game.gm.gameOverPanel.activeSelf));

        Game.attack.Exit();
        Assert.True(Application.quit);
    }
}
