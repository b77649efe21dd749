/*
 * The base for stations. GrabItem parents the item here, moves it to _childSurface's position, and
 * marks it dropped.
 */
using UnityEngine;

public class Usable : MonoBehaviour
{
    [SerializeField] private Transform _childSurface;

    public virtual void GrabItem(Grappable item)
    {
        item.transform.parent = transform;
        item.transform.position = _childSurface.position;
        item.HasDropped();
    }
}
