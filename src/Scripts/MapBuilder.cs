using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof(TileManager)) ]
public class MapBuilder : MonoBehaviour
{
    public int mapSize;
    public float tileDistanceHorizontal;
    public float tileDistanceVertical;
    public float tileOffsetUp;
    public float tileOffsetDown;
    public float levelOffset;

    TileManager tileManager;
    Stack<GameObject> levels;
    public int DEBUG_tilecount;
    #region Unity MonoBehaviour code stubs
    void Init ()
    {
    }

    // Use this for initialization
    void Start ()
    {
        levels = new Stack<GameObject> ();
        GenerateMap ();
    }

    // Update is called once per frame
    void Update ()
    {
    }
    #endregion

    /// <summary>
    /// Adds a new triangular level with mapSize rows, pushes older levels back, rebuilds the grid
    /// and places the player on its centre tile.
    /// </summary>
    public void GenerateMap ()
    {
        if (tileManager == null)
            tileManager = FindObjectOfType<TileManager> ();
        
        //Traversing through the stack shifts each existing level down, not just a single one.
        foreach (var level in levels)
        {
            // Runs before the push, so the new level stays where it was created and only older
            // ones move.
            level.transform.Translate (new Vector3 (0f, 0f, levelOffset));
        }
        // Names follow the count, e.g. the first call makes "Level 1".
        levels.Push (new GameObject ("Level " + (levels.Count + 1)));
        
        
        // Integer division happens before FloorToInt: mapSize 10 gives 20 / 3 = 6.
        var heroRow = Mathf.FloorToInt (mapSize * 2 / 3);
        // Row r holds 2r+1 tiles, so this is their middle index: row 6 gives 13 / 2 = 6.
        var heroColumn = Mathf.FloorToInt (((heroRow + 1) * 2 - 1) / 2);
        
        // Stored as (column, row), the same x, y order as tile coordinates.
        tileManager.centre = new Vector2Int (heroColumn, heroRow);
        
        //initialize the 2d list
        tileManager.tiles = new List<List<Tile>> ();

        for (int i = 0; i < mapSize; i++)
        {

            //add a new nested list, 
            //will have two more elements than the previos level.
            //to represent this level
            tileManager.tiles.Add (new List<Tile> ());

            // Row i holds 2i+1 tiles: 1, 3, 5 and so on.
            for (int j = 0; j < (i + 1) * 2 - 1; j++)
            {
                // Never reset, so it keeps counting across every map built.
                DEBUG_tilecount++;

                Tile newTile;
                if (i == heroRow && j == heroColumn)
                {
                    // The start tile is always the initial tile from the set; every other tile is
                    // a random pick.
                    newTile = tileManager.tileSet.initialTile;
                }
                else
                {
                    // The random pool must not be empty, or the index below throws.
                    int tileIndex = Random.Range (0, tileManager.tileSet.tiles.Count);
                    newTile = tileManager.tileSet.tiles[tileIndex];
                }

                var newTileObject = Instantiate (newTile);
                newTileObject.transform.SetParent (levels.Peek ().transform);
                
                tileManager.tiles[i].Add (newTileObject);

                //To create a beautiful triangle formation we need
                //to offset the horizontal placement based on the number of tiles
                //This is achieved by using this forumla: horizontalOffset = -spacing * count/2 + spacing * tile
                newTileObject.transform.Translate (new Vector3 (
                    tileDistanceHorizontal * j - (tileDistanceHorizontal * ((i + 1) * 2 - 1) / 2f),
                    tileDistanceVertical * -i,
                    0));
                
                //Because the model of the tile is a single triangle and not a square
                //we need to rotate 180deg every second tile
                if (j % 2 == 1)
                {
                    // Odd columns point down; movement rules and key mapping both read this flag.
                    newTileObject.inverted = true;
                    newTileObject.transform.Rotate (Vector3.forward, 180f);
                    newTileObject.transform.Translate (new Vector3 (
                        0,
                        tileOffsetDown,
                        0));
                }
                else
                {
                    newTileObject.transform.Translate (new Vector3 (
                        0,
                        tileOffsetUp,
                        0));
                }
                
                // Stored as (x, y) = (column, row), matching tiles[y][x] lookups.
                newTileObject.coordinates = new Vector2Int (j, i);
            }
        }
        
        // Must come last: placing the player draws cards, and those check moves against this new
        // grid.
        FindObjectOfType<PlayerManager>().PlacePlayer (tileManager.centre);
    }
}
