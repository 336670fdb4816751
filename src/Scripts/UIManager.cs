/*
 * Connects input and the on-screen interface to the game. Each frame, Update maps the arrow keys
 * to the three directions allowed by the current tile and passes them to PlayerManager.Move, and B
 * builds a new map. The card methods show the two face-up choices as buttons, run a choice's
 * actions when selected, and lay out small images of every card in the deck and discard.
 * displayTileInfo shows the name and description of the tile under the marker.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIManager : MonoBehaviour 
{
    PlayerManager pManager;
    TileManager tManager;
    MapBuilder mBuilder;
    CardManager cManager;
    PlayerMarker pMarker;

    Vector2Int currentPosition;
    public Text mainText;
    public Text descText;
    public Button card1;
    public Button card2;
    public Text button1Text;
    public Text button2Text;
    public Sprite textureNW;
    public RectTransform cardUIContainer;
    public RectTransform cardUISmall;
    public float cardUISmallOffset;

    #region Unity MonoCode Stubs
    void Init () 
    {
    }

    // Use this for initialization
    void Start () 
    {
        // Text starts empty and is filled in once the marker is placed.
        mainText.text = string.Empty;
        descText.text = string.Empty;
        button1Text.text = string.Empty;
        button2Text.text = string.Empty;
    }
	
    // Update is called once per frame
    void Update () 
    {
        // Managers are found on first need; the marker must already exist, since its location is
        // read just below.
        if (pManager == null)
            pManager = FindObjectOfType<PlayerManager> ();
        if (tManager == null)
            tManager = FindObjectOfType<TileManager> ();
        if (mBuilder == null)
            mBuilder = FindObjectOfType<MapBuilder> ();


        // Only keys that fit the tile's orientation are read: up, left and right on an inverted
        // tile, and down, left and right on an upright one. Move ignores any step that fails
        // validation.
        if (tManager.GetTile (pManager.playerMarker.location).inverted)
        {
            if (Input.GetKeyDown (KeyCode.UpArrow))
                pManager.Move (MoveDirection.N);

            if (Input.GetKeyDown (KeyCode.LeftArrow))
                pManager.Move (MoveDirection.SW);
            if (Input.GetKeyDown (KeyCode.RightArrow))
                pManager.Move (MoveDirection.SE);

        }
        else
        {
            if (Input.GetKeyDown (KeyCode.DownArrow))
                pManager.Move (MoveDirection.S);
            if (Input.GetKeyDown (KeyCode.LeftArrow))
                pManager.Move (MoveDirection.NW);
            if (Input.GetKeyDown (KeyCode.RightArrow))
                pManager.Move (MoveDirection.NE);
        }


        // B builds a new map level at any time and re-places the player.
        if (Input.GetKeyDown (KeyCode.B))
            mBuilder.GenerateMap ();
    }
    #endregion

    public void displayGameEndSuccess ()
    {
        mainText.text = "And they lived happily ever after...";
    }

    /// <summary>
    /// Hides the button for an empty choice, which happens when no valid card was found, and then
    /// rebuilds the deck strip.
    /// </summary>
    public void updateFaceupCards ()
    {
        if (cManager == null)
            cManager = FindObjectOfType<CardManager> ();

        if (cManager.choice1 != null)
        {
            card1.gameObject.SetActive (true);
            card1.image.sprite = cManager.choice1.directionSprite;
        }
        else
            card1.gameObject.SetActive (false);


        if (cManager.choice2 != null)
        {
            card2.gameObject.SetActive (true);
            card2.image.sprite = cManager.choice2.directionSprite;
        }
        else
            card2.gameObject.SetActive (false);

        displayCardChoices ();
    }

    /// <summary>
    /// Runs the first face-up card's actions; a successful move refreshes both choices through the
    /// card manager.
    /// </summary>
    public void selectCard1 ()
    {
        if (cManager == null)
            cManager = FindObjectOfType<CardManager> ();

        cManager.choice1.ExecuteActions ();
    }

    public void selectCard2 ()
    {
        if (cManager == null)
            cManager = FindObjectOfType<CardManager> ();

        cManager.choice2.ExecuteActions ();
    }

    /// <summary>
    /// The tile manager and marker are looked up on every call, so the text is right even before
    /// Update has run.
    /// </summary>
    public void displayTileInfo ()
    {
        tManager = FindObjectOfType<TileManager> ();


        pMarker = FindObjectOfType<PlayerMarker> ();

        mainText.text = tManager.GetTile (pMarker.location).tileName;
        descText.text = tManager.GetTile (pMarker.location).tileDesc;
    }

    public void displayCardChoices ()
    {
        if (cManager == null)
            cManager = FindObjectOfType<CardManager> ();

        var allCards = new List<Card> ();
        // The strip lists the deck and discard only; the two face-up choices are held outside both
        // lists.
        allCards.AddRange (cManager.playerDeck);
        allCards.AddRange (cManager.playerDiscard);



        // Clears earlier card images, keeping any child named Panel. Destroy takes effect at the
        // end of the frame, so child indices stay stable during this loop.
        for (int i = 0; i < cardUIContainer.childCount; i++)
        {
            if (cardUIContainer.GetChild (i).name != "Panel")
                Destroy (cardUIContainer.GetChild (i).gameObject);
        }

        for (int i = 0; i < allCards.Count; i++)
        {
            
            var cardPanel = Instantiate (cardUISmall);
    
            cardPanel.SetParent (cardUIContainer.transform, false);
            
            // Integer division spreads the images outward from the centre on alternating sides: i
            // = 0, 1, 2, 3, 4 give 0, +1, -1, +2 and -2 times cardUISmallOffset.
            cardPanel.Translate ( new Vector3 ( ( ( (i+1)/2 )) * ( (i % 2 != 0) ? 1 : -1 ) * cardUISmallOffset, 0, 0 ));
            

            
            cardPanel.GetComponent<Image> ().sprite = allCards[i].directionSprite;
        }
        
    }

}
