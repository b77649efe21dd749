using UnityEngine;

public class Surface : Usable
{
    private bool _hasChild;

    private void Start()
    {
        _hasChild = false;
    }

    /// <summary>
    /// The Surface layer is restored when only one child is left.
    /// </summary>
    protected void Update()
    {
        if (_hasChild
            && transform.childCount == 1)
        {
            // With one child left the item has been taken, so the surface becomes selectable
            // again.
            gameObject.layer = LayerMask.NameToLayer("Surface");
            _hasChild = false;
        }
    }

    /// <summary>
    /// Takes at most one item; while full it moves to the Ignore Raycast layer so it is skipped.
    /// </summary>
    public override void GrabItem(Grappable item)
    {
        if(!_hasChild)
        {
            base.GrabItem(item);
            _hasChild = true;
            gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        }
    }
    
    public Grappable GetItem()
    {
        if (_hasChild)
        {
            gameObject.layer = LayerMask.NameToLayer("Surface");
            _hasChild = false;
            // Child 0 is the placement point, so the item is child 1.
            return transform.GetChild(1).GetComponent<Grappable>();
        }
        return null;
    }
}
