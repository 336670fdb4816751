using UnityEngine;

/// <summary>
/// Tiles are matched by reference to these objects, so they must share the same category instance.
/// </summary>
public class TileCategory : MonoBehaviour 
{
    public Rigidbody tileBaseModel;
    
    #region Unity MonoBehaviour code stubs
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
    #endregion
}
