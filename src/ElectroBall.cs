/*
 * Moves a bolt toward an Enemy and removes it once within 0.2 units. It deals no damage, because
 * the click handler in Enemy applies damage at once.
 */
using UnityEngine;

public class ElectroBall : MonoBehaviour
{
    private Enemy enemy;
    [SerializeField] private float speed;
    void Start()
    {
        enemy = FindObjectOfType<Enemy>();
    }
    void Update()
    {
        if (enemy != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, enemy.transform.position, speed * Time.deltaTime);
            if (Vector2.Distance(transform.position, enemy.transform.position) < 0.2f)
            {
                Destroy(gameObject);
            }
        }
        else if (enemy == null)
        {
            // A destroyed Enemy compares equal to null, so the bolt waits and then targets the
            // next enemy that spawns.
            enemy = FindObjectOfType<Enemy>();
        }
    }
}
