/*
 * Shows tutorial objects one at a time. Each incoming order restarts a countdown, and when it
 * expires the next tutorial in the list is activated.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialsController : MonoBehaviour
{
    [SerializeField] private List<GameObject> _tutorialsInOrder;
    private int order;
    [SerializeField] private float _timeToMakeTutorial;
    private bool _makeTutorial;
    private float _currentTimeToMakeTutorial;


    private void Start()
    {
        _makeTutorial = false;
        order = 0;
        // OrdersManager.instance must already exist when this Start runs.
        OrdersManager.instance.OnOrderIncome.AddListener(MakeTutorial);
    }

    private void Update()
    {
        if (_makeTutorial)
        {
            _currentTimeToMakeTutorial += Time.deltaTime;
            if(_currentTimeToMakeTutorial >= _timeToMakeTutorial)
            {
                // Once every tutorial has been shown, _makeTutorial stays true but nothing more
                // happens.
                if (order < _tutorialsInOrder.Count)
                {
                    _tutorialsInOrder[order].gameObject.SetActive(true);
                    order++;
                    _makeTutorial = false;
                }
            }
        }
    }

    /// <summary>
    /// A new order that arrives before the delay ends restarts the countdown rather than queuing a
    /// second tutorial.
    /// </summary>
    private void MakeTutorial(OrderController item)
    {
        _makeTutorial = true;
        _currentTimeToMakeTutorial = 0;
    }
}
