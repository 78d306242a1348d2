using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on a passenger slot of the bus. A slot switched on by GameUIManager.DoorFunction boards
/// and switches itself off again, so that passengerDisabled lets the door close.
/// </summary>
public class Passenger : MonoBehaviour
{
    public float boardingTime = 1.5f;

    void OnEnable()
    {
        StartCoroutine(Board());
    }

    IEnumerator Board()
    {
        yield return new WaitForSeconds(boardingTime);
        gameObject.SetActive(false);
    }
}
