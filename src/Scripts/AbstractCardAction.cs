/*
 * Base for card components that perform an action and report whether it can be taken right now.
 */
using UnityEngine;

[RequireComponent(typeof(Card))]
public abstract class AbstractCardAction : MonoBehaviour
{
    public abstract void Execute();
    public abstract bool IsValid();
}
