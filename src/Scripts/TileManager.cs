/*
 * Owns the grid of live tiles for the current map and swaps tiles in place. MapBuilder fills tiles
 * and centre, other scripts read cells through GetTile, and ReplaceTiles puts fresh instances of
 * chosen categories at the same grid positions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TileManager : MonoBehaviour 
{
    public TileSet tileSet;
    /// <summary>
    /// Indexed as tiles[y][x], where row y holds 2y+1 tiles; the list is rebuilt for every new map.
    /// </summary>
    public List<List<Tile>> tiles;
    /// <summary>
    /// Starting cell of the current map, where the player is placed.
    /// </summary>
    public Vector2Int centre;
    

    void Init () 
    {
    }

    // Use this for initialization
    void Start () 
    {
    
    }
	
    // Update is called once per frame
    void Update () 
    {
    
    }

    public Tile GetTile (Vector2Int coordinates)
    {
        // Throws with both coordinates when the row or column lies past the end of the grid.
        if (coordinates.y < tiles.Count && coordinates.x < tiles[coordinates.y].Count)
        {
            return tiles[coordinates.y][coordinates.x];
        }
        else
            throw new System.Exception ("Fetching non existent tile. y: " + coordinates.y
                + ", x: " + coordinates.x);
    }

    
    /// <summary>
    /// Collects every tile-set prefab whose category is in replacementCategories, then puts a
    /// random one of them in place of each existing tile. A prefab matched by a category listed
    /// twice is added twice, so it is drawn more often.
    /// </summary>
    public void ReplaceTiles (List<Tile> existing, List<TileCategory> replacementCategories)
    {
        var existingReplacements = new List<Tile> ();


        //get the list of tiles with the matching category
        foreach (var tile in tileSet.tiles)
        {
            foreach (var category in replacementCategories)
            {
                if (tile.category == category)
                    existingReplacements.Add (tile);
            }
        }

        // Throws before any tile changes when nothing matches.
        if (existingReplacements.Count == 0)
            throw new System.Exception ("No replacement tiles of the category specified.");
    
        foreach (var existingTile in existing)
        {
            var newTile = Instantiate (
                      existingReplacements[ Random.Range (0, existingReplacements.Count) ],
                      existingTile.transform.position,
                      existingTile.transform.rotation) as Tile;

            // The new tile takes its orientation, coordinates and parent level from the tile it
            // replaces. The grid slot points at the new tile before the old object is destroyed.
            newTile.inverted = existingTile.inverted;
            newTile.coordinates = existingTile.coordinates;
            newTile.transform.SetParent (existingTile.transform.parent);
            
            tiles[existingTile.coordinates.y][existingTile.coordinates.x] = newTile;
            Debug.Log ("destroying tile: " + existingTile.ToString ());
            Destroy (existingTile.gameObject);
        }
        
    }
}
