/*
 * Swaps a random share of the unvisited tiles of one category for random tile-set tiles of another
 * category.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileActionReplaceCategory : AbstractTileAction 
{
    public TileCategory categorieToRemove;
    public TileCategory categorieToAdd;
    /// <summary>
    /// Fraction of matching tiles to replace; 1 replaces them all.
    /// </summary>
    public float percentageToChange = 1f;

    #region implemented abstract members of AbstractTileAction
    public override void Execute ()
    {
        var tileManager = FindObjectOfType<TileManager> ();
        var existing = new List<Tile> ();

        foreach (var row in tileManager.tiles)
        {
            foreach (var tile in row)
            {
                if (tile.category == categorieToRemove && !tile.visited)
                    existing.Add (tile);
            }
        }

        //keep only the share to change, picked at random
        var count = Mathf.FloorToInt (existing.Count * percentageToChange);
        // The count rounds down: seven matches at 0.5 give 3, so random tiles are dropped until
        // three remain. A fraction above 1 drops none.
        while (existing.Count > count)
            existing.RemoveAt (Random.Range (0, existing.Count));

        // Throws if the tile set has no tile of categorieToAdd, even when nothing matched.
        tileManager.ReplaceTiles (existing, new List<TileCategory> { categorieToAdd });
    }
    #endregion
}
