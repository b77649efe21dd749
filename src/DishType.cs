/// <summary>
/// The dish that holds an item; ingredients name the one that takes them.
/// </summary>
public enum DishType
{
    Plate,
    Cup,
    Cone
}
