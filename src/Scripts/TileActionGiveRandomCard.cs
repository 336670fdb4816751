using UnityEngine;
using System.Collections.Generic;

public class TileActionGiveRandomCard : AbstractTileAction 
{
    public List<Card> cards;
    #region implemented abstract members of AbstractTileAction

    /// <summary>
    /// cards must be non-empty. The integer Random.Range excludes its upper bound, so every entry
    /// can be picked.
    /// </summary>
    public override void Execute ()
    {
        //select a random card from the list and give it
        FindObjectOfType<CardManager>().playerDeck.Add (cards[ Random.Range (0, cards.Count) ] ) ;
    }

    #endregion
}
