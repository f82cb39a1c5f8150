using UnityEngine;

public class LaserMatChanger : MonoBehaviour
{
    // One texture for each charge stage, the last for firing.
    public Texture[] textures;

    public void SetTexture(int index)
    {
        gameObject.renderer.material.mainTexture = textures[index];
    }
}
