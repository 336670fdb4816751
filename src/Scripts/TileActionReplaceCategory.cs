using UnityEngine;

public class TileActionReplaceCategory : AbstractTileAction 
{
    public TileCategory categorieToRemove;
    public TileCategory categorieToAdd;
    public float percentageToChange = 1f;

    #region implemented abstract members of AbstractTileAction
    public override void Execute ()
    {
    }
    #endregion
}
