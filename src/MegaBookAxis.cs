/*
 * A serializable choice of one of the three coordinate axes: X, Y or Z.
 */
using System;

[Serializable]
public enum MegaBookAxis
{
    X,
    Y,
    Z
}
