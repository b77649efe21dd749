/*
 * A ScriptableObject asset that exposes an actor's walk, run and current movement speeds from its
 * serialized Stats.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Actor", menuName = "Stats/ActorStats", order = 0)]
public class ActorStats : ScriptableObject
{
    [SerializeField]
    private Stats _stats;
    public float CurrentMovementSpeed { get => _stats.CurrentMovementSpeed; set => _stats.CurrentMovementSpeed = value; }
    public float WalkSpeed => _stats.WalkSpeed;

    public float RunSpeed => _stats.RunSpeed;
}
