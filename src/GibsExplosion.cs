using UnityEngine;

public class GibsExplosion : MonoBehaviour
{
    public float speed = 40.0f;
    public float slowDown = 40.0f;
    private Vector3 moveVector = Vector3.zero;

    public void SetMoveVector(Vector3 setMoveVector)
    {
        moveVector = setMoveVector;
    }

    // Flies along the move vector, slowing until it lies still.
    void Update ()
    {
        if (speed > 0)
        {
            transform.Translate(moveVector * speed * Time.deltaTime, Space.World);
            speed -= slowDown * Time.deltaTime;
        }
    }
}
