/*
 * Static helpers: a texture loader cached by resource path, and functions that count or split the
 * decimal digits of an int.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonFuns
{

    /// <summary>
    /// Created lazily on the first LoadTexture2D call.
    /// </summary>
    private static Hashtable CacheTextures;

    /// <summary>
    /// Caches by path; a failed load stores null, so that path is reloaded each call.
    /// </summary>
    public static Texture2D LoadTexture2D(string file)
    {
        if (CacheTextures == null)
        {
            CacheTextures = new Hashtable();
        }

        if (CacheTextures[file] != null)
        {
            return CacheTextures[file] as Texture2D;
        }

        Texture2D textureRet = Resources.Load(file) as Texture2D;

        CacheTextures[file] = textureRet;

        return textureRet;
    }

    /// <summary>
    /// Counts the characters of ToString, so a minus sign counts too: -42 gives 3.
    /// </summary>
    public static int GetNumberLength(int number)
    {
        return number.ToString().Length;
    }
    /// <summary>
    /// Returns digits most significant first: 305 gives [3, 0, 5]. A negative number sends "-" to
    /// int.Parse, which throws FormatException.
    /// </summary>
    public static List<int> GetNumbers(int number)
    {
        List<int> ret = new List<int>();

        foreach (char digit in number.ToString())
        {
            ret.Add(int.Parse(digit.ToString()));
        }
        return ret;
    }
}
