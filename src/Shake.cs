using UnityEngine;

public class Shake : MonoBehaviour
{
    private Vector3 restPosition;
    private float strength;
    private float timeLeft;

    void Start ()
    {
        restPosition = transform.position;
    }

    public void ShakeEarth(float shakeStrength, float duration)
    {
        strength = shakeStrength;
        timeLeft = duration;
    }

    // Moves up to strength around the rest position until the time is up, then sets it back.
    void Update ()
    {
        if (timeLeft <= 0)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0)
            transform.position = restPosition + new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), Random.Range(-strength, strength));
        else
            transform.position = restPosition;
    }
}
