/*
 * A single triangular map cell with its category, text, visited and orientation flags, and its
 * models. SpawnModel replaces all child objects with a base model chosen by the visited flag,
 * adding an icon and top model on unvisited tiles. Start calls it, and landing calls it again.
 * ExecuteActions runs the tile's action components.
 */
using UnityEngine;

public class Tile : MonoBehaviour
{
    public MeshRenderer tileTopModel;
    public TileCategory category;
    public string tileName;
    public string tileDesc;

    /// <summary>
    /// Set on landing; visited tiles cannot be entered again and are skipped by category
    /// replacement.
    /// </summary>
    public bool visited;
    /// <summary>
    /// True for odd columns, which MapBuilder rotates 180 degrees; it decides which directions are
    /// legal from this tile.
    /// </summary>
    public bool inverted;

    public Vector2Int coordinates;

    TileManager tileManager;


    #region Unity MonoBehaviour code stubs
    void Init ()
    {
    }

    // Use this for initialization
    void Start ()
    {
        SpawnModel ();
    }

    // Update is called once per frame
    void Update ()
    {
    }
    #endregion

    public void ExecuteActions ()
    {
        // Calls Execute on each component of this object and its children that defines it, which
        // reaches every AbstractTileAction. With none present, nothing happens.
        BroadcastMessage ("Execute", SendMessageOptions.DontRequireReceiver);
    }

    public void SpawnModel ()
    {
        if (tileManager == null)
            tileManager = FindObjectOfType<TileManager> ();

        
        //to destroy the old model, we acces a list of all transforms in the gameobject,
        //which includes child transforms
        var allChildren = this.gameObject.GetComponentsInChildren<Transform> ();

        foreach (var child in allChildren)
        {
            // GetComponentsInChildren includes this object's own transform, which must be skipped
            // or the tile would destroy itself.
            if (child != this.transform)
                Destroy (child.gameObject);
        }


        // A visited tile shows the tile set's visited model instead of its category's base model.
        var tileBasebodyPrefab = visited ? tileManager.tileSet.tilePlainVisitedModel : category.tileBaseModel;


        var tileBase = Instantiate (tileBasebodyPrefab, transform.position, transform.rotation);
        tileBase.transform.SetParent (this.transform);
        

        // The icon and top model appear only on unvisited tiles that define a top model. They use
        // a fixed rotation rather than the tile's, and the top model copies the icon's pose.
        if (!visited && tileTopModel != null && tileManager.tileSet.iconHolder != null)
        {

            var tileIcon =  Instantiate (tileManager.tileSet.iconHolder, transform.position, Quaternion.Euler(new Vector3(0, 180, 270)) );
            tileIcon.transform.SetParent (this.transform);

            var tileTopBody = Instantiate (tileTopModel, tileIcon.transform.position, tileIcon.transform.rotation);
            tileTopBody.transform.SetParent (this.transform);
        }
    }
}
