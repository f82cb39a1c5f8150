/*
 * Swaps the main texture on the first child's renderer between texture01 and texture02, holding
 * each one for textureRuntime seconds.
 */
using UnityEngine;

public class AnimalAnimationController : MonoBehaviour {

    public Texture texture01;
    public Texture texture02;
    public float textureRuntime = 1.0f;
    private Renderer textureAni;
    private bool texNow01 = true;
    private float tzero = 0.0f;
    private float t;
    void Start()
    {
        textureAni = transform.GetChild(0).gameObject.renderer;
    }

	// Update is called once per frame
    void Update()
    {
        t = Time.time;
        // tzero starts at 0, so the first frame swaps at once. Each swap then sets the next swap
        // time textureRuntime seconds ahead, so with 1.0 the texture flips once a second.
        if (t > tzero)
        {
            if (texNow01 == true)
            {
                textureAni.material.mainTexture = texture02;
                texNow01 = false;
            }
            else
            {
                textureAni.material.mainTexture = texture01;
                texNow01 = true;
            }
            tzero = Time.time + textureRuntime;
        }
	}
}
