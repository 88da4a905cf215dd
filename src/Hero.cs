/*
 * Fires a visual bolt when the enemy is clicked, with at most three bolts alive. The bolt count is
 * GameManager's recount from its last Update.
 */
using UnityEngine;

public class Hero : MonoBehaviour
{
    public GameObject electroBallPrefab;
    public Transform electroBallSpawnPoint;
    private GameManager gm;
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }
    void Update()
    {
       
    }
    public void Attack()
    {
        if (gm.electroBallCount < 3)
        {
            GameObject electroBall = Instantiate(electroBallPrefab);
            electroBall.transform.position = electroBallSpawnPoint.position;
            GetComponent<Animator>().SetTrigger("SetHeroAttack");
        }
    }
}
