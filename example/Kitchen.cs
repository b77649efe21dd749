// The level scene, built in code as the scene file would build it: every object, prefab and asset
// of the kitchen, wired through the scripts' serialized fields. Art is blank placeholder sprites.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Build creates the whole level in one call, and Program.Start registers it as the "Kitchen"
/// scene; Find, PhoneValidator and PhoneCaret are how the command loop reaches what it built.
/// </summary>
public static class Kitchen
{
    /// <summary>The phone field's validator, as its input field holds it, and the field's caret.</summary>
    public static TMP_InputValidator PhoneValidator;
    /// <summary>
    /// It is passed by ref to the validator for each typed character, so the caret carries over
    /// from one type command to the next; each Build sets it back to 0.
    /// </summary>
    public static int PhoneCaret;

    /// <summary>An object of the scene by its path, such as "Canvas/OrdersMenu/Cards".</summary>
    public static GameObject Find(string path)
    {
        // A count of 2 keeps the rest of the path whole, so "Canvas/OrdersMenu/Cards" gives the
        // root name "Canvas" and "OrdersMenu/Cards" for Transform.Find.
        var names = path.Split('/', 2);
        // The first root with a matching name decides the result: a child missing under it gives
        // null through ?., and later roots with the same name are not tried.
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
            if (root.name == names[0]) return names.Length == 1 ? root : root.transform.Find(names[1])?.gameObject;
        return null;
    }

