/*
 * A dish that collects accepted ingredients as children, stacking their sprites in rising sorting
 * order. Machines can destroy it when they replace it with a finished item.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plate : Grappable, IDishes
{
    [SerializeField] private List<Ingredient> _ingredients;
    [SerializeField] private DishType _dishType;

    public List<Ingredient> Ingredients => _ingredients;
    public DishType DishType => _dishType;
    /// <summary>
    /// Starts at 3 and grows by one for each added ingredient, so the first is drawn at 3 and the
    /// second at 4.
    /// </summary>
    private int previousItemOrder = 3;


    public bool AddIngredient(Ingredient ingredient)
    {
        // Refused unless it is an ingredient that fits this dish type and is done; false signals
        // the refusal.
        if (ingredient != null && ingredient.DishAcepted == _dishType && ingredient.IsDone)
        {
            // The ingredient is parented to the plate and centred on it, so it moves with the
            // plate.
            Ingredients.Add(ingredient);
            ingredient.HasGrabbed();
            ingredient.transform.parent = transform;
            ingredient.transform.position = transform.position;
            ingredient.GetComponent<SpriteRenderer>().sortingOrder = previousItemOrder;
            previousItemOrder++;
            return true;
        }
        return false;
    }

    public void AutoDestroy()
    {
        Destroy(gameObject);
    }
}
