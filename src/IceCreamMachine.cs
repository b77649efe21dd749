/*
 * A machine that accepts only Cone plates and runs the base timer. When the timer finishes, it
 * destroys the plate and puts a newly instantiated finished ice cream on the drop point through
 * the base Done.
 */
using UnityEngine;

public class IceCreamMachine : Machine
{
    [SerializeField] private Grappable _iceCreamComplete;
    private void Update()
    {
        base.Update();
        if (_ingredientDone)
        {
            // This relies on the accepted plate being this machine's fourth child. GrabItem
            // parents the plate here, so the index depends on the children that already exist.
            transform.GetChild(3).GetComponent<Plate>().AutoDestroy();
            _grappable = Instantiate(_iceCreamComplete);
            base.Done();
        }
    }

    /// <summary>
    /// Only Cone plates are accepted; anything without a Plate component is refused.
    /// </summary>
    public override bool Use(Grappable ingredient)
    {
        // Anything without a Plate component, or a plate of another dish type, is refused with
        // false and stays in the hands.
        Plate plate = ingredient.GetComponent<Plate>();
        if(plate != null && plate.DishType == DishType.Cone)
        {
            _ingredientDone = false;
            _dialogueTrigger.InUse = true;
            _grappable = ingredient;
            GrabItem(ingredient);
            _isCoocking = true;
            _slider.gameObject.SetActive(true);
            _slider.value = 0f;
            ingredient.GetComponent<SpriteRenderer>().sortingOrder = 0;
            return true;
        }
        return false;
    }
}
