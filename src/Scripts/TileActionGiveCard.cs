/*
 * Tile action that adds its configured card to the deck, where later draws can pick it.
 */
using UnityEngine;

public class TileActionGiveCard : AbstractTileAction 
{
    public Card card;

    #region implemented abstract members of AbstractTileAction

    public override void Execute ()
    {
        FindObjectOfType<CardManager>().playerDeck.Add (card);
    }

    #endregion
}
