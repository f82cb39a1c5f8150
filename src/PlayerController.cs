using UnityEngine;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour
{
    // The integer value is the index into GameManager.playersGO.
    public enum PLAYER {Player1, Player2};
    public PLAYER playerNumber;

    public GameManager _gameManager;
    public bool isDead = false;
    public float health = 100;
    public Transform spawnPoint;
    public GameObject rockPile;

    private List<GameObject> rockPiles = new List<GameObject>();

    /// <summary>
    /// At 0 health the player dies: a rock pile is left where it stood and the player is out of
    /// play until GameManager respawns it.
    /// </summary>
    public void ApplyDamage(float damage, Vector3 direction)
    {
        health -= damage;
        if (health <= 0 && !isDead)
        {
            isDead = true;
            rockPiles.Add((GameObject)Instantiate(rockPile, transform.position, Quaternion.identity));
            gameObject.SetActive(false);
        }
    }

    public void KnockBack(Vector3 direction, float force)
    {
        transform.Translate(direction * force, Space.World);
    }

    public void Respawn()
    {
        health = 100;
        isDead = false;
        transform.position = spawnPoint.position;
        gameObject.SetActive(true);
    }

    // Removes the rock piles this player left.
    public void ResetKill()
    {
        foreach (GameObject pile in rockPiles)
            Destroy(pile);
        rockPiles.Clear();
    }
}
