/*
 * Moves the object at the actor's current speed, first turning it to face the given direction.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[RequireComponent(typeof(Actor))]
public class MovementController : MonoBehaviour
{
    private ActorStats _stats;
    private void Start()
    {
        _stats = GetComponent<Actor>().Stats;
    }

    public float Speed => _stats.CurrentMovementSpeed;
    
    public void Move(Vector3 direction, int directionNum)
    {
            // Setting right rotates the object, so the hands' forward ray points the same way.
            transform.right = direction;
            // The movement is frame-rate independent; for example, a speed of 2 covers 2 units per
            // second.
            transform.position += transform.right * Time.deltaTime * Speed;
    }
}
