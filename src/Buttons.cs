/*
 * Handles UI buttons that spend the GameManager's gold on damage, allies and extra time, and that
 * restart or quit. Each purchase compares goldCost to gm.playerGold, takes the gold, then raises
 * goldCost for the next buy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    public float damageAdd;
    /// <summary>
    /// Each purchase raises this button's price, so every Buttons instance keeps its own rising
    /// price.
    /// </summary>
    public float goldCost;
    public Text buttonAddCostText;
    private GameManager gm;
    public GameObject friendPrefab;
    private Hero hero;
    private void Start()
    {
        gm = FindObjectOfType<GameManager>();
        hero = FindObjectOfType<Hero>();
    }
    private void Update()
    {
        buttonAddCostText.text = Mathf.Round(goldCost).ToString();
    }
    public void AttackAdd()
    {
        if(gm.playerGold >= Mathf.Round(goldCost))
        {
            gm.playerDamage += (int)damageAdd;
            gm.playerGold -= (int)Mathf.Round(goldCost);
            // Raises the price by a quarter with no rounding, e.g. 100 becomes 125 then 156.25,
            // which is shown and charged as 156.
            goldCost += goldCost / 4;
        }
    }
    public void SpawnTeam()
    {
        if(gm.playerGold >= goldCost)
        {
            gm.playerGold -= (int)goldCost;
            // Adds an integer fifth, e.g. 50 becomes 60.
            goldCost += ((int)goldCost / 5);
            GameObject friend = Instantiate(friendPrefab);
            friend.transform.position = new Vector2(hero.transform.position.x + Random.Range(-2, 2), hero.transform.position.y + Random.Range(2, 4));
        }
    }
    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }
    public void Exit()
    {
        Application.Quit();
    }
    public void AddTime()
    {
        if (gm.playerGold >= goldCost)
        {
            gm.playerGold -= (int)goldCost;
            goldCost += ((int)goldCost / 4);
            gm.time += 10;
        }
    }
}
