/*
 * A plain data holder pairing an id and a score with a player's GameObject.
 */
using UnityEngine;

public class PlayerData
{
    public int id;
    public GameObject playerGO;
    public int score;
}
