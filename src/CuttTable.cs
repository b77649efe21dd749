/*
 * A cutting machine. After the base timer finishes, it swaps the ingredient to its cut sprite and
 * either marks it done or sends it on to be cooked. Bread also spawns a second bread piece at
 * _secondPoint, and GetItem then hands out that second piece before the original on the drop
 * point.
 */
using UnityEngine;

public class CuttTable : Machine
{
    [SerializeField] private Transform _secondPoint;
    [SerializeField] private Grappable _secondBread;
    private bool _isBread;
    private void Update()
    {
        base.Update();
        if (_ingredientDone)
        {
           Ingredient ingredient = _grappable.GetComponent<Ingredient>();
            // _isBread is kept so that GetItem later knows to look at the second point as well.
            if (ingredient.IngredientStatus == IngredientStatus.IsBread)
            {
                _isBread = true;
            }
            else
            {
                _isBread = false;
            }
            // An ingredient flagged to cook after cutting becomes NeedsCook and its flag is
            // cleared. Otherwise it is marked done, and Machine.Use then refuses it.
            if (ingredient.NeedsCookAfterCut)
            {
                ingredient.IngredientStatus = IngredientStatus.NeedsCook;
                ingredient.NeedsCookAfterCut = false;
            }
            else
            {
                ingredient.IsDone = true;
            }
            ingredient.GetComponent<SpriteRenderer>().sprite = ingredient.SpriteCutted;
            _grappable = ingredient;
            if (!_isBread)
            {
                base.Done();
            }
            else
            {
                Done();
            }
        }
    }
    /// <summary>
    /// This hides the base Done rather than overriding it and is called only in the bread case. It
    /// places the cut bread on the drop point, then puts a new second bread piece under
    /// _secondPoint.
    /// </summary>
    protected void Done()
    {
        base.Done();
        Grappable secondBread = Instantiate(_secondBread);
        secondBread.transform.position = _secondPoint.position;
        secondBread.transform.SetParent(_secondPoint.transform);
    }

    public override Grappable GetItem()
    {
        if (_isBread)
        {
            // For bread the second piece is returned first, and _hasChild is cleared only when the
            // drop-point piece is taken. It returns null when both points are empty.
            if(_secondPoint.transform.childCount > 0)
            {
                return _secondPoint.transform.GetChild(0).GetComponent<Grappable>();
            }
            else if(_dropPoint.transform.childCount > 0)
            {
                _hasChild = false;
                return _dropPoint.transform.GetChild(0).GetComponent<Grappable>();
            }
        }
        else
        {
            return base.GetItem();
        }
        return null;
    }
}
