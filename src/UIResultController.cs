/*
 * A result popup. Show fills in the order's image and either the price won or zero. After
 * _timeToDeactivate seconds of being active, the object hides itself and raises OnUIResultHide,
 * and each enable resets the timer.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIResultController : MonoBehaviour
{
    public UnityEvent OnUIResultHide;

    [SerializeField] private float _timeToDeactivate;
    [SerializeField] private GameObject _uiGood;
    [SerializeField] private GameObject _uiBad;
    [SerializeField] private TextMeshProUGUI _coinText;
    [SerializeField] private Image _image;
    private float _currentTimeToDeactivate;

    private void OnEnable()
    {
        _currentTimeToDeactivate = 0f;
    }

    /// <summary>
    /// This fires on any disable, including the popup's own timeout.
    /// </summary>
    private void OnDisable()
    {
        OnUIResultHide.Invoke();
    }
    void Update()
    {
        _currentTimeToDeactivate += Time.deltaTime;
        if (_currentTimeToDeactivate >= _timeToDeactivate)
        {
            gameObject.SetActive(false); 
        }
    }

    public void Show(OrderController order, bool result)
    {
        _image.sprite = order.GetComponent<Image>().sprite;
        if (result)
        {
            // For example, a price of 15 shows "+ 15".
            _coinText.text = "+ " + order.Recipie.Price.ToString();
            _uiGood.SetActive(true);
            _uiBad.SetActive(false);
        }
        else
        {
            _coinText.text = "+ 0";
            _uiGood.SetActive(false);
            _uiBad.SetActive(true);
        }
    }
}
