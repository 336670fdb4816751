/*
 * Puts the marker on a grid cell and applies what follows from landing there. MoveMarker records
 * the location, shows the tile's text, marks the tile visited and rebuilds its model, and aims the
 * camera. It builds a new map when none of the three steps allowed from this tile is valid, and
 * finally runs the tile's actions.
 */
using UnityEngine;

public class PlayerMarker : MonoBehaviour 
{

    public Vector2Int location;
    TileManager tileManager;
    PlayerManager playerManager;
    UIManager uManager;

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

    public void MoveMarker (Vector2Int destination)
    {
        if (tileManager == null)
            tileManager = FindObjectOfType<TileManager> ();
        
        if (playerManager == null)
            playerManager = FindObjectOfType<PlayerManager> ();

        if (uManager == null)
            uManager = FindObjectOfType<UIManager> (); 


        // Set first, because displayTileInfo and the move checks below read the marker's location.
        location = destination;

        var tile = tileManager.GetTile (destination);
        uManager.displayTileInfo ();

        transform.position = tile.transform.position;
        
        // Marking the tile visited before SpawnModel gives it the visited model with no icon, and
        // it keeps later steps from returning here.
        tile.visited = true;
        tile.SpawnModel ();
        
        //camera position move
        Camera.main.transform.position = new Vector3 ( tile.transform.position.x, tile.transform.position.y, -playerManager.cameraDistance);
        Camera.main.transform.rotation = Quaternion.identity; 
        // The camera starts cameraDistance behind the tile. Its offset from the marker is rotated
        // by cameraAngle, and the camera is turned by the same angle, so it orbits the marker
        // while still facing it.
        Camera.main.transform.position = Quaternion.Euler (playerManager.cameraAngle) * (Camera.main.transform.position - this.transform.position) + this.transform.position;
        Camera.main.transform.Rotate (playerManager.cameraAngle);
        
        
        //if there are no moves left, generate a new map.
        var generateNewMap = true;
        // These are the same three directions ValidateMove permits for this orientation, so a new
        // map is built exactly when no step is left.
        if (tile.inverted)
        {
            if (playerManager.ValidateMove (MoveDirection.N))
                generateNewMap = false;
            
            if (playerManager.ValidateMove (MoveDirection.SE))
                generateNewMap = false;
            
            if (playerManager.ValidateMove (MoveDirection.SW))
                generateNewMap = false;
        }
        else
        {
            if (playerManager.ValidateMove (MoveDirection.S))
                generateNewMap = false;
            
            if (playerManager.ValidateMove (MoveDirection.NE))
                generateNewMap = false;
            
            if (playerManager.ValidateMove (MoveDirection.NW))
                generateNewMap = false;
        }
        
        if (generateNewMap)
        {
            // GenerateMap places the player on the new map, which runs MoveMarker again; this call
            // then goes on to run the actions of the tile it landed on.
            FindObjectOfType<MapBuilder> ().GenerateMap ();
        }
        
        tile.ExecuteActions ();
    }

    public void MoveMarker (int x, int y)
    {
        MoveMarker (new Vector2Int (x, y));
    }
}
