/*
 * Kills an animal when ApplyDamage is called inside the play area, whatever the damage value. It
 * tells the spawner, scatters blood decals and gib prefabs given the last damage vector, may drop
 * a weapon pickup, and plays a death sound. It then credits the shooter's score and destroys the
 * animal's parent object. Calls from outside the area do nothing.
 */
using UnityEngine;

public class AnimalDestroy : MonoBehaviour
{
    private AnimalSpawn scripAnimalSpawn;
    public int scoreGiven = 100;
    public GameObject[] bloodSpatter;
    public GameObject[] gibsObjects;
    public float gibsRadius = 10.0f;
    public float bloodspatterRadius = 50.0f;
    public float bloidspatterMagnitude = 10.0f;
    private GameManager thisGamemanager;
    public GameObject animalDieSound;

    //for drop
    public GameObject weaponPickUp;
    private DropController dropCont;
    public float dropPercentage;
   
    /// <summary>
    /// Set through SetDamageVector, which Bullet and LaserBeam send before they call ApplyDamage.
    /// It stays zero if it was never set.
    /// </summary>
    Vector3 damageVector = Vector3.zero;
	void Start ()
    {
        scripAnimalSpawn = GameObject.Find("AnimalSpawner").GetComponent<AnimalSpawn>();
        thisGamemanager = GameObject.Find("ScriptObject").GetComponent<GameManager>();
        dropCont = GameObject.Find("DropController").GetComponent<DropController>();
        // The controller's rate is copied once at start, so later changes to dropRate do not reach
        // an animal that already exists.
        dropPercentage = dropCont.dropRate;
	}
    void PlaySoundClipPlayOnce(GameObject go)
    {
        GameObject tempSound = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
        Destroy(tempSound, 0.3f);
    }

    public void SetDamageVector(Vector3 setDamageVector)
    {
        damageVector = setDamageVector;
    }

    public void ApplyDamage(float damage, PlayerController.PLAYER _player)
    {
        float parentPositionX = transform.position.x;
        float parentPositionZ = transform.position.z;
        // Only an animal strictly inside x -900..900 and z -550..500 can die. For example, one at
        // x 950 ignores the hit.
        if(parentPositionX > -900 && parentPositionX < 900 && parentPositionZ > -550 && parentPositionZ < 500)
        {
            scripAnimalSpawn.RemoveAnimalFromScene(gameObject.transform.parent.gameObject);
            // The float bound makes the count round up. A magnitude of 10 gives 10 spatters, and
            // 2.5 gives 3 (a = 0, 1, 2).
            for (int a = 0; a < bloidspatterMagnitude; a++)
            {

                // bloodSpatter needs at least four entries, since indices 0 to 3 are drawn.
                Instantiate(bloodSpatter[Random.Range(0, 4)], transform.position + new Vector3(Random.Range(-bloodspatterRadius, bloodspatterRadius), 1, Random.Range(-bloodspatterRadius, bloodspatterRadius)), Quaternion.Euler(Random.Range(0, 360), 0, Random.Range(0, 360)));
            }

            for (int a = 0; a <= gibsObjects.Length - 1; a++)
            {
           
                GameObject instaniateobject = Instantiate(gibsObjects[a], transform.position, Quaternion.Euler(0,0,0)) as GameObject;
                // Each gib prefab needs a first child with a GibsExplosion, which is handed the
                // stored damage vector.
                instaniateobject.transform.GetChild(0).GetComponent<GibsExplosion>().SetMoveVector(damageVector);
            }

            dropWeapon();

            PlaySoundClipPlayOnce(animalDieSound);
            thisGamemanager.UpdateScore(_player, scoreGiven);
            Destroy(transform.parent.gameObject);

        }
    }

    void dropWeapon()
    {
        // Draws 0 to 99; with a rate of 25, values 0 to 24 drop, 25 of 100.
        int dropPercentageValue = Random.Range(0, 100);
        if (dropPercentageValue < dropPercentage)
        {
            GameObject instaniateobject = Instantiate(weaponPickUp, new Vector3(transform.position.x, 1.5f, transform.position.z),transform.rotation) as GameObject;

            instaniateobject.GetComponent<PickUpController>().currentWeaponPickup = dropCont.GetNextWeaponDrop();
            dropCont.removeListComponent();
        }
    }
}
