/*
 * Spawns a bullet at the ally's position every 2 seconds, starting 2 seconds after Start, because
 * ShootBullet schedules itself again each time.
 */
using UnityEngine;

public class Teammate : MonoBehaviour
{
    public GameObject bulletPrefab;
    void Start()
    {
        Invoke("ShootBullet", 2);
    }
   
    void Update()
    {
        
    }
    void ShootBullet()
    {
        GameObject bullet = Instantiate(bulletPrefab);
        bullet.transform.position = gameObject.transform.position;
        Invoke("ShootBullet", 2);
    }
}
