using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonFuns
{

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
            Texture2D temp = CacheTextures[file] as Texture2D;

            return temp;
        }

        Texture2D textureRet = Resources.Load(file) as Texture2D;

        CacheTextures[file] = textureRet;

        return textureRet;
    }

    /// <summary>
    /// Counts characters, so a negative number includes the minus sign.
    /// </summary>
    public static int GetNumberLength(int number)
    {
        string a = number.ToString();
        return a.Length;
    }
    /// <summary>
    /// Decimal digits, most significant first; a negative number throws because the minus sign does
    /// not parse.
    /// </summary>
    public static List<int> GetNumbers(int number)
    {
        string a = number.ToString();
        char[] c = a.ToCharArray();
        List<int> ret = new List<int>();

        foreach (char temp in c)
        {
            ret.Add(int.Parse(temp.ToString()));
        }
        return ret;
    }
}
