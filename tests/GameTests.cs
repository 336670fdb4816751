/*
 * Plays the example's scene through the engine stubs under xUnit: each test rebuilds it with
 * Example.BuildScene, may narrow the tile set and change inspector values before the first frame,
 * then drives it with Example.Command and checks the managers' state. The scene lives in static
 * engine state, so a test must rebuild it before reading anything, and the FindObjectOfType-based
 * helpers see whatever scene was built last. The shared asserts hold the rules each position must
 * meet: on a fresh map the hero stands at its centre on the Crossroads, and each shown card button
 * matches a dealt card that is a valid move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Each test plays the example's own scene, frame by frame, with the example's commands.
public class GameTests
{
    static T Find<T> () where T : Object
    {
        return Object.FindObjectOfType<T> ();
    }

    // Builds the example's scene, sets inspector values, and runs the first frame. With a tile name,
    // every tile of the map but the initial one is that tile.
    static void Start (string tileName, Action inspector = null)
    {
        Example.BuildScene ();
        var tileSet = Find<TileSet> ();
        // Only tiles of that name remain; a name with no match leaves the list empty, and the
        // initial tile, held apart, is unaffected.
        tileSet.tiles = tileSet.tiles.Where (tile => tile.tileName == tileName).ToList ();
        // Runs before the first frame, so Start methods already see the changed values.
        inspector?.Invoke ();
        Engine.Frame ();
    }

    static Vector2Int Hero ()
    {
        return Find<PlayerManager> ().playerMarker.location;
    }

    static void AssertHeroOnNewMap (List<List<Tile>> oldMap)
    {
        var tiles = Find<TileManager> ();
        // With a null old map this only requires that a map exists.
        Assert.NotSame (oldMap, tiles.tiles);
        Assert.Equal ((tiles.centre.x, tiles.centre.y), (Hero ().x, Hero ().y));
        Assert.Equal ("Crossroads", tiles.GetTile (Hero ()).tileName);
        Assert.Equal ("Crossroads", Find<UIManager> ().mainText.text);
    }

    // The deck, the discard and the face-up choices
    static List<Card> AllCards ()
    {
        var cards = Find<CardManager> ();
        return cards.playerDeck.Concat (cards.playerDiscard).Append (cards.choice1).Append (cards.choice2)
            .Where (card => card != null).ToList ();
    }

    static void AssertChoicesValid ()
    {
        var cards = Find<CardManager> ();
        var ui = Find<UIManager> ();
        foreach (var (button, card) in new[] { (ui.card1, cards.choice1), (ui.card2, cards.choice2) })
        {
            Assert.Equal (card != null, button.gameObject.activeSelf);
            if (card != null)
            {
                Assert.Same (card.directionSprite, button.image.sprite);
                Assert.True (Find<PlayerManager> ().ValidateMove (card.GetComponent<CardActionMove> ().direction));
            }
        }
    }

    [Fact]
    public void TheGameStartsOnTheInitialTileWithTwoValidCards ()
    {
        Example.BuildScene ();
        Engine.Frame ();
        var tiles = Find<TileManager> ();
        Assert.Equal (Find<MapBuilder> ().mapSize, tiles.tiles.Count);
        // Row y holds 2y + 1 tiles: on a map of six rows, row 0 has 1 tile and row 5 has 11.
        Assert.All (tiles.tiles, row => Assert.Equal (2 * tiles.tiles.IndexOf (row) + 1, row.Count));
        AssertHeroOnNewMap (null);
        Assert.Equal ("Roads part here, each to its own tale.", Find<UIManager> ().descText.text);
        Assert.NotNull (Find<CardManager> ().choice2);
        AssertChoicesValid ();
    }

    [Fact]
    public void ArrowKeysMoveTheHeroAlongTheSidesOfItsTriangle ()
    {
        Start ("Meadow");
        // from x 4, y 4, pointing up; then a visited tile, a key of the other orientation and the map's edge are refused
        var steps = "down 5 5, right 6 5, right 7 5, up 6 4, left 5 4, left 5 4, down 5 4, up 4 3, left 3 3, left 2 3,"
            + " left 1 3, up 0 2, left 0 2";
        // Each step is a command followed by the x and y expected after it; a refused command
        // leaves the position of the step before.
        foreach (var step in steps.Split (", "))
        {
            var words = step.Split (' ');
            Example.Command (words[0]);
            Assert.Equal (words[1] + " " + words[2], Hero ().x + " " + Hero ().y);
            var tile = Find<TileManager> ().GetTile (Hero ());
            var ui = Find<UIManager> ();
            Assert.Equal (("Meadow", "Grass as far as you can see."), (ui.mainText.text, ui.descText.text));
            Assert.True (tile.visited);
            // After landing, the test requires the tile's only child to be the visited plain
            // model.
            Assert.Equal ("Plain visited", tile.transform.GetChild (0).name);
            Assert.Equal (1, tile.transform.childCount);
        }
    }

    [Fact]
    public void CardButtonsPlayTheirMoveAndDealNewValidCards ()
    {
        Start ("Meadow");
        var cards = Find<CardManager> ();
        var deckRow = Find<UIManager> ().cardUIContainer;
        foreach (var command in new[] { "1", "2" })
        {
            var played = command == "1" ? cards.choice1 : cards.choice2;
            var destination = Find<PlayerManager> ().CalculateDestination (played.GetComponent<CardActionMove> ().direction);
            Example.Command (command);
            Assert.Equal ((destination.x, destination.y), (Hero ().x, Hero ().y));
            // Playing a card neither adds nor loses one: the six cards from BuildScene stay split
            // among the deck, the discard and the choices.
            Assert.Equal (6, AllCards ().Count);
            Assert.Contains (played, AllCards ());
            AssertChoicesValid ();
            // The deck row shows one small card per deck and discard card, plus the Panel at index
            // 0.
            Assert.Equal (cards.playerDeck.Count + cards.playerDiscard.Count + 1, deckRow.childCount);
            Assert.Equal ("Panel", deckRow.GetChild (0).name);
        }
    }

    [Fact]
    public void OnlyValidCardsAreDealtAndAnEmptyDeckIsRefilled ()
    {
        // the hero starts pointing up on a map of six rows, pointing down on one of two; the one valid card
        // waits in the discard, and when no card is valid the second choice stays empty and hidden
        foreach (var (mapSize, refused, valid) in new[] { (6, "N SE SW", "S"), (2, "S NE NW", "N") })
        {
            Start ("Meadow", () =>
            {
                Find<MapBuilder> ().mapSize = mapSize;
                var cards = Find<CardManager> ();
                // The valid card is added to the discard while it is still in the deck; the next
                // line then drops it from the deck along with every other card not refused. For
                // the six-row map this leaves N, SE and SW in the deck and only S in the discard,
                // so dealing S needs the discard refilled into the deck.
                cards.playerDiscard.AddRange (cards.playerDeck.Where (card => card.directionSprite.name == valid));
                cards.playerDeck.RemoveAll (card => !refused.Split (' ').Contains (card.directionSprite.name));
            });
            Assert.Equal (valid, Find<CardManager> ().choice1.directionSprite.name);
            Assert.Null (Find<CardManager> ().choice2);
            AssertChoicesValid ();
        }
    }

    [Fact]
    public void TheBKeyBuildsANewMapAndSinksTheOldOne ()
    {
        Start ("Meadow");
        var tiles = Find<TileManager> ();
        var oldMap = tiles.tiles;
        // The tile's parent is its level object, read before b so that its later position can be
        // checked.
        var oldLevel = tiles.GetTile (Hero ()).transform.parent;
        Example.Command ("down");
        Example.Command ("b");
        AssertHeroOnNewMap (oldMap);
        // After b the old level sits levelOffset along z, and the new level sits at zero.
        Assert.Equal (Find<MapBuilder> ().levelOffset, oldLevel.position.z);
        Assert.Equal (0f, tiles.GetTile (Hero ()).transform.parent.position.z);
        AssertChoicesValid ();
    }

    [Fact]
    public void ANewMapIsBuiltWhenNoMoveIsLeft ()
    {
        // on a map of two rows the hero starts pointing down at x 1, y 1; the tile above has no way on
        Start ("Meadow", () => Find<MapBuilder> ().mapSize = 2);
        var oldMap = Find<TileManager> ().tiles;
        Example.Command ("up");
        AssertHeroOnNewMap (oldMap);
    }

    [Fact]
    public void LandingOnATileRunsItsActions ()
    {
        foreach (var giver in new[] { "Shrine", "Market" })
        {
            Start (giver);
            Example.Command ("down");
            // Each giver adds one card to the six, seven in all.
            Assert.Equal (7, AllCards ().Count);
        }

        Start ("Chasm");
        var oldMap = Find<TileManager> ().tiles;
        // The chasm's breakup ends on a new map.
        Example.Command ("down");
        AssertHeroOnNewMap (oldMap);
    }

    [Fact]
    public void TheWoodcutterTurnsTheUnvisitedForestsIntoMeadows ()
    {
        Start ("Woodcutter");
        var tileSet = Find<TileSet> ();
        // the forests become copies of the initial tile, a meadow; the share to change is 1
        var meadow = tileSet.initialTile.category;
        // With only the initial tile to draw from, every replacement is a copy of it, so its
        // category is known.
        tileSet.tiles = new List<Tile> { tileSet.initialTile };
        var tiles = Find<TileManager> ();
        // These are copies of the rows, so the old tile references survive the replacement and can
        // be compared.
        var before = tiles.tiles.Select (row => row.ToList ()).ToList ();
        var level = tiles.GetTile (Hero ()).transform.parent;
        Example.Command ("down");
        Assert.Equal ("Woodcutter", tiles.GetTile (Hero ()).tileName);
        for (int y = 0; y < before.Count; y++)
        {
            for (int x = 0; x < before[y].Count; x++)
            {
                var old = before[y][x];
                var now = tiles.tiles[y][x];
                // Tiles visited by now keep their object; every other tile is replaced.
                if (old.visited)
                    Assert.Same (old, now);
                else
                {
                    Assert.Same (meadow, now.category);
                    // The copy keeps the place, orientation and level of the tile it replaces.
                    Assert.Equal ((x, y, old.inverted), (now.coordinates.x, now.coordinates.y, now.inverted));
                    Assert.Same (level, now.transform.parent);
                }
            }
        }
    }

    [Fact]
    public void TheEndIsShownOnceHappilyEverAfterIsSet ()
    {
        Start ("Meadow");
        Find<GameManager> ().happilyEverAfter = true;
        // The flag is set after the first frame, so the next frame's Update shows the ending.
        Engine.Frame ();
        Assert.Equal ("And they lived happily ever after...", Find<UIManager> ().mainText.text);
    }
}
