/*
 * Moves a projectile along its own forward axis while CanMove is set. BulletTrig starts it with an
 * optional launch sound and trail, and 1.5 seconds later it returns to the position captured at
 * Start and deactivates. BulletReset can also be called directly to end the flight early.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour 
{
    public bool CanMove;
    public float speed = 8.0f;
    public BikeFSM player_ref;
    public GameObject trailL;
    public AudioClip blastSound;
    public AudioClip LaunchSound;
    public GameObject VehicleExploreEffect;

    Transform myTransform;
    Vector3 offSetPos = Vector3.zero;
    void Start()
    {
        myTransform = transform;
        offSetPos = myTransform.position;
    }
    void Update()
    {
        // Skips movement while the game is paused with a zero time scale.
        if (Time.timeScale != 0)
        {
            if (CanMove)
            {
                myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
            }
        }
    }

    public void BulletTrig()
    {
        if (LaunchSound)
            AudioSource.PlayClipAtPoint(LaunchSound, transform.position, 0.7f);
        CanMove = true;
        if(trailL)
            trailL.SetActive(true);
        StartCoroutine(BulletLife());
    }
    IEnumerator BulletLife()
    {
        yield return new WaitForSeconds(1.5f);
        if (trailL)
            trailL.SetActive(false);
        BulletReset();
    }
    public void BulletReset()
    {
        
        CanMove = false;

        // Moved back before deactivation, so the next BulletTrig starts from the spawn point.
        myTransform.position = offSetPos;
        gameObject.SetActive(false);
        if (trailL)
            trailL.SetActive(false);
    }
}
