/*
 * Three colour categories with fixed integer values 0, 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;

public enum MstItemCategory
{
    Red=0,
    Green=1,
    Blue=2,
}
