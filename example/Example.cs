// The start: does Unity's part for the scripts in src/Scripts. It builds the scene a Unity scene would hold,
// runs frames, turns typed commands into key presses and card-button clicks, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    /// <summary>
    /// Commands that name a key; Command presses it for one frame, since Engine.Frame clears the
    /// pressed keys once every Update has run.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow },
        { "right", KeyCode.RightArrow }, { "b", KeyCode.B }
    };

    public static void Main ()
    {
        // One frame runs before the first print, so every behaviour's Start and first Update have
        // run and the screen has content to show.
        BuildScene ();
        Engine.Frame ();
        Console.WriteLine (Screen ());
        string line;
        while ((line = Console.ReadLine ()) != null && line.Trim () != "quit")
        {
            Command (line.Trim ());
            Console.WriteLine (Screen ());
        }
    }

    // up, down, left, right and b press that key for one frame; 1 and 2 click a card button while it is shown.
    public static void Command (string command)
    {
        // This is looked up again on each command; FindObjectOfType gives the first active object
        // in the scene that carries a UIManager.
        var ui = Object.FindObjectOfType<UIManager> ();
        // A key name wins over the card numbers; a card number whose button is hidden does nothing
        // but the frame below.
        if (keys.ContainsKey (command))
            Engine.Press (keys[command]);
        else if (command == "1" && ui.card1.gameObject.activeSelf)
            ui.selectCard1 ();
        else if (command == "2" && ui.card2.gameObject.activeSelf)
            ui.selectCard2 ();
        // Every command ends with exactly one frame, so an unknown word only advances time, and a
        // pressed key is seen by that frame's Update calls and then cleared.
        Engine.Frame ();
    }

    public static string Screen ()
    {
        var ui = Object.FindObjectOfType<UIManager> ();
        var hero = Object.FindObjectOfType<PlayerMarker> ().location;
        // The deck row's first child is the Panel from BuildScene, so it is filtered out by name;
        // every other child is read through its Image's sprite name, so each of them needs an
        // Image.
        var row = Enumerable.Range (0, ui.cardUIContainer.childCount).Select (ui.cardUIContainer.GetChild)
            .Where (card => card.name != "Panel").Select (card => card.GetComponent<Image> ().sprite.name);
        // Orientation comes from the hero's tile: an inverted tile is shown as pointing down.
        return ui.mainText.text + "\n" + ui.descText.text
            + "\ncards: [1] " + Shown (ui.card1) + "  [2] " + Shown (ui.card2)
            + "\ndeck: " + string.Join (" ", row)
            + "\nhero: x " + hero.x + ", y " + hero.y + ", pointing "
            + (Object.FindObjectOfType<TileManager> ().GetTile (hero).inverted ? "down" : "up") + "\n";
    }

    static string Shown (Button button)
    {
        return button.gameObject.activeSelf ? button.image.sprite.name : "-";
    }

    /// <summary>
    /// NewScene first clears any earlier scene, so this can be called again, as each test does.
    /// Objects are made in the order their Start methods run, since Engine.Frame starts them in
    /// creation order: UI, game, cards, player, then map.
    /// </summary>
    public static void BuildScene ()
    {
        Engine.NewScene ();
        Make<Camera> ("Main Camera");

        var ui = Make<UIManager> ("UI");
        ui.mainText = Make<Text> ("Main text");
        ui.descText = Make<Text> ("Description");
        ui.button1Text = Make<Text> ("Card 1 text");
        ui.button2Text = Make<Text> ("Card 2 text");
        ui.card1 = Make<Button> ("Card 1");
        ui.card1.gameObject.AddComponent<Image> ();
        ui.card2 = Make<Button> ("Card 2");
        ui.card2.gameObject.AddComponent<Image> ();
        // The RectTransform replaces the deck row's plain Transform; the Panel is parented without
        // keeping its world position and stays child 0.
        ui.cardUIContainer = new GameObject ("Deck row").AddComponent<RectTransform> ();
        new GameObject ("Panel").AddComponent<RectTransform> ().SetParent (ui.cardUIContainer, false);
        // A prefab kept out of the scene; its Image goes with every copy Instantiate makes, and
        // Screen reads that Image.
        ui.cardUISmall = Asset<RectTransform> ("Small card");
        ui.cardUISmall.gameObject.AddComponent<Image> ();
        ui.cardUISmallOffset = 30f;

        Make<GameManager> ("Game");

        // One card prefab per MoveDirection value; the tests count six of them.
        var cards = Enum.GetValues<MoveDirection> ().Select (MakeCard).ToList ();
        var cardManager = Make<CardManager> ("Cards");
        // A new list, so taking cards out of the deck never changes the list the market draws
        // from.
        cardManager.playerDeck = new List<Card> (cards);
        cardManager.playerDiscard = new List<Card> ();

        var player = Make<PlayerManager> ("Player");
        player.markerPrefab = Asset<PlayerMarker> ("Hero");
        player.cameraAngle = new Vector3 (-30f, 0f, 0f);
        player.cameraDistance = 10f;

        var map = Make<MapBuilder> ("Map");
        map.mapSize = 6;
        map.tileDistanceHorizontal = 1f;
        map.tileDistanceVertical = 1.7f;
        map.tileOffsetUp = 0.3f;
        map.tileOffsetDown = 0.3f;
        map.levelOffset = 5f;
        var tileSet = map.gameObject.AddComponent<TileSet> ();
        map.gameObject.AddComponent<TileManager> ().tileSet = tileSet;
        tileSet.tilePlainModel = Asset<Rigidbody> ("Plain");
        tileSet.tilePlainVisitedModel = Asset<Rigidbody> ("Plain visited");
        tileSet.iconHolder = Asset<MeshRenderer> ("Icon holder");
        var meadow = Category ("Meadow");
        var forest = Category ("Forest");
        tileSet.categories = new List<TileCategory> { meadow, forest };

        // The initial tile is kept apart from the tiles list, so the tests can narrow that list by
        // name and still keep the initial tile.
        tileSet.initialTile = MakeTile ("Crossroads", "Roads part here, each to its own tale.", meadow);
        var shrine = MakeTile ("Shrine", "A pilgrim leaves you a card.", meadow);
        shrine.gameObject.AddComponent<TileActionGiveCard> ().card = cards[0];
        var market = MakeTile ("Market", "You buy a card from a stall.", meadow);
        market.gameObject.AddComponent<TileActionGiveRandomCard> ().cards = cards;
        var chasm = MakeTile ("Chasm", "The ground breaks up under your feet.", forest);
        chasm.gameObject.AddComponent<TileActionBreakup> ();
        var woodcutter = MakeTile ("Woodcutter", "The forests around fall to the axe.", forest);
        var clearing = woodcutter.gameObject.AddComponent<TileActionReplaceCategory> ();
        clearing.categorieToRemove = forest;
        clearing.categorieToAdd = meadow;
        tileSet.tiles = new List<Tile>
        {
            MakeTile ("Meadow", "Grass as far as you can see.", meadow),
            MakeTile ("Forest", "Old trees close in.", forest),
            shrine, market, chasm, woodcutter
        };
    }

    /// <summary>
    /// The new object joins the scene at once, so it is started, updated and found like any scene
    /// object.
    /// </summary>
    static T Make<T> (string name) where T : Component, new ()
    {
        return new GameObject (name).AddComponent<T> ();
    }

    /// <summary>
    /// Takes the new object and its children out of the scene, so it is never started or found,
    /// only copied by Instantiate.
    /// </summary>
    static T Asset<T> (string name) where T : Component, new ()
    {
        return Engine.Asset (Make<T> (name));
    }

    static Card MakeCard (MoveDirection direction)
    {
        var card = Asset<Card> (direction + " card");
        card.cardName = "Move " + direction;
        // The sprite's name is the direction itself, which Screen prints and the tests compare
        // against.
        card.directionSprite = new Sprite { name = direction.ToString () };
        card.gameObject.AddComponent<CardActionMove> ().direction = direction;
        return card;
    }

    static TileCategory Category (string name)
    {
        var category = Asset<TileCategory> (name);
        category.tileBaseModel = Asset<Rigidbody> (name + " base");
        return category;
    }

    static Tile MakeTile (string name, string text, TileCategory category)
    {
        var tile = Asset<Tile> (name);
        tile.tileName = name;
        tile.tileDesc = text;
        tile.category = category;
        tile.tileTopModel = Asset<MeshRenderer> (name + " top");
        return tile;
    }
}
