using UnityEngine;

/// <summary>
/// Shows the ending text once happilyEverAfter is set.
/// </summary>
public class GameManager : MonoBehaviour 
{
    public bool happilyEverAfter;
    UIManager uManager;
    
    // Use this for initialization
    void Start () 
    {
        uManager = FindObjectOfType<UIManager> ();

        happilyEverAfter = false;

    }
	
    // Update is called once per frame
    void Update () 
    {
        // Checked every frame, so the ending text is rewritten each frame while the flag holds.
        if (happilyEverAfter)
        {
            uManager.displayGameEndSuccess ();
        }
    }
}
