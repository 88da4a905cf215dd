/*
 * Holds the shared game state that the other components read and change: gold, damage, the
 * countdown and the kill score. Start spawns the first enemy and starts a countdown that ticks
 * once per second. Update refreshes the labels and recounts live enemies and bolts, and SpawnEnemy
 * and the three-bolt limit use those counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public int playerHp;
    public int playerGold;
    public int playerDamage;
    public Slider enemySlider;
    public Text goldText;
    public Text damageText;
    public GameObject[] enemies;
    public Transform spawnPoint;
    public GameObject goldPrefab;
    public Text timeText;
    Enemy enemy;
    public int defeatedEnemy;
    public GameObject gameOverPanel;
    public Text enemyScoreText;
    public int time = 30;
    private int enemyCount;
    public int electroBallCount;
    private void Start()
    {
        // Time scale carries over when a scene loads, so without this line a restart after game
        // over would stay frozen.
        Time.timeScale = 1;
        SpawnEnemy();
        InvokeRepeating("TimeLeft", 0f, 1f);
        enemy = FindObjectOfType<Enemy>();
    }
    private void Update()
    {
        goldText.text = $"Золото: {playerGold}";
        damageText.text = $"Урон: {playerDamage}";
        enemyCount = FindObjectsOfType<Enemy>().Length;
        electroBallCount = FindObjectsOfType<ElectroBall>().Length;
    }
    public void GoldDropFromEnemy(int gold)
    {
        GameObject goldDrop = Instantiate(goldPrefab);
        goldDrop.transform.position = spawnPoint.position;
        Destroy(goldDrop, 0.6f);
        playerGold += gold;
        SpawnEnemy();
    }
    public void SpawnEnemy()
    {
        // enemyCount comes from the last Update, so during a kill it still counts the dying enemy;
        // allowing 1 lets a replacement spawn.
        if (enemyCount == 1 || enemyCount == 0)
        {
            int enemyIndex = UnityEngine.Random.Range(0, enemies.Length);
            GameObject enemyClone = Instantiate(enemies[enemyIndex]);
            enemyClone.transform.position = spawnPoint.position;
        }
    }
    void TimeLeft()
    {
        time -= 1;
        if(time <= 0)
        {
            gameOverPanel.SetActive(true);
            timeText.text = $"Осталось времени: {time}";
            enemyScoreText.text = $"Счётчик убитых врагов: {defeatedEnemy}";
            Time.timeScale = 0;
        }
        else
        timeText.text = $"Осталось времени: {time}";
    }
}
