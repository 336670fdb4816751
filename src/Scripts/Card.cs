using UnityEngine;

public class Card : MonoBehaviour 
{
    
    public string cardName;
    public Sprite directionSprite;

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

    /// <summary>
    /// Executes the actions.
    /// </summary>
    public void ExecuteActions ()
    {

        // Runs every attached action in component order; a card with no actions does nothing.
        var actions = this.GetComponents<AbstractCardAction>();


        foreach (var item in actions)
        {
            item.Execute ();
        }
    }

    /// <summary>
    /// Check to see if this card is valid
    /// </summary>
    public bool IsValid ()
    {
        // A card is playable only if every action is valid, so a card with no actions is always
        // valid.
        var actions = this.GetComponents<AbstractCardAction>();
        foreach (var item in actions)
        {
            if (!item.IsValid () ) return false;
        }

        return true;
    }
}
