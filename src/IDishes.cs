using System.Collections.Generic;

/// <summary>
/// Anything made of ingredients: a plate being served or a recipe it is checked against.
/// </summary>
public interface IDishes
{
    List<Ingredient> Ingredients { get; }
}
