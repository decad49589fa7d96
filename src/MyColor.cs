/*
 * Holds static UI colors shared across the game. touchLine and zise carry the same value, and
 * listBgColor provides five background colors.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyColor : MonoBehaviour {
    //描边色
    public static Color touchLine = new Color(0.5137255f, 0.3764706f, 0.7176471f, 1f);
    public static Color red = new Color(0.85882354f, 0.1764706f, 0.16470589f, 1f);
    public static Color green = new Color(25 / 255f, 158 / 255f, 25 / 255f, 1f);
    public static Color yellow = new Color(0.88235295f, 0.78431374f, 0.1764706f, 1f);
    public static Color zise = new Color(0.5137255f, 0.3764706f, 0.7176471f, 1f);
    /// <summary>
    /// Five entries, so callers indexing this list need an index from 0 to 4 or a wrap modulo its
    /// Count.
    /// </summary>
    public static List<Color> listBgColor = new List<Color>()
{
    new Color(0.70980394f, 0.87058824f, 0.78039217f, 1f),
    new Color(0.96862745f, 0.7764706f, 0.627451f, 1f),
    new Color(0.5921569f, 0.7647059f, 0.95686275f, 1f),
    new Color(0.84705883f, 0.93333334f, 0.56078434f, 1f),
    new Color(0.93333334f, 0.5921569f, 0.6862745f, 1f)
};

}
