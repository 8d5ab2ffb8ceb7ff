using UnityEngine;
using Mobile11x11;

public class PrintBounds : MonoBehaviour
{
    UITexture _texture;
	// Use this for initialization
	void Start () {
        // Needs a UITexture on the same object.
        _texture = GetComponent<UITexture>();
	}
	
	// Update is called once per frame
	void Update () {
        // Logs three views of the texture size every frame.
        Debug.Log("Pixel Size:" + _texture.pixelSize);
        Debug.Log("Local Size:" + _texture.localSize);
        Debug.Log("Relative Size:" + _texture.width + " , " + _texture.height);
	}
}
