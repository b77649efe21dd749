using UnityEngine;

/// <summary>
/// Player actor that switches between walk and run speed.
/// </summary>
public class Character : Actor
{
    ActorStats _myStats;
    [SerializeField] HandsController _handController;
    public HandsController HandsController => _handController;

    // Start is called before the first frame update
    public void Start()
    {
        // The stats object is shared with movement, so changing its speed here changes Speed
        // there.
        _myStats = GetComponent<Actor>().Stats;
        GetComponent<MovementController>();
    }

    // Update is called once per frame
    public void Update()
    {
       
    }
    /// <summary>
    /// true sets run speed, false sets walk speed.
    /// </summary>
    public void Run(bool value)
    {
        if (value)
        {
            _myStats.CurrentMovementSpeed = _myStats.RunSpeed;

        }
        else
        {
            _myStats.CurrentMovementSpeed = _myStats.WalkSpeed;

        }
    }
}
