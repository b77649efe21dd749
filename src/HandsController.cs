/*
 * Handles the player's interactions. Action casts a ray forward and branches on the tag of
 * whatever it hits, while Grab, Drop and RestartFlags maintain two flags describing what is held.
 * _isHolding and _isHoldingDish are the only record of the held state, and _myGrappable keeps its
 * last value after the flags are cleared. Items taken in hand are parented under _objectsGrabbed,
 * which Drop empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandsController : MonoBehaviour
{
    private bool _isHolding;
    private bool _isHoldingDish;
    [SerializeField] private float _laserLength;
    [SerializeField] private List<int> _layersAffected;
    [SerializeField] private Transform _objectsGrabbed;
    private Grappable _myGrappable;
    private Plate _plate;
    // Start is called before the first frame update
    void Start()
    {
        RestartFlags();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Action()
    {
        // The mask limits hits to the four named layers. A full Surface moves itself to Ignore
        // Raycast, so it is not hit here.
        RaycastHit2D hit = Physics2D.Raycast(transform.position,transform.right, _laserLength,LayerMask.GetMask("Grappable","Usable","Surface","Dispenser"));
        
        if(hit.collider != null)
        {
            Debug.Log("Hitting: " + hit.collider.tag);
           
            // The branch is chosen by the collider's tag, not by its layer.
            switch (hit.collider.tag)
            {
                case "Grappable":
                    Grab(hit.collider.GetComponent<Grappable>());
                    break;
                case "Surface":
                    // When holding something, the item is placed on the surface and both flags are
                    // cleared. With empty hands, the surface's item, if any, is taken instead.
                    if (_isHolding)
                    {
                        hit.collider.GetComponent<Surface>().GrabItem(_myGrappable);
                        RestartFlags();
                    }
                    else
                    {
                        Grappable item = hit.collider.GetComponent<Surface>().GetItem();
                        if (item != null)
                        {
                            // Sorting order 2 draws the taken item above order 0, which machines
                            // give to items they accept.
                            item.GetComponent<SpriteRenderer>().sortingOrder = 2;
                            Grab(item);
                        }
                    }

                    break;
                case "Usable":
                    // A held non-dish is offered to any machine, but a held dish only to a
                    // CupColaMachine. In every other case, including empty hands, the machine's
                    // finished item is taken.
                    if ((_isHolding && !_isHoldingDish) || (_isHoldingDish && hit.collider.GetComponent<Machine>().MachineType == MachineType.CupColaMachine))
                    {
                        // The flags are cleared only when the machine accepts the item; after a
                        // refusal it stays in hand.
                        if (hit.collider.GetComponent<Machine>().Use(_myGrappable))
                        {
                             RestartFlags();
                        }
                    }
                    else
                    {
                        Grappable item = hit.collider.GetComponent<Machine>().GetItem();
                        if (item != null)
                        {
                            item.GetComponent<SpriteRenderer>().sortingOrder = 2;
                            Grab(item);
                        }
                    }
                    break;
                case "Dispenser":
                    // A dispenser gives a new item only to empty hands.
                    if (!_isHolding)
                    {
                        Grab(hit.collider.GetComponent<ObjectsDispenser>().GetItem());
                    }
                    break;
                case "Delivery":
                    // Only a held dish is handed to OrdersManager for delivery, which then clears
                    // the hands.
                    if (_isHoldingDish)
                    {
                        OrdersManager.instance.GrabPlate(_myGrappable.GetComponent<Plate>());
                        RestartFlags();
                    }
                    break;
                default:
                    break;
            }
        }
        // Draws the ray in the Scene view on every call, whether or not it hit anything.
        Debug.DrawRay(transform.position, transform.right * _laserLength, Color.red);
    }
    /// <summary>
    /// With empty hands, the item is moved to _objectsGrabbed and parented there. With full hands,
    /// it tries to combine a plate with an ingredient.
    /// </summary>
    public void Grab(Grappable item)
    {
        if (!_isHolding)
        {
            _myGrappable = item;
            item.transform.position = _objectsGrabbed.position;
            item.transform.SetParent(_objectsGrabbed.transform, true);
            _isHolding = true;
            item.HasGrabbed();
            CheckGrappable(item);
        }
        else
        {
            // When holding a plate, the hit ingredient is added to it and the hands keep holding
            // the plate. A refused ingredient stays where it was.
            if(_isHoldingDish && !item.IsDish)
            {
                _myGrappable.GetComponent<Plate>().AddIngredient(item.GetComponent<Ingredient>());
            }
            else if(!_isHoldingDish && item.IsDish)
            {
                // Hands stay full if the plate refuses the ingredient.
                if (item.GetComponent<Plate>().AddIngredient(_myGrappable.GetComponent<Ingredient>()))
                {
                    RestartFlags();
                }
            }
        }
    }

    public void Drop()
    {
        // The flags are cleared first. Each child of _objectsGrabbed then gets HasDropped and is
        // detached, staying at its current world position.
        RestartFlags();
        for (int i = 0; i < _objectsGrabbed.childCount; i++)
        {
            _objectsGrabbed.GetChild(i).GetComponent<Grappable>().HasDropped();
        }
        _objectsGrabbed.DetachChildren();
    }

    /// <summary>
    /// Only sets the dish flag; RestartFlags is what clears it.
    /// </summary>
    private  void CheckGrappable(Grappable item)
    {
        if (item.IsDish)
        {
            _isHoldingDish = true;
        }
    }

    /// <summary>
    /// Clears both flags without touching the held object's parent. Callers that hand the item off
    /// rely on the receiver to reparent it.
    /// </summary>
    private void RestartFlags()
    {
        _isHolding = false;
        _isHoldingDish = false;
    }
}
