// One test for each thing the game does, played through the kitchen with the program's own commands.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test, so the base constructor restarts the program every
/// time; the times below are traced with the stubs' fixed frame of 0.02 s.
/// </summary>
public class PlayTests : KitchenTest
{
    [Fact]
    public void StartingTheLevelSetsUpTheManagersAndHidesTheOrdersMenu()
    {
        // A second set of managers destroys itself and leaves the first ones in place.
        var second = new GameObject("SecondManagers");
        // Added to an active object outside scene loading, each behaviour is woken at once by the
        // stub.
        second.AddComponent<GameManager>();
        second.AddComponent<LevelManager>();
        second.AddComponent<OrdersManager>();
        Play("wait 0.02");
        // A destroyed object compares equal to null through the stub's == operator, so this passes
        // only if each static instance points at an object still alive.
        Assert.True(GameManager.instance != null && LevelManager.instance != null && OrdersManager.instance != null);
        Assert.DoesNotContain("OrdersMenu", Play("look"));
        Assert.Equal("0", Find("Canvas/Coins").GetComponent<TextMeshProUGUI>().text);
        Assert.False(Find("Canvas/CuttTableSlider").activeSelf);
    }

    [Fact]
    public void WalkingPushesAndTurnsTheChefAndLeftShiftRuns()
    {
        Play("press D; wait 0.4");
        Assert.Equal(1f, Chef.GetComponent<Animator>().GetFloat("Velocity"));
        Play("release D; wait 0.02");
        // Base speed 5 over 0.4 s gives the expected x: 5 × 0.4 = 2, compared to two decimals.
        Assert.Equal(2f, Chef.transform.position.x, 2);
        Assert.True(Chef.GetComponent<Animator>().GetBool("Side"));
        Assert.Equal(1f, Find("Chef/Hand").transform.right.x, 2);

        // With LeftShift the speed is expected at 8, so going left for 0.4 s ends at 2 − 8 × 0.4 =
        // −1.2.
        Play("press LeftShift; press A; wait 0.4; release A; wait 0.02");
        Assert.Equal(8f, Chef.GetComponent<Character>().Stats.CurrentMovementSpeed);
        Assert.Equal(-1.2f, Chef.transform.position.x, 2);
        Assert.Equal(-1f, Chef.transform.right.x, 2);

        Play("release LeftShift; tap W; wait 0.02");
        Assert.Equal(5f, Chef.GetComponent<Character>().Stats.CurrentMovementSpeed);
        Assert.True(Chef.GetComponent<Animator>().GetBool("Back"));
        Assert.Equal(10, Chef.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void QueuedCommandsRunOnceOnTheNextFrame()
    {
        // No frame runs inside this Play, so the two queued moves have not acted yet and y is
        // still 0.
        Play("queue move 0 1; queue move 0 1");
        Assert.Equal(0f, Chef.transform.position.y);
        var log = Play("wait 0.02; queue action; wait 0.1");
        Assert.Equal(0.2f, Chef.transform.position.y, 3);
        // Trim removes the line ending that Debug.Log's Console.WriteLine adds, so the log must
        // hold exactly this one line.
        Assert.Equal("Hitting: Surface", log.Trim());
    }

    [Fact]
    public void HandsTakePutOnPlatesAndPickUpLooseItems()
    {
        // UseAt walks for dx / 5 s, so 1.2 s from x 0 to −6; the item taken there is then read
        // back as the counter's second child.
        UseAt(-6f);
        UseAt(0f);
        var plate = Find("Counter").transform.GetChild(1).GetComponent<Plate>();
        UseAt(-10f);
        var bread = Held;
        Assert.Equal("Bread", bread.GetComponent<Ingredient>().Name);
        // Dropped, the bread can be hit and picked up again.
        Chef.GetComponent<Character>().HandsController.Drop();
        Play(Use);
        Assert.Equal(bread, Held);
        // The plate refuses raw bread, which stays in the hands and goes on to be cut.
        UseAt(0f);
        Assert.Empty(plate.Ingredients);
        UseAt(2f);
        // 2.1 s outlasts the cut, which the cutting-table test sees finish between 1 s and 2.1 s
        // after the bread is put down.
        Play("wait 2.1;" + Use);
        UseAt(0f);
        Assert.Single(plate.Ingredients);
        Play(Use);
        Assert.Equal(plate.transform, Held);
        UseAt(2f);
        Assert.Equal(2, plate.Ingredients.Count);
        // A cone is no ingredient: the plate refuses it without an error.
        UseAt(0f);
        UseAt(-4f);
        // UseAt returns what was printed, and the Debug stub prints a logged exception's type
        // name, which for .NET's own exception types ends in Exception.
        Assert.DoesNotContain("Exception", UseAt(0f));
        Assert.Equal(DishType.Cone, Held.GetComponent<Plate>().DishType);
    }

    [Fact]
    public void TheCounterHoldsOneItemAndGivesItBack()
    {
        UseAt(-10f);
        UseAt(0f);
        var counter = Find("Counter");
        Assert.Equal(2, counter.layer);
        Assert.Equal("Bread", counter.transform.GetChild(1).GetComponent<Ingredient>().Name);
        Play(Use + "; wait 0.02");
        Assert.Equal("Bread", Held.GetComponent<Ingredient>().Name);
        Assert.Equal(7, counter.layer);
    }

    [Fact]
    public void TheCuttingTableCutsBreadIntoTwoSlices()
    {
        UseAt(-10f);
        UseAt(2f);
        var slider = Find("Canvas/CuttTableSlider");
        Play("wait 1");
        Assert.True(slider.activeSelf);
        Assert.Equal(1f, slider.GetComponent<Slider>().value, 1);
        Play("wait 1.1");
        Assert.False(slider.activeSelf);
        var bread = Find("CuttTable/DropPoint").transform.GetChild(0).GetComponent<Ingredient>();
        Assert.Equal(Find("CuttTable/DropPoint").transform.position.y, bread.transform.position.y, 3);
        Assert.True(bread.IsDone);
        Assert.Equal("bread_cut", bread.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Find("CuttTableSecondPoint").transform.GetChild(0).GetComponent<Ingredient>().IsDone);
    }

    [Fact]
    public void MeatIsCutThenGrilledUntilDone()
    {
        UseAt(-8f);
        UseAt(2f);
        Play("wait 2.1;" + Use);
        var meat = Held.GetComponent<Ingredient>();
        Assert.Equal(IngredientStatus.NeedsCook, meat.IngredientStatus);
        Assert.False(meat.IsDone);
        UseAt(4f);
        // 3.1 s on the grill at x 4 is expected to finish the meat that the cut alone left at
        // NeedsCook.
        Play("wait 3.1;" + Use);
        Assert.Equal(meat.transform, Held);
        Assert.True(meat.IsDone);
        Assert.Equal("meat_cooked", meat.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TheIceCreamMachineFillsConesAndTheColaMachineCups()
    {
        // Both refuse what is not a cone or a cup, without an error; the bread goes on the counter.
        UseAt(-10f);
        Assert.DoesNotContain("Exception", UseAt(6f) + UseAt(8f));
        UseAt(0f);
        UseAt(-4f);
        UseAt(6f);
        UseAt(-2f);
        Assert.True(Held.GetComponent<Plate>().IsDish);
        UseAt(8f);
        Play("wait 2.1");
        Assert.Equal(3, Find("IceCreamMachine").transform.childCount);
        Assert.Equal("IceCream", Find("IceCreamMachine/DropPoint").transform.GetChild(0).GetComponent<Plate>().Ingredients[0].Name);
        Assert.Equal("Cola", Find("CupColaMachine/DropPoint").transform.GetChild(0).GetComponent<Plate>().Ingredients[0].Name);
    }

    [Fact]
    public void TheVisualCueShowsWhileTheChefIsNearAnIdleMachine()
    {
        var cue = Find("CuttTable/Cue");
        UseAt(-10f);
        Assert.False(cue.activeSelf);
        UseAt(2f);
        Play("wait 0.02");
        // One frame after the bread goes on, the table is busy cutting and the cue stays off; it
        // shows once the cut ends within 2.1 s.
        Assert.False(cue.activeSelf);
        Play("wait 2.1");
        Assert.True(cue.activeSelf);
        UseAt(0f);
        Assert.False(cue.activeSelf);
    }

    [Fact]
    public void OrdersArriveOnTheTimerUpToTheMaximum()
    {
        var list = Find("Canvas/OrderList").transform;
        Play("wait 3.1");
        Assert.Equal(1, list.childCount);
        Assert.Equal(45f, list.GetChild(0).GetComponent<Slider>().maxValue);
        // A maximum of 45 with 44.9 left means about 0.1 s has run, so the order is expected to
        // appear near the 3 s mark.
        Assert.Equal(44.9f, list.GetChild(0).GetComponent<Slider>().value, 1);
        // At 42.1 s a second order is expected with 60 s, while the first, started near 3 s with
        // 45 s, has not yet run out.
        Play("wait 39");
        Assert.Equal(2, OrdersManager.instance.ActiveOrders.Count);
        Assert.Equal(2, list.childCount);
        Assert.Equal(60f, list.GetChild(1).GetComponent<Slider>().maxValue);
    }

    [Fact]
    public void TutorialsShowOneAtATimeAfterOrdersArrive()
    {
        Play("wait 3.5");
        Assert.False(Find("Canvas/Tutorial1").activeSelf);
        Play("wait 1");
        Assert.True(Find("Canvas/Tutorial1").activeSelf);
        Assert.False(Find("Canvas/Tutorial2").activeSelf);
    }

    [Fact]
    public void DeliveredPlatesAreScoredAgainstTheChosenCard()
    {
        UseAt(-2f);
        UseAt(8f);
        Play("wait 2.1;" + Use);
        UseAt(10f);
        // The cola from x 8 is delivered at x 10 and scored with the first card; the test expects
        // 10 coins and the good result.
        Play("card 1");
        Assert.Equal("+ 10", Find("Canvas/Result/Coins").GetComponent<TextMeshProUGUI>().text);
        Assert.True(Find("Canvas/Result/Good").activeSelf);
        Play("wait 2.1");
        Assert.Equal(0, Find("OrdersManager").transform.childCount);
        Assert.False(Find("Canvas/OrdersMenu").activeSelf);

        UseAt(-4f);
        UseAt(6f);
        Play("wait 20;" + Use);
        UseAt(10f);
        Play("card 1");
        // A total of 30 after the earlier 10 means the ice cream made at x 6 and delivered this
        // way scores 20.
        Assert.Equal(30, LevelManager.instance.CurrentMoney);
        Assert.Equal("30", Find("Canvas/Coins").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void BackingOutReturnsThePlateAndScoresNothingUntilACardIsChosen()
    {
        UseAt(-2f);
        UseAt(8f);
        Play("wait 2.1;" + Use);
        var cola = Held;
        UseAt(10f);
        Play("back");
        Assert.Equal(cola, Held);
        Assert.False(Find("Canvas/OrdersMenu").activeSelf);
        Play(Use + "; wait 0.1");
        Assert.False(Find("Canvas/Result").activeSelf);
        Assert.Single(OrdersManager.instance.ActiveOrders);
        Play("card 1");
        Assert.Equal(10, LevelManager.instance.CurrentMoney);
    }

    [Fact]
    public void AnOrderThatRunsOutOfTimeScoresAsFailed()
    {
        // A plate waiting in the orders menu goes back to the hands.
        UseAt(-6f);
        var plate = Held;
        UseAt(10f);
        // Walking 0 to −6 and then to 10 takes 6 / 5 + 16 / 5 = 4.4 s, so 44 s more passes 48 s,
        // beyond the first order's 45 s that started near 3 s.
        Play("wait 44");
        Assert.Equal(plate, Held);
        Assert.False(Find("Canvas/OrdersMenu").activeSelf);
        Assert.True(Find("Canvas/Result/Bad").activeSelf);
        Assert.Equal("+ 0", Find("Canvas/Result/Coins").GetComponent<TextMeshProUGUI>().text);
        Assert.DoesNotContain(OrdersManager.instance.ActiveOrders, order => order.Recipie.RecipieName == "Cola");
        Assert.Equal(0, LevelManager.instance.CurrentMoney);
    }

    [Fact]
    public void ChangingSceneReloadsTheKitchenAndAnUnknownNameErrors()
    {
        Play("press D; wait 0.4; release D");
        var chef = Chef;
        Assert.Contains("Scene 'Attic' couldn't be loaded", Play("scene Attic; wait 0.02"));
        Assert.Equal(2f, Chef.transform.position.x, 2);
        // Two frames let the reload happen at the end of a frame; the old chef then compares equal
        // to null and a new one stands at x 0.
        Play("scene Kitchen; wait 0.04");
        Assert.True(chef == null);
        Assert.Equal(0f, Chef.transform.position.x);
        Assert.False(Find("Canvas/OrdersMenu").activeSelf);
    }

    [Fact]
    public void TheLightBlinksThroughItsFivePhases()
    {
        var light = Find("Light").GetComponent<Light2D>();
        // phases holds run lengths: the last entry counts the frames the light has kept its
        // current state.
        var phases = new List<int> { 0 };
        bool on = light.enabled;
        for (int frame = 0; frame < 100; frame++)
        {
            // A change of state starts a new run; the expected runs add up to all 100 frames, and
            // 10 frames is 0.2 s.
            if (light.enabled != on) phases.Add(0);
            on = light.enabled;
            phases[phases.Count - 1]++;
            Play("wait 0.02");
        }
        Assert.Equal(new List<int> { 10, 5, 5, 5, 15, 5, 5, 10, 20, 20 }, phases);
    }

    [Fact]
    public void TheDropdownSampleShowsBothValuesOrAsksForASelection()
    {
        Assert.Equal("Error: Please make a selection", Play("show").Trim());
        Assert.Equal("Selected values:\n1 - 2", Play("dropdown with 2; dropdown without 1; show").Trim());
    }

    [Fact]
    public void ThePhoneFieldFormatsDigitsAndRefusesLetters()
    {
        // The letter a is refused and ten digits form (123) 456-7890, whose 14 characters put the
        // caret at its end.
        Assert.EndsWith("phone: (123) 456-7890 (caret 14)", Play("type 123a4567890").Trim());
    }
}
