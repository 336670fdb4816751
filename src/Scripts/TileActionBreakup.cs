/*
 * Tile action that builds a new map level, shifting earlier levels along and re-placing the
 * player.
 */
using UnityEngine;

public class TileActionBreakup : AbstractTileAction 
{

    #region implemented abstract members of AbstractTileAction

    public override void Execute ()
    {
        FindObjectOfType<MapBuilder>().GenerateMap ();
    }

    #endregion
}
