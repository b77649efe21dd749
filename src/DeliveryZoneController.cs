/*
 * A component with no behaviour; its Start and Update are empty.
 */
using UnityEngine;

public class DeliveryZoneController : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
