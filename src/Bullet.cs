/*
 * Moves a bullet along its forward axis at Speed units per second and removes it after five
 * seconds. A Player it touches takes damage and a knockback of 5. An Animal it touches is given
 * the bullet's direction and owning player, so the kill scores for that player. Either hit spawns
 * an explosion.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public Transform Explosion;
    public float Speed = 20;
	public float Damage = 20;

    public PlayerController.PLAYER player;

	void Start ()
	{
		Destroy (gameObject, 5);
	}

	// Update is called once per frame
	void Update ()
	{
		transform.Translate (transform.forward * Time.deltaTime * Speed, Space.World);
	}

	void OnTriggerEnter (Collider oth)
	{
		if (oth.tag == "Player") {
			oth.GetComponent<PlayerController>().ApplyDamage(Damage, transform.forward);
			oth.GetComponent<PlayerController>().KnockBack(transform.forward, 5.0f);
			Destroy(gameObject);
			Instantiate(Explosion, transform.position, Quaternion.identity);
		}
		if (oth.tag == "Animal") {
			oth.transform.SendMessage("SetDamageVector", transform.forward, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
			Instantiate(Explosion, transform.position, Quaternion.identity);
			oth.GetComponent<AnimalDestroy>().ApplyDamage(Damage, player);
		}
	}
}
