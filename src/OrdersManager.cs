using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class OrdersManager : MonoBehaviour
{
    public static OrdersManager instance;

    [SerializeField]
    private List<OrderController> _levelOrders = new List<OrderController>();

    [SerializeField]
    private List<OrderController> _activeOrders = new List<OrderController>();

    //Tiempo que transcurre hasta que entra un pedido nuevo
    [SerializeField]
    private float _timeToMakeOrder;

    //Numero maximo de pedidos
    [SerializeField]
    private int _maxOrdersActive;

    //Menu del resultado del pedido
    [SerializeField]
    private UIResultController _orderResultMenu;
    
    //Menu de la seleccion del pedido en el que se mira el plato
    [SerializeField]
    private GameObject _ordersMenu;

    //Controlador del menu de la lista de pedidos
    [SerializeField]
    private GameObject _ordersList;

    //Plato por defecto
    [SerializeField]
    private Plate _defaultPlate;

    //El plato en la mano de con el que se está trabajando
    private Plate _currentPlate;

    // Timer de tiempo para el pedido
    private float _currentTimeToMakeOrder;

    //Sirve para habilitar UI de mandar platos
    private bool _hasSelect=true;

    public List<OrderController> ActiveOrders => _activeOrders;

    public UnityEvent<OrderController> OnOrderIncome;

    public UnityEvent<int> OnOrderOutcome;


    private void Awake()
    {
        if (instance != null)
        {
            Destroy(this);
            return;
        }

        instance = this;

        _orderResultMenu.OnUIResultHide.AddListener(Hide);

        _hasSelect= true;

        _ordersList.GetComponent<UIOrderListController>().OnOrderLost.AddListener(OrderLost);
    }

    private void Update()
    {
        _currentTimeToMakeOrder += Time.deltaTime;

        // The timer is reset only when an order is actually made, so while the list is full this
        // check repeats every frame and a new order comes in as soon as a slot frees.
        if (_currentTimeToMakeOrder >= _timeToMakeOrder)
        {
            MakeOrder();
        }
    }
    #region UI
    public void GrabPlate(Plate plate)
    {
        _hasSelect= false;
        _ordersMenu.SetActive(true);
        _currentPlate = plate;
        // The plate is reparented here, keeping its world position, so it leaves the hand while an
        // order is chosen.
        plate.transform.SetParent(transform,true);
    }

    //Cuando le das a un numero de pedido
    public void OrderSelected(int numOrder)
    {
        // False means a plate is waiting to be served; otherwise clicks on an order are ignored.
        if (!_hasSelect)
        {
            bool correctRecipie = _activeOrders[numOrder].CheckRecipie(_currentPlate);

            if (correctRecipie)
            {
                LevelManager.instance.RecipieGood(_activeOrders[numOrder].Recipie);
            }
            else
            {
                LevelManager.instance.RecipieFail();
            }

            _orderResultMenu.gameObject.SetActive(true);
            // The result is shown before removal because it needs the order. Afterwards, later
            // orders shift down one index, and the removed index is sent so the list UI can
            // follow.
            _orderResultMenu.Show(_activeOrders[numOrder], correctRecipie);
            _hasSelect= true;
            _activeOrders.RemoveAt(numOrder);
            OnOrderOutcome.Invoke(numOrder);

        }
    }

    //Callback para cerrar la selección de menu de platos
    private void Hide()
    {
        // The served plate is destroyed when the result menu closes.
        Destroy(_currentPlate.gameObject);
        _ordersMenu.gameObject.SetActive(false);
    }

    //Callback para cerrar la selección de menu de platos pero que no de puntos
    //y que vuelva a atarse el jugadore el plato
    public void CloseOrderMenu()
    {
        _hasSelect = true;
        // The player is found by its "Player" tag and gets the plate back in hand.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().HandsController.Grab(_currentPlate);
        _ordersMenu.gameObject.SetActive(false);
        _ordersList.gameObject.SetActive(true);
    }
    #endregion
    #region Gameplay

    //Coge un pedido del pool para meterlo en el menu
    private void MakeOrder()
    {
        if (_levelOrders.Count > 0 && _activeOrders.Count<_maxOrdersActive)
        {
            // The first wait comes from the inspector; later waits are 10 to 19 whole seconds,
            // because the int overload excludes 20.
            _timeToMakeOrder = Random.Range(10, 20);
            // Orders are taken from the front of the level list, in inspector order.
            _activeOrders.Add(_levelOrders[0]);
            OnOrderIncome.Invoke(_levelOrders[0]);
            _levelOrders.RemoveAt(0);
            _currentTimeToMakeOrder = 0;
        }
    }

    //Cuando se está comprobando un pedido y vence el tiempo
    private void OrderLost(int order)
    {
        // A plate still waiting in the menu goes back to the player's hands first.
        if (!_hasSelect)
        {
            CloseOrderMenu();
        }
        // A timed-out order is scored by serving a fresh default plate, forcing OrderSelected to
        // run even when no plate is held.
        _hasSelect = false;
        _currentPlate = Instantiate(_defaultPlate);
        OrderSelected(order);
        _hasSelect= true;
    }
    #endregion
}
