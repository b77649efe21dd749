/*
 * The base for items the hands can carry. HasGrabbed moves its sprite to the Characters sorting
 * layer, along with its children's sprites when it is a dish, and disables its collider.
 * HasDropped restores the Objects layer and the collider.
 */
using UnityEngine;

public class Grappable : MonoBehaviour
{
    [SerializeField] private bool _isDish;
    [SerializeField] private Collider2D _myCollider;

    public bool IsDish => _isDish;

    private void Start()
    {
        
    }

    public void HasGrabbed()
    {
        // A dish's children are the ingredients Plate.AddIngredient parented to it, so they change
        // layer with it. Each child needs a SpriteRenderer.
        if (_isDish && transform.childCount>=1)
        {
            for (int i = 0; i < transform.childCount; i++)
            {

                transform.GetChild(i).GetComponent<SpriteRenderer>().sortingLayerName = "Characters";
            }
        }
        gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Characters";
        // With the collider disabled, the held item cannot be hit by the hands' raycast.
        _myCollider.enabled = false;
    }
    public void HasDropped()
    {
        if (_isDish && transform.childCount >= 1)
        {
            for (int i = 0; i < transform.childCount; i++)
            {

                transform.GetChild(i).GetComponent<SpriteRenderer>().sortingLayerName = "Objects";
            }
        }
        gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Objects";
        _myCollider.enabled = true;
    }
}
