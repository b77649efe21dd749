/*
 * A grill machine. When the base timer finishes, it marks the ingredient done, shows its cooked
 * sprite, and moves it to the drop point.
 */
using UnityEngine;
using UnityEngine.UI;
public class Parrilla : Machine
{
    private void Update()
    {
        base.Update();
        if (_ingredientDone)
        {
            _grappable.GetComponent<Ingredient>().IsDone = true;
            _grappable.GetComponent<SpriteRenderer>().sprite = _grappable.GetComponent<Ingredient>().SpriteCooked;
            base.Done();
        }
    }
}