    public static void Build()
    {
        // Prefabs stay under an inactive root: they take no messages, their clones are active.
        var prefabs = Make("Prefabs", null, 0f, 0f);
        // Make parents every prefab below to this root, so each one is inactive in the hierarchy
        // from its creation on.
        prefabs.SetActive(false);

        // Builds an ingredient prefab at y -20; the extra pairs are set after the common fields,
        // so a pair naming one of those fields overrides it.
        Ingredient Item(string name, string sprite, IngredientStatus status, params (string, object)[] fields)
        {
            var go = Make(name, prefabs, 0f, -20f, "Grappable", "Grappable");
            Draw(go, sprite, 2, "Objects");
            // Every ingredient is accepted on a Plate here; only the ingredients that Dish puts
            // inside a filled dish get another dish type.
            var item = Add<Ingredient>(go, ("_myCollider", Box(go, 0.5f, 0.5f)), ("_name", name), ("_status", status), ("_dishAcepted", DishType.Plate));
            foreach (var (field, value) in fields) Set(item, field, value);
            return item;
        }
        // Two prefabs are named "Bread": the whole loaf, which carries the cut sprite, and the
        // already done slice, which the cutting table gets as _secondBread.
        var bread = Item("Bread", "bread", IngredientStatus.IsBread, ("_spriteCutted", Art("bread_cut")));
        var slice = Item("Bread", "bread_cut", IngredientStatus.IsBread, ("_isDone", true));
        // Meat is the one prefab flagged to need cooking after the cut, and it carries both its
        // cut and cooked sprites.
        var meat = Item("Meat", "meat", IngredientStatus.NeedsCut, ("_needCoockAfterCut", true),
            ("_spriteCutted", Art("meat_cut")), ("_spriteCooked", Art("meat_cooked")));

        // The sprite name is the lower-cased object name, so "IceCream" draws "icecream"; with
        // content, a child ingredient drawn at order 3, above the dish's 2, goes both under the
        // dish and into its Ingredients list.
        Plate Dish(string name, DishType type, bool isDish, string content = null)
        {
            var go = Make(name, prefabs, 0f, -20f, "Grappable", "Grappable");
            Draw(go, name.ToLowerInvariant(), 2, "Objects");
            var dish = Add<Plate>(go, ("_myCollider", Box(go, 0.5f, 0.5f)), ("_isDish", isDish), ("_dishType", type));
            if (content != null)
            {
                var inside = Make(content, go, 0f, 0f, "Grappable", "Grappable");
                Draw(inside, content.ToLowerInvariant() + "_inside", 3, "Objects");
                dish.Ingredients.Add(Add<Ingredient>(inside, ("_name", content), ("_isDone", true), ("_dishAcepted", type)));
            }
            return dish;
        }
        var plate = Dish("Plate", DishType.Plate, true);
        var cone = Dish("Cone", DishType.Cone, false);
        var cup = Dish("Cup", DishType.Cup, true);
        var iceCream = Dish("IceCream", DishType.Cone, true, "IceCream");
        var cola = Dish("Cola", DishType.Cup, true, "Cola");

        // Each order pairs a recipe asset made at run time with a card prefab; both use the sprite
        // named after the lower-cased order name, so "Burger" gives "burger".
        OrderController Order(string name, int price, int difficulty, params Ingredient[] ingredients)
        {
            var recipe = ScriptableObject.CreateInstance<Recipie>();
            recipe.name = name;
            Set(recipe, "_name", name);
            Set(recipe, "_price", price);
            Set(recipe, "_difficulty", difficulty);
            Set(recipe, "_sprite", Art(name.ToLowerInvariant()));
            Set(recipe, "_ingredients", new List<Ingredient>(ingredients));
            var go = Make("Order" + name, prefabs, 0f, 0f);
            Add<Image>(go, ("sprite", Art(name.ToLowerInvariant())));
            go.AddComponent<ButtonOrderCardController>();
            return Add<OrderController>(go, ("_recipie", recipe));
        }
        // The Cola and IceCream recipes list the very Ingredient child of the filled dish prefabs,
        // while Burger lists the whole Bread and raw Meat prefabs.
        var orderCola = Order("Cola", 10, 1, cola.Ingredients[0]);
        var orderIceCream = Order("IceCream", 20, 2, iceCream.Ingredients[0]);
        var orderBurger = Order("Burger", 30, 3, bread, meat);

        var card = Make("OrderCard", prefabs, 0f, 0f);
        card.AddComponent<Slider>();
        Add<Image>(Make("Frame", card, 0f, 0f), ("sprite", Art("card_frame")));
        Make("Recipe", card, 0f, 0f).AddComponent<Image>();

        // Managers come first: their Awake runs before the menus' OnEnable.
        Make("GameManager", null, 0f, 0f).AddComponent<GameManager>();
        Make("LevelManager", null, 0f, 0f).AddComponent<LevelManager>();
        var orders = Make("OrdersManager", null, 0f, 0f).AddComponent<OrdersManager>();
        Make("SceneController", null, 0f, 0f).AddComponent<SceneController>();

        var canvas = Make("Canvas", null, 0f, 0f);
        var list = Make("OrderList", canvas, -8f, 5f);
        Add<UIOrderListController>(list, ("_cardEmpty", card), ("_timeOfEasyRecipies", 45f),
            ("_timeOfMediumRecipies", 60f), ("_timeOfHardRecipies", 75f));
        var coins = Make("Coins", canvas, 8f, 5f);
        Add<UICoinIndicatorController>(coins, ("_coinsText", coins.AddComponent<TextMeshProUGUI>()));
        var result = Make("Result", canvas, 0f, 3f);
        var good = Make("Good", result, 0f, 0f);
        Add<Image>(good, ("sprite", Art("good")));
        var bad = Make("Bad", result, 0f, 0f);
        Add<Image>(bad, ("sprite", Art("bad")));
        // The result's Coins text sits 1 below its centre and its Image 1 above; the result is
        // switched off only after all of it is wired.
        var resultMenu = Add<UIResultController>(result, ("_timeToDeactivate", 2f), ("_uiGood", good), ("_uiBad", bad),
            ("_coinText", Make("Coins", result, 0f, -1f).AddComponent<TextMeshProUGUI>()),
            ("_image", Make("Image", result, 0f, 1f).AddComponent<Image>()));
        result.SetActive(false);
        var menu = Make("OrdersMenu", canvas, 0f, 0f);
        Make("Cards", menu, 0f, 0f).AddComponent<UIOrdersController>();
        Add<Image>(Make("Back", menu, 0f, -2f), ("sprite", Art("back_button")));
        var tutorials = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            var tutorial = Make("Tutorial" + i, canvas, 0f, -4f);
            Add<Image>(tutorial, ("sprite", Art("tutorial" + i)));
            tutorial.SetActive(false);
            tutorials.Add(tutorial);
        }
        Add<TutorialsController>(Make("Tutorials", canvas, 0f, 0f), ("_tutorialsInOrder", tutorials), ("_timeToMakeTutorial", 1f));
        Add<UIManager>(Make("UIManager", canvas, 0f, 0f), ("_menuOrders", menu), ("_result", result));
        // The three recipes appear twice in the same sequence, so each OrderController prefab is
        // listed twice; at most 2 orders are active at once.
        Set(orders, "_levelOrders", new List<OrderController> { orderCola, orderIceCream, orderBurger, orderCola, orderIceCream, orderBurger });
        Set(orders, "_timeToMakeOrder", 3f);
        Set(orders, "_maxOrdersActive", 2);
        Set(orders, "_orderResultMenu", resultMenu);
        Set(orders, "_ordersMenu", menu);
        Set(orders, "_ordersList", list);
        Set(orders, "_defaultPlate", plate);

