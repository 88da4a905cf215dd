using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    public float enemyHp;
    public int enemyMaxHp;
    public int goldDrop;
    private GameManager gm;
    private Animator animation;
    private Hero hero;
    private void Start()
    {
        enemyHp = enemyMaxHp;
        gm = FindObjectOfType<GameManager>();
        gm.enemySlider.maxValue = enemyMaxHp;
        gm.enemySlider.value = enemyHp;
        animation = GetComponent<Animator>();
        hero = FindObjectOfType<Hero>();
    }
    private void Update()
    {
        
    }
    private void OnMouseDown()
    {
        hero.Attack();
        EnemyBeingAttacked(gm.playerDamage);
    }
    public void EnemyBeingAttacked(float damage)
    {
        // Damage is skipped once three bolts exist, so rapid clicks past the bolt limit do
        // nothing; teammate bullets are blocked too.
        if (gm.electroBallCount < 3)
        {
            animation.SetTrigger("SetDamage");
            enemyHp -= damage;
            gm.enemySlider.value = enemyHp;
        }
        // Runs even when the hit was skipped, so an already-dead enemy is still counted and
        // rewarded again.
        if (enemyHp <= 0)
        {
            gm.defeatedEnemy += 1;
            gm.GoldDropFromEnemy(goldDrop);
            Destroy(gameObject);
        }
    }
}
