using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Order card button that reports its own position in the card list to the orders manager.
/// </summary>
public class ButtonOrderCardController : MonoBehaviour
{
    /// <summary>
    /// A choice is the card switched off by its own button; a card that is destroyed or goes
    /// away with its menu is still active itself and reports nothing.
    /// </summary>
    private void OnDisable()
    {
        if (gameObject.activeSelf)
            return;
        OrdersManager.instance.OrderSelected(Press());
    }
    /// <summary>
    /// Returns this card's own index among its siblings, or -1 if it is not found.
    /// </summary>
    public int Press()
    {
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i) == transform)
            {
                return i;
            }
        }
        return -1;
    }
}