        var sample = Make("DropdownSample", canvas, 0f, -6f);
        var withoutPlaceholder = Make("Dropdown", sample, 0f, 0f).AddComponent<TMP_Dropdown>();
        var withPlaceholder = Make("DropdownPlaceholder", sample, 0f, 0f).AddComponent<TMP_Dropdown>();
        // The two dropdowns differ only in this starting value; Program's dropdown command picks
        // one of them by the word "with".
        withPlaceholder.value = -1;
        Add<DropdownSample>(sample, ("text", Make("Text", sample, 0f, 0f).AddComponent<TextMeshProUGUI>()),
            ("dropdownWithoutPlaceholder", withoutPlaceholder), ("dropdownWithPlaceholder", withPlaceholder));
        // This is only a text component: Program.Type feeds characters through PhoneValidator and
        // writes the result here.
        Make("PhoneField", canvas, 0f, -7f).AddComponent<TextMeshProUGUI>();
        PhoneValidator = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        PhoneCaret = 0;

        // The row of stations above the chef's path (y 1.5), one every two units.
        void Dispenser(string name, float x, Grappable item)
        {
            // Each dispenser is a root with tag and layer "Dispenser" and a solid 1 by 1 box; for
            // example, BreadDispenser at x -10 holds the whole loaf as _objectDispender.
            var go = Make(name, null, x, 1.5f, "Dispenser", "Dispenser");
            Draw(go, name.ToLowerInvariant(), 0, "Default");
            Box(go, 1f, 1f);
            Add<ObjectsDispenser>(go, ("_objectDispender", item));
        }
        Dispenser("BreadDispenser", -10f, bread);
        Dispenser("MeatDispenser", -8f, meat);
        Dispenser("PlateDispenser", -6f, plate);
        Dispenser("ConeDispenser", -4f, cone);
        Dispenser("CupDispenser", -2f, cup);

        // This is the only Surface, at x 0 between the dispensers and the machines, and its item
        // point is at its centre.
        var counter = Make("Counter", null, 0f, 1.5f, "Surface", "Surface");
        Draw(counter, "counter", 0, "Default");
        Box(counter, 1f, 1f);
        Add<Surface>(counter, ("_childSurface", Make("Point", counter, 0f, 0f).transform));

        // Every machine gets the same layout: item point at its centre, drop point 0.3 below, cue
        // 1 above at order 5, and a canvas slider at its x and y 3.
        T Station<T>(string name, float x, MachineType type, float seconds, params IngredientStatus[] accepted) where T : Machine
        {
            var go = Make(name, null, x, 1.5f, "Usable", "Usable");
            Draw(go, name.ToLowerInvariant(), 0, "Default");
            // The trigger reaches down over the chef's path: the cue's range, and the hands' ray starts in it.
            var range = Box(go, 1.2f, 3f);
            range.isTrigger = true;
            // On a station at y 1.5, height 3 with offset -1 centres the box at y 0.5, spanning y
            // -1 to 2, so it covers the chef's row at y 0.
            range.offset = new Vector2(0f, -1f);
            var itemPoint = Make("ItemPoint", go, 0f, 0f);
            var dropPoint = Make("DropPoint", go, 0f, -0.3f);
            var cue = Make("Cue", go, 0f, 1f);
            Draw(cue, "cue", 5, "Default");
            Add<DialogueTrigger>(go, ("visualCue", cue));
            return Add<T>(go, ("_childSurface", itemPoint.transform), ("_machineType", type),
                ("_ingredientsAcepted", new List<IngredientStatus>(accepted)), ("_dropPoint", dropPoint.transform),
                ("_timeToDone", seconds), ("_slider", Make(name + "Slider", canvas, x, 3f).AddComponent<Slider>()));
        }
        // This is the only station that accepts two statuses; it also gets a separate root at
        // (2.5, 2.2) as its second point, and the slice prefab.
        var cuttTable = Station<CuttTable>("CuttTable", 2f, MachineType.CuttTable, 2f, IngredientStatus.NeedsCut, IngredientStatus.IsBread);
        Set(cuttTable, "_secondPoint", Make("CuttTableSecondPoint", null, 2.5f, 2.2f).transform);
        Set(cuttTable, "_secondBread", slice);
        Station<Parrilla>("Parrilla", 4f, MachineType.Parrilla, 3f, IngredientStatus.NeedsCook);
        // With no statuses given, the IceCream and CupCola machines accept an empty list, and each
        // gets its filled dish prefab instead.
        Set(Station<IceCreamMachine>("IceCreamMachine", 6f, MachineType.IceCreamMachine, 2f), "_iceCreamComplete", iceCream);
        Set(Station<CupColaMachine>("CupColaMachine", 8f, MachineType.CupColaMachine, 2f), "_cupColaComplete", cola);

