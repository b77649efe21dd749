/*
 * The base processing station. Use accepts an ingredient whose status is listed and that is not
 * done, parents it here, and starts a timer shown on a slider. Update counts the time and raises
 * _ingredientDone, which subclasses check in their own Update before calling Done. Done moves
 * _grappable to the drop point and resets the timer, and GetItem hands back the drop point's first
 * child. _hasChild blocks a new ingredient until the finished one is taken.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Machine : Usable
{
    [SerializeField] private MachineType _machineType;
    [SerializeField] private List<IngredientStatus> _ingredientsAcepted;
    [SerializeField] protected Transform _dropPoint;
    [SerializeField] private float _timeToDone;
    [SerializeField] protected Slider _slider;
    protected float _currentTimeToDone;
    protected DialogueTrigger _dialogueTrigger;
    protected Grappable _grappable;
    protected bool _isCoocking;
    protected bool _ingredientDone;
    protected bool _hasChild;

    public MachineType MachineType => _machineType;

    private void Start()
    {
        _dialogueTrigger = GetComponent<DialogueTrigger>();
        // The slider runs from 0 up to _timeToDone seconds and stays hidden until processing
        // starts.
        _slider.maxValue = _timeToDone;
        _slider.gameObject.SetActive(false);
    }

    protected void Update()
    {
        if (_isCoocking)
        {
            // For example, with _timeToDone at 3, about 180 frames pass at 60 fps before
            // _ingredientDone is set. It stays set until Done clears it.
            _currentTimeToDone += Time.deltaTime;
            _slider.value = _currentTimeToDone;
            if(_currentTimeToDone >= _timeToDone)
            {
                _ingredientDone = true;
            }
        }
    }

    protected virtual void Done()
    {
        _hasChild = true;
        _ingredientDone = false;
        _slider.gameObject.SetActive( false);
        _isCoocking = false;
        _dialogueTrigger.InUse = false;
        // z is set to 0 so the item sits on the 2D plane at the drop point.
        _grappable.transform.position = new Vector3(_dropPoint.position.x,_dropPoint.position.y, 0f);
        // With true the item keeps the world position just set, at the drop point.
        _grappable.transform.SetParent(_dropPoint.transform , true);
        _currentTimeToDone = 0f;
    }

    public virtual bool Use(Grappable ingredient)
    {
        Ingredient item = ingredient.GetComponent<Ingredient>();
        if (item != null)
        {
            foreach (var status in _ingredientsAcepted)
            {
                // Each listed status is tried in turn, and the first match accepts the item. A
                // done ingredient, or a machine whose finished item has not yet been taken, gets
                // false.
                if (item.IngredientStatus == status && !item.IsDone && !_hasChild)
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
            }
        }
        return false;
    }

    public virtual Grappable GetItem()
    {
        // Returns null when nothing is on the drop point. The item stays parented there until Grab
        // reparents it.
        if(_dropPoint.transform.childCount > 0)
        {
            _hasChild = false;
            return _dropPoint.transform.GetChild(0).GetComponent<Grappable>();
        }
        return null;
    }
}
