/*
 * On each enable, it clears its children and instantiates a copy of every active order under
 * itself.
 */
using UnityEngine;

public class UIOrdersController : MonoBehaviour
{

    private void OnEnable()
    {
        UpgradeList();
    }

    private void UpgradeList()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so the childCount this loop reads does
            // not shrink while it runs.
            Destroy(transform.GetChild(i).gameObject);
        }

        foreach (var order in OrdersManager.instance.ActiveOrders)
        {
            Instantiate(order, transform);
        }
    }

}
