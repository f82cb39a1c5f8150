/*
 * Counts down ShootCooldown seconds while stepping the child LaserMatChanger through textures 0, 1
 * and 2 as a charge-up. It then fires a LaserBeam parented to itself, sets texture 3, shakes the
 * floor camera and restarts the countdown.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
	public Transform LaserBeam;
	public float ShootCooldown = 10;
	private float m_timeToShoot;
	private Transform m_LaserBeam;

	private LaserMatChanger LM;

	void Start () 
	{
		m_timeToShoot = ShootCooldown;
		LM = GetComponentInChildren<LaserMatChanger> ();
	}
	
	void Update () 
	{
		m_timeToShoot -= Time.deltaTime;
		// With ShootCooldown 10, texture 0 shows from 8 s left, texture 1 from 6 s and texture 2
		// from 4 s, and the beam fires at 0.
		if(m_timeToShoot <= 0)
		Shoot ();
		else if(m_timeToShoot <= (ShootCooldown-2)/4 * 2)
		LM.SetTexture (2);
		else if(m_timeToShoot <= (ShootCooldown-2)/4 * 3)
		LM.SetTexture (1);
		else if(m_timeToShoot <= ShootCooldown-2)
		LM.SetTexture (0);
	}
	
	void Shoot()
	{
		m_LaserBeam = (Transform)Instantiate(LaserBeam,
		                                     transform.position + (transform.forward * LaserBeam.localScale.z)*.5f,
		                                     transform.rotation);
		m_timeToShoot = ShootCooldown;
		m_LaserBeam.parent = transform;
		LM.SetTexture(3);
		GameObject.Find ("FloorCameraShake").GetComponent<Shake>().ShakeEarth(10,5);
		

	}
}
