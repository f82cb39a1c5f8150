/*
 * Spawns bullets one unit in front of the gun on a timer driven by the physics step, and plays a
 * brief firing sound for each. Each bullet is tagged with the playerNumber of the PlayerController
 * three parents up, which later decides who scores.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
	public Transform Bullet;
    public GameObject rifleUse;

    public float ShootCooldown = 0.5f;
    public int ShotsInBurst = 3;
    public float TimeInBetweenBurstShots = 0.25f;

	private float m_timeToShoot;
    private float m_timetoBurst;
    private int shotCount = 0;
	
	void Start ()
    {
		m_timeToShoot = ShootCooldown;
	}

    /// <summary>
    /// Fires ShotsInBurst shots TimeInBetweenBurstShots apart, then waits ShootCooldown.
    /// </summary>
    void FixedUpdate()
    {
        m_timeToShoot -= Time.deltaTime;

        if (m_timeToShoot <= 0)
        {
            m_timetoBurst -= Time.deltaTime;

            if (m_timetoBurst <= 0)
            {
                Shoot();
                shotCount++;
                m_timetoBurst = TimeInBetweenBurstShots;
            }

            // With the defaults, the first shot fires when the cooldown runs out, the second 0.25
            // s later and the third 0.25 s after that. The third shot brings shotCount to 3 and
            // restarts the 0.5 s cooldown.
            if (shotCount == ShotsInBurst)
            {
                m_timeToShoot = ShootCooldown;
                // Zeroing the burst timer lets the first shot of the next burst fire on the first
                // step after the cooldown ends.
                m_timetoBurst = 0;
                shotCount = 0;
            }

        }
    }

    private void Shoot()
    {
        Transform shot = (Transform)Instantiate(this.Bullet, transform.position + transform.forward, transform.rotation);
        PlaySoundClipPlayOnce(rifleUse);
        shot.GetComponent<Bullet>().player = transform.parent.parent.parent.GetComponent<PlayerController>().playerNumber;
    }

    void PlaySoundClipPlayOnce(GameObject go)
    {
        GameObject tempSound = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
        Destroy(tempSound, 0.1f);
    }

}
