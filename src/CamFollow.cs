/*
 * Each LateUpdate snaps this object onto Target's position, after that frame's Update movement.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour
{
    public GameObject Target;
    void Start()
    {
        
    }

    void LateUpdate() {
        transform.position = Target.transform.position;
    }
}
