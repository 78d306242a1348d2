using UnityEngine;

public class CamFollow : MonoBehaviour
{
    public GameObject Target;
    void Start()
    {
        
    }

    /// <summary>
    /// LateUpdate runs after every Update, so this frame's target movement is copied.
    /// </summary>
    void LateUpdate() {
        transform.position = new Vector3 (Target.transform.position.x, Target.transform.position.y, Target.transform.position.z);
    }
}
