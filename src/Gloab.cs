using UnityEngine;

public class Gloab
{
    public static int gloal_a = 0;
}
