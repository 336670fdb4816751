/*
 * Serializable integer pair stored in a public Vector2 field. Reading x or y truncates the float
 * component, and each setter replaces the whole vector. It is a class, so assigning one shares the
 * same instance rather than copying it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Vector2Int 
{

    public Vector2 vector;

    public Vector2Int (Vector2 vector)
    {
        this.vector = vector;
    }

    public Vector2Int (int x, int y) : this (new Vector2 (x, y))
    {
    }

    public int x
    {
        get { return (int)vector.x; }
        set { vector = new Vector2 (value, vector.y); }
    }

    public int y
    {
        get { return (int)vector.y; }
        set { vector = new Vector2 (vector.x, value); }
    }


}
