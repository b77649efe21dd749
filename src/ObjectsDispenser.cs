/*
 * Each GetItem call spawns a new copy of the prefab, already switched to its held state.
 */
using UnityEngine;
public class ObjectsDispenser : Usable
{
    [SerializeField] private Grappable _objectDispender;

    public Grappable GetItem()
    {
        Grappable item = Instantiate(_objectDispender);
        item.HasGrabbed();
        return item;
    }
}
