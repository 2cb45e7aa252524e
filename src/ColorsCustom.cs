/*
 * Shared colours held as static fields, each with a base shade and a lighter bright shade. The
 * values are RGB with full alpha. Because they are mutable statics, assigning one changes it for
 * every reader.
 */
using UnityEngine;

public class ColorsCustom : MonoBehaviour {
    public static Color orange = new Color(1.0f, 0.3f, 0f);
    public static Color orangeBright = new Color(1.0f, 0.5f, 0f);

    public static Color red = new Color(1.0f, 0.1f, 0.1f);
    public static Color redBright = new Color(1.0f, 0.2f, 0.2f);

    public static Color cyan = new Color(0f, 0.7f, 1f);
    public static Color cyanBright = new Color(0.3f, 0.8f, 1f);

    public static Color blue = new Color(0f, 0.35f, 1f);
    public static Color blueBright = new Color(0.3f, 0.5f, 0.85f);

    public static Color green = new Color(0.2f, 1f, 0.2f);
    public static Color greenBright = new Color(0.3f, 1f, 0.3f);

    public static Color magenta = new Color(0.75f, 0.39f, 1f);
    public static Color magentaBright = new Color(0.8f, 0.62f, 1f);
}
