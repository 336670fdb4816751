/*
 * Holds the player's deck, discard pile and two face-up choices. RefreshCards sends both current
 * choices to the discard. DrawCards then fills each empty slot with a random card that is valid
 * from the marker's current tile, and refreshes the card UI. A drawn card sits only in its choice
 * slot until the next refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardManager : MonoBehaviour 
{
    public List<Card> playerDeck;
    public List<Card> playerDiscard;
    public Card choice1;
    public Card choice2;
    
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

    public void RefreshCards ()
    {
        if (choice1 != null)
            playerDiscard.Add (choice1);
        if (choice2 != null)
            playerDiscard.Add (choice2);
        
        choice1 = null;
        choice2 = null;

        DrawCards ();
    }

    public void DrawCards ()
    {
        if (choice1 == null)
            choice1 = DrawValidCard ();
        
        if (choice2 == null)
            choice2 = DrawValidCard ();

        FindObjectOfType<UIManager>().updateFaceupCards ();
    }

    /// <summary>
    /// Returns a valid card taken from the deck, or null when no card in the deck or discard is
    /// valid. Invalid cards drawn along the way are held aside and then go to the discard, so each
    /// card is tried at most once.
    /// </summary>
    public Card DrawValidCard ()
    {
        if (playerDeck.Count == 0)
        {
            playerDeck.AddRange (playerDiscard);
            playerDiscard.Clear ();
        }


        //invalid cards wait aside until the search ends, so that refilling the deck does not draw them again
        var invalidCards = new List<Card> ();
        // The bound is the card total across the three lists. It stays fixed because each pass
        // either returns or moves one deck card into invalidCards. Example: a deck of 3 and an
        // empty discard with none valid gives three passes, then all three go to the discard. With
        // both lists empty, the loop is skipped.
        for (int i = 0; i < playerDeck.Count + playerDiscard.Count + invalidCards.Count; i++)
        {

            var cardIndex = Random.Range (0, playerDeck.Count);
            var card = playerDeck[cardIndex];
            playerDeck.RemoveAt (cardIndex);

            if (card.IsValid () )
            {
                playerDiscard.AddRange (invalidCards);
                return card;
            }

            if (playerDeck.Count == 0)
            {
                playerDeck.AddRange (playerDiscard);
                playerDiscard.Clear ();
            }

            invalidCards.Add (card);
        }

        playerDiscard.AddRange (invalidCards);
        return null;


    }
}
