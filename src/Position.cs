/*
 * Holds a pair of integer x, y grid coordinates.
 */
using UnityEngine;


public class Position 
{
    public int x;
    public int y;

    public Position(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
