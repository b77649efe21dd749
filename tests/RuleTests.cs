// The rules that play rests on, on copies of the kitchen's own prefabs.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test looks up prefabs or scene objects with Find, drives one rule directly and asserts the
/// outcome: whether an order's check accepts a plate, whether a plate stacks an ingredient, and
/// whether the grill machine accepts an item.
/// </summary>
public class RuleTests : KitchenTest
{
    /// <summary>
    /// Instantiating the prefab's component clones its whole object, so a test changes a fresh copy
    /// and not the prefab itself.
    /// </summary>
    static T Copy<T>(string prefab) where T : Component => Object.Instantiate(Find("Prefabs/" + prefab).GetComponent<T>());

    [Fact]
    public void AnOrderTakesOnlyPlatesHoldingItsOwnIngredients()
    {
        var burger = Find("Prefabs/OrderBurger").GetComponent<OrderController>();
        var plate = Copy<Plate>("Plate");
        // An empty plate fails, bread plus meat passes, and adding cola fails again, so extra
        // ingredients are rejected as well as missing ones.
        Assert.False(burger.CheckRecipie(plate));
        plate.Ingredients.Add(Copy<Ingredient>("Bread"));
        plate.Ingredients.Add(Copy<Ingredient>("Meat"));
        Assert.True(burger.CheckRecipie(plate));
        plate.Ingredients.Add(Copy<Ingredient>("Cola/Cola"));
        Assert.False(burger.CheckRecipie(plate));
    }

    [Fact]
    public void APlateTakesDoneIngredientsOfItsDishTypeEachDrawnAboveTheLast()
    {
        var plate = Copy<Plate>("Plate");
        var bread = Copy<Ingredient>("Bread");
        plate.AddIngredient(bread);
        plate.AddIngredient(Copy<Ingredient>("Cola/Cola"));
        // Neither undone bread nor cola was accepted.
        Assert.Empty(plate.Ingredients);
        var slice = Copy<Ingredient>("Bread");
        bread.IsDone = slice.IsDone = true;
        plate.AddIngredient(bread);
        plate.AddIngredient(slice);
        Assert.Equal(new[] { bread, slice }, plate.Ingredients);
        Assert.Equal(plate.transform, slice.transform.parent);
        // The expected 4 fixes the sorting order of the second accepted slice.
        Assert.Equal(4, slice.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void AMachineRefusesDoneItemsOtherStatusesAndNewItemsWhileAResultWaits()
    {
        var grill = Find("Parrilla").GetComponent<Machine>();
        Assert.False(grill.Use(Copy<Ingredient>("Bread")));
        var meat = Copy<Ingredient>("Meat");
        meat.IngredientStatus = IngredientStatus.NeedsCook;
        meat.IsDone = true;
        // Meat that is already done is refused even with a NeedsCook status.
        Assert.False(grill.Use(meat));
        meat.IsDone = false;
        Assert.True(grill.Use(meat));
        Play("wait 3.1");
        var more = Copy<Ingredient>("Meat");
        more.IngredientStatus = IngredientStatus.NeedsCook;
        // After 3.1 seconds of play, a second raw meat is refused.
        Assert.False(grill.Use(more));
    }
}
