/*
 * Holds the tag strings compared against collider tags; Tools skips enabling Done for devider
 * hits.
 */
using UnityEngine;

public static class Tags
{
    public static string player = "Player";
    public static string devider = "Devider";
    public static string tools = "Tools";
    public static string Hair = "Hair";
    public static string Beard = "Beard";
    public static string Scratch = "Scratch";
    public static string Foam = "Foam";
}
