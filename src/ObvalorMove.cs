using UnityEngine;

public class ObvalorMove : MonoBehaviour
{
    public float Speed = 10.0f;

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
