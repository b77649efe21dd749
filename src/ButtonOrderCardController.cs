using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Order card button that reports its own position in the card list to the orders manager.
/// </summary>
public class ButtonOrderCardController : MonoBehaviour
{
    private Recipie _myRecipie;

    /// <summary>
    /// A choice is the card switched off by its own button; a card that is destroyed or goes
    /// away with its menu is still active itself and reports nothing.
    /// </summary>
    private void OnDisable()
    {
        if (gameObject.activeSelf)
            return;
        _myRecipie = GetComponent<OrderController>().Recipie;
        OrdersManager.instance.OrderSelected(Press());
    }
    /// <summary>
    /// Returns the index of the first sibling whose recipe name matches this card's, or -1 if none
    /// does.
    /// </summary>
    public int Press()
    {
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            // Two cards with the same recipe name both resolve to the first one's index.
            if (transform.parent.GetChild(i).GetComponent<OrderController>().Recipie.RecipieName == _myRecipie.RecipieName)
            {
                return i;
            }
        }
        return -1;
    }
}
