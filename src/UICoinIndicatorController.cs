using TMPro;
using UnityEngine;

/// <summary>
/// Shows the coin total sent by the level manager.
/// </summary>
public class UICoinIndicatorController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _coinsText;
    private int _currentCoins;
    // Start is called before the first frame update
    void Start()
    {
        _currentCoins = 0;
        _coinsText.text = _currentCoins.ToString();
        // The total starts at 0 here, so changes sent before Start are not counted.
        LevelManager.instance.OnCurrentCoinsChange.AddListener(AddCoins);
    }

    private void AddCoins(int value)
    {
        // The value is the level's new total.
        _currentCoins = value;
        _coinsText.text = _currentCoins.ToString();
    }
}
