using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// initialTile always fills the start position. tiles is both the random pool and the source for
/// category replacements.
/// </summary>
public class TileSet : MonoBehaviour 
{
    public Tile initialTile;
    public Rigidbody tilePlainModel;
    public Rigidbody tilePlainVisitedModel;
    public MeshRenderer iconHolder;
    
    public List<Tile> tiles;

    public List<TileCategory> categories;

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
}
