/*
 * Base for tile components whose Execute is reached through Tile.ExecuteActions after the marker
 * lands on the tile.
 */
using UnityEngine;

[RequireComponent (typeof(Tile))]
public abstract class AbstractTileAction : MonoBehaviour 
{
    public abstract void Execute ();
}
