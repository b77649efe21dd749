/*
 * Holds the inspector-assigned ActorStats that movement and character code read through Stats.
 */
using UnityEngine;

public class Actor : MonoBehaviour
{
    [SerializeField] private ActorStats _stats;
    public ActorStats Stats => _stats;
    
}