        var delivery = Make("DeliveryZone", null, 10f, 1.5f, "Delivery", "Usable");
        Draw(delivery, "delivery", 0, "Default");
        Box(delivery, 1f, 1f);
        delivery.AddComponent<DeliveryZoneController>();

        var light = Make("Light", null, 0f, 4f);
        light.AddComponent<Light2D>();
        Add<TitilarLuzScript>(light, ("tiempoEncendido", 0.2f), ("tiempoApagado", 0.1f), ("tiempoEncendido2", 0.1f),
            ("tiempoApagado2", 0.1f), ("tiempoEncendido3", 0.3f), ("tiempoApagado3", 0.1f), ("tiempoEncendido4", 0.1f),
            ("tiempoApagado4", 0.2f), ("tiempoEncendido5", 0.4f), ("tiempoApagado5", 0.4f));

        var stats = ScriptableObject.CreateInstance<ActorStats>();
        Set(stats, "_stats", new Stats { CurrentMovementSpeed = 5f, WalkSpeed = 5f, RunSpeed = 8f });
        // Program.Queue finds the chef by the "Player" tag; its Rigidbody2D and Animator keep
        // their defaults.
        var chef = Make("Chef", null, 0f, 0f, "Player");
        Draw(chef, "chef", 1, "Characters");
        Box(chef, 0.8f, 0.8f);
        chef.AddComponent<Rigidbody2D>();
        chef.AddComponent<Animator>();
        var hand = Make("Hand", chef, 0f, 0f);
        // The hold point sits 0.6 to the right of the hand, and the hand's laser length is 1.5.
        var hands = Add<HandsController>(hand, ("_laserLength", 1.5f), ("_objectsGrabbed", Make("HoldPoint", hand, 0.6f, 0f).transform));
        Add<Character>(chef, ("_stats", stats), ("_handController", hands));
        chef.AddComponent<MovementController>();
        Add<InputManager>(chef, ("_handPosition", hand.transform), ("_run", KeyCode.LeftShift));
    }

    static GameObject Make(string name, GameObject parent, float x, float y, string tag = "Untagged", string layer = "Default")
    {
        var go = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // localPosition is set after SetParent, so x and y are relative to the parent, or world
        // coordinates for a root.
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static T Add<T>(GameObject go, params (string, object)[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        foreach (var (field, value) in fields) Set(component, field, value);
        return component;
    }

    /// <summary>Sets a serialized field, private ones of base classes too, as the scene file does.</summary>
    static void Set(object target, string field, object value)
    {
        FieldInfo info = null;
        // The loop walks from the runtime type up through its bases; the throw fires only when
        // BaseType is null after object has been searched, so a wrong name ends in
        // MissingFieldException. DeclaredOnly is used per level because GetField skips private
        // fields of base classes.
        for (var type = target.GetType(); info == null; type = type.BaseType ?? throw new MissingFieldException(target.GetType().Name, field))
            info = type.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info.SetValue(target, value);
    }

    /// <summary>
    /// Each call makes a new Sprite, so two uses of one name give different objects that share only
    /// the name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static void Draw(GameObject go, string sprite, int order, string sortingLayer)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        renderer.sortingOrder = order;
        renderer.sortingLayerName = sortingLayer;
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }
}
