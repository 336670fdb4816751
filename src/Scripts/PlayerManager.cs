/*
 * Turns a direction into a grid step for the player marker and decides whether that step is
 * allowed. CalculateDestination maps a direction to a target cell, and ValidateMove checks that
 * cell against the grid and the current tile's orientation. Move applies a valid step through the
 * marker and then asks the card manager for new choices. PlacePlayer creates the marker on first
 * use and sets it on a map's starting cell.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour 
{
    public PlayerMarker markerPrefab;
    public PlayerMarker playerMarker;
    TileManager tManager;
    CardManager cManager;
    /// <summary>
    /// Read by the marker to place the camera: the angles that rotate the camera's offset around
    /// the marker, and how far behind the tile it starts.
    /// </summary>
    public Vector3 cameraAngle;
    public float cameraDistance;
    
    // Use this for initialization
    public void Start () 
    {
    
    }

    /// <summary>
    /// Called after each new map is built. The marker is created once and reused across maps, and
    /// placing it also redraws both card choices.
    /// </summary>
    public void PlacePlayer (Vector2Int position)
    {
        if (cManager == null)
            cManager = FindObjectOfType<CardManager> ();

        if (playerMarker == null)
        {
            playerMarker = Instantiate (markerPrefab);
            playerMarker.transform.SetParent (this.transform);
        }
        
        playerMarker.MoveMarker (position);
        cManager.RefreshCards ();
    }

    /// <summary>
    /// An invalid step is ignored. A valid one moves the marker, which may itself build a new map,
    /// and then replaces both card choices.
    /// </summary>
    public void Move (MoveDirection direction)
    {
        if (cManager == null)
            cManager = FindObjectOfType<CardManager> ();
        
        if (ValidateMove (direction))
        {
            playerMarker.MoveMarker (CalculateDestination (direction));
            cManager.RefreshCards ();
        }
    }

    /// <summary>
    /// Works on indices only, with no grid check. Row y holds 2y+1 tiles and odd x are inverted, so
    /// sideways steps change x by one and vertical steps also change the row. Example: from
    /// inverted (3,2), N gives (2,1), and from upright (2,1), S gives (3,2). NE and SE both give
    /// x+1, and ValidateMove decides which name is legal.
    /// </summary>
    public Vector2Int CalculateDestination (MoveDirection direction)
    {
        if (tManager == null)
            tManager = FindObjectOfType<TileManager> ();
        
        var newPosX = playerMarker.location.x;
        var newPosY = playerMarker.location.y;


        switch (direction)
        {
            case MoveDirection.N:
                newPosY--;
                newPosX--;
                break;
            case MoveDirection.NE:
                newPosX++;
                break;
            case MoveDirection.NW:
                newPosX--;
                break;
            case MoveDirection.S:
                newPosY++;
                newPosX++;
                break;
            case MoveDirection.SE:
                newPosX++;
                break;
            case MoveDirection.SW:
                newPosX--;
                break;
            default:
                break;
        }

        return new Vector2Int (newPosX, newPosY);
    }

    /// <summary>
    /// Checks run in order: the target must lie inside the grid, it must be unvisited, and the
    /// direction must suit the current tile.
    /// </summary>
    public bool ValidateMove (MoveDirection direction)
    {
        if (tManager == null)
            tManager = FindObjectOfType<TileManager> ();
        
        
        var newPos = CalculateDestination (direction);


        //bounds check
        if (newPos.y < 0
            || newPos.x < 0
            || newPos.y >= tManager.tiles.Count
            || newPos.x >= tManager.tiles[newPos.y].Count)
            return false;

        //check if visited
        if (tManager.tiles[newPos.y][newPos.x].visited)
            return false;

        //check direction validity, based on if down pointing or up pointing triangle
        if (tManager.GetTile (playerMarker.location).inverted)
        {
            // An inverted tile points down, so it has no S neighbour; it reaches the row above
            // through N and moves sideways as SE and SW.
            if (direction == MoveDirection.S
                || direction == MoveDirection.NE
                || direction == MoveDirection.NW)
                return false;
        }
        else
        {
            // An upright tile reaches the row below through S and moves sideways as NE and NW.
            if (direction == MoveDirection.N
                || direction == MoveDirection.SE
                || direction == MoveDirection.SW)
                return false;
        }





        //if all checks passed, then return true
        return true;
    }
}
