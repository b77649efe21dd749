/*
 * Holds the level's money in a single instance. A correct recipe adds its price and raises
 * OnCurrentCoinsChange with the new total, while a failed recipe changes nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class LevelManager : MonoBehaviour
{
    [SerializeField]
    private int _currentMoney;
    public int CurrentMoney => _currentMoney;
    
    public UnityEvent<int> OnCurrentCoinsChange;
    
    public static LevelManager instance;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(this);
            return;
        }

        instance = this;
    }

    public void RecipieGood(Recipie recipie)
    {
        _currentMoney += recipie.Price;
        OnCurrentCoinsChange.Invoke(_currentMoney);
    }

    public void RecipieFail()
    {

    }
}
