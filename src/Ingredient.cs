/*
 * A Grappable carrying ingredient data. Machines read IngredientStatus and IsDone to accept or
 * finish it, Plate compares DishAcepted with its dish type, OrderController matches recipes by
 * Name, and the two sprites replace its image after cutting or cooking.
 */
using UnityEngine;

public class Ingredient : Grappable
{
    [SerializeField] private bool _isDone;
    [SerializeField] private bool _needCoockAfterCut;
    [SerializeField] private string _name;
    [SerializeField] private IngredientStatus _status;
    [SerializeField] private Sprite _spriteCutted;
    [SerializeField] private Sprite _spriteCooked;
    [SerializeField] private DishType _dishAcepted;

    public bool IsDone { get => _isDone; set => _isDone = value; }
    public bool NeedsCookAfterCut { get => _needCoockAfterCut; set => _needCoockAfterCut = value; }
    public string Name => _name;    
    public IngredientStatus IngredientStatus { get => _status; set => _status = value; }
    public Sprite SpriteCutted => _spriteCutted;
    public Sprite SpriteCooked => _spriteCooked;
    public DishType DishAcepted => _dishAcepted;
}
