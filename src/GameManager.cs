/*
 * Keeps one scene-wide instance that queues commands and runs them all in the next Update, then
 * empties the queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public void AddEventQueue(ICommand command)
    {
        _events.Add(command);
    }

    private List<ICommand> _events = new List<ICommand>();


    private void Awake()
    {
        if (instance != null)
        {
            // A second copy removes only this component, so the first instance stays in place.
            Destroy(this);
            return;
        }

        instance = this;
    }

    private void Update()
    {
        foreach(var e in _events)
        {
            e.Execute();
        }

        _events.Clear();
    }

}
