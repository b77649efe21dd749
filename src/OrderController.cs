/*
 * Holds an order's recipe and checks a delivered plate against it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderController : MonoBehaviour
{
    [SerializeField] private Recipie _recipie;
    public Recipie Recipie => _recipie;

    public bool CheckRecipie(Plate plate)
    {
        bool successfulRecipie = false;
        bool winner;
        // A plate passes only if every one of its ingredient Names appears in the recipe, and an
        // empty plate fails. For example, against a recipe of bread, meat and cheese, a plate of
        // bread and meat passes, but bread and fish stops and fails at fish.
        foreach (var ingredient in plate.Ingredients)
        {
            winner = false;
            foreach (var recipieIngredient in _recipie.Ingredients)
            {
                if(recipieIngredient.Name == ingredient.Name)
                {
                    winner=true;
                    break;
                }
            }

            if(winner == true)
            {
                successfulRecipie = true;
            }
            else
            {
                successfulRecipie = false;
                break;
            }
        }
        return successfulRecipie;
    }
}
