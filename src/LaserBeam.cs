/*
 * Exists for LifeTime seconds along with its sound object. It damages each Player- or
 * Animal-tagged collider entering its trigger, and it credits animal kills to the PlayerController
 * four parents up.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour
{
	public float LifeTime = 2.0f;
	public float Damage = 1000;
    public GameObject laserUse;

	void Start ()
	{
        GameObject laserSound = (GameObject)Instantiate(laserUse, Vector3.zero, Quaternion.identity);
        Destroy(laserSound, LifeTime);
		Destroy (gameObject, LifeTime);
	}
	
	void Update ()
	{
	}
	
	void OnTriggerEnter (Collider oth)
	{
		if (oth.tag == "Player")
		{
			oth.GetComponent<PlayerController>().ApplyDamage(Damage, transform.forward);
			Debug.Log("Player Was hit by " + transform.name);
		}

		if (oth.tag == "Animal")
		{
			oth.transform.SendMessage("SetDamageVector", transform.forward, SendMessageOptions.DontRequireReceiver);
			oth.GetComponent<AnimalDestroy>().ApplyDamage(Damage, transform.parent.parent.parent.parent.GetComponent<PlayerController>().playerNumber);
		}
	} 
}
