/// <summary>
/// What an ingredient still needs; machines take the statuses in their list.
/// </summary>
public enum IngredientStatus
{
    NeedsCut,
    NeedsCook,
    IsBread
}
