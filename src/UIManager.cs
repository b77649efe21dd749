/*
 * Hides the order menu and the result panel when the scene starts.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    [SerializeField] private GameObject _menuOrders;
    [SerializeField] private GameObject _result;
    private void Start()
    {
        _menuOrders.SetActive(false);
        _result.SetActive(false);
    }
}
