/*
 * Moves the player marker one step in the chosen direction, and counts as valid only while the
 * player manager would accept that step.
 */
using UnityEngine;

public class CardActionMove : AbstractCardAction 
{
    public MoveDirection direction;

    #region implemented abstract members of AbstractCardAction
    public override void Execute ()
    {
        FindObjectOfType<PlayerManager>().Move (direction);
    }

    public override bool IsValid ()
    {
        if (FindObjectOfType<PlayerManager>().ValidateMove (direction))
            return true;

        return false;
    }

    #endregion

}
