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
        // Damage is skipped once three bolts exist, so rapid clicks past the bolt limit do
        // nothing.
        if (gm.electroBallCount < 3)
            EnemyBeingAttacked(gm.playerDamage);
    }
    public void EnemyBeingAttacked(float damage)
    {
        // A dead enemy stays until the frame ends; a later hit must not count or pay again.
        if (enemyHp <= 0) return;
        animation.SetTrigger("SetDamage");
        enemyHp -= damage;
        gm.enemySlider.value = enemyHp;
        if (enemyHp <= 0)
        {
            gm.defeatedEnemy += 1;
            gm.GoldDropFromEnemy(goldDrop);
            Destroy(gameObject);
        }
    }
}
