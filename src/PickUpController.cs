using UnityEngine;

public class PickUpController : MonoBehaviour
{
    // The weapon that this pick-up holds.
    public GameObject currentWeaponPickup;
}
