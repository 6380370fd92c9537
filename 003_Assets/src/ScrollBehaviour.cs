using UnityEngine;

public class ScrollBehaviour : MonoBehaviour {

    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;// Offsets of the UVs.

    
   
    // Method is called after Update.
    void LateUpdate()
    {
        // At the default rate (1,0), the offset gains one full texture width per second.
        uvOffset += (uvAnimationRate * Time.deltaTime);// we will displace the UVs by the offset and the Time.deltaTime.
        if (GetComponent<Renderer>().enabled)// if the renderer is enabled (by default, the renderer is enabled - so it's going to work...).
        {
            // .materials returns this renderer's own instances. materialIndex must be below the
            // material count.
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);// Set the offset on the texture for the material
        }
    }
}
