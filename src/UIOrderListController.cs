/*
 * Keeps one timer card per active order. Each OrderIncome adds a card whose slider starts at a
 * time chosen by recipe difficulty, Update drains every slider each frame, and OrderOutcome
 * destroys the card at the given index. The indices sent with OnOrderLost and received by QuitList
 * are sibling positions.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIOrderListController : MonoBehaviour
{
    public UnityEvent<int> OnOrderLost;
    [SerializeField] private GameObject _cardEmpty;
    [SerializeField] private float _timeOfEasyRecipies;
    [SerializeField] private float _timeOfMediumRecipies;
    [SerializeField] private float _timeOfHardRecipies;
    private void Start()
    {
        OrdersManager.instance.OnOrderIncome.AddListener(AddList);
        OrdersManager.instance.OnOrderOutcome.AddListener(QuitList);
    }

    private void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child must carry a Slider, whose value counts down in seconds.
            transform.GetChild(i).GetComponent<Slider>().value -= Time.deltaTime;
            if(transform.GetChild(i).GetComponent<Slider>().value <= 0)
            {
                // This fires on every frame that a card stays at or below 0, until the card is
                // removed.
                OnOrderLost.Invoke(i);
            }
        }
    }

    private void AddList(OrderController item)
    {
        GameObject card = Instantiate(_cardEmpty);
        card.transform.GetChild(1).GetComponent<Image>().sprite = item.GetComponent<Image>().sprite;
        // Difficulty 1 uses the easy time and 2 the medium time; any other value uses the hard
        // time.
        if (item.Recipie.Difficulty == 1)
        {
            card.GetComponent<Slider>().maxValue = _timeOfEasyRecipies;
        }
        else if (item.Recipie.Difficulty == 2)
        {
            card.GetComponent<Slider>().maxValue = _timeOfMediumRecipies;
        }
        else
        {
            card.GetComponent<Slider>().maxValue = _timeOfHardRecipies;
        }
        card.GetComponent<Slider>().value = card.GetComponent<Slider>().maxValue;
        // Passing false keeps the card's local values, so the parent's UI layout places it.
        card.transform.SetParent(transform, false);        
    }

    private void QuitList(int position)
    {
        // Destroy takes effect at the end of the frame, so child indices still include this card
        // until then.
        Destroy(transform.GetChild(position).gameObject);
    }

    /// <summary>
    /// Rebuilds the cards from OrdersManager.ActiveOrders without setting up any sliders.
    /// </summary>
    private void UpgradeList()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        foreach (var order in OrdersManager.instance.ActiveOrders)
        {
            GameObject card = Instantiate(_cardEmpty);
            card.GetComponent<Image>().sprite = order.GetComponent<Image>().sprite;
            card.transform.SetParent(transform, false);
        }
    }
}
