/*
 * Holds one static flag: 0 lets CreatModel place a model, and 1 blocks it.
 */
using UnityEngine;

public class Gloab
{
    public static int modelPlaced = 0;
}
