/// <summary>
/// Movement values kept in an ActorStats asset.
/// </summary>
[System.Serializable]
public class Stats
{
    public float CurrentMovementSpeed;
    public float WalkSpeed;
    public float RunSpeed;
}
