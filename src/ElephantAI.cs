using UnityEngine;

public class ElephantAI : MonoBehaviour 
{
   
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
    /// <summary>
    /// Any damage destroys the parent; the amount is not used.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        Destroy(transform.parent.gameObject);
    }
}
