/*
 * A recipe asset holding ingredients, a sprite, a price, a difficulty and a display name, all
 * exposed read-only.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Recipie", menuName = "Recipie/New Recipie", order = 0)]
public class Recipie : ScriptableObject, IDishes
{

    [SerializeField]
    private List<Ingredient> _ingredients;
    [SerializeField]
    private Sprite _sprite;

    [SerializeField]
    private int _price;

    /// <summary>
    /// Range only limits Inspector editing to 1 through 3; nothing here checks the stored value.
    /// </summary>
    [SerializeField]
    [Range(1, 3)]
    private int _difficulty;

    [SerializeField]
    private string _name;

    public List<Ingredient> Ingredients => _ingredients;
    public int Price => _price;

    public int Difficulty => _difficulty;
    public string RecipieName => _name;

}
