/*
 * Moves an ally bullet toward an Enemy at speed units per second. Within 0.2 units, the bullet
 * applies its damage and destroys itself.
 */
using UnityEngine;

public class TeamBullets : MonoBehaviour
{
    Enemy enemy;
    public float speed;
    Teammate teammate; 
    public GameObject bulletPrefab;
    public float damage;
    void Start()
    {
        enemy = FindObjectOfType<Enemy>();
        teammate = FindObjectOfType<Teammate>();
    }
    void Update()
    {
        if (enemy != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, enemy.transform.position, speed * Time.deltaTime);
            if (Vector2.Distance(transform.position, enemy.transform.position) < 0.2f)
            {
                enemy.EnemyBeingAttacked(damage);
                Destroy(gameObject);
            }
        }
        else if (enemy == null)
        {
            // A destroyed Enemy compares equal to null, so the bullet waits and then targets the
            // next enemy that spawns.
            enemy = FindObjectOfType<Enemy>();
        }
    }
}
