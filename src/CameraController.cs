using UnityEngine;


public class CameraController : MonoBehaviour
{    
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Empty; calls to it have no effect.
    /// </summary>
    public void UpdateCameraPosition(float nowHeight)
    {
    }
}
