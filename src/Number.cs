/*
 * Draws two counters, meters run and gold, from Statistics as meshes with one textured quad per
 * digit. Each digit's UVs come from an atlas described by the RunNumbers JSON asset. Update runs
 * UpdateInfo for both counters every frame, but work is done only when a value changes. Geometry
 * is rebuilt only when the digit count changes; otherwise just the UVs are rewritten. DistanceInfo
 * holds each counter's mesh, its digits least significant first, and its quad sizes.
 */
using UnityEngine;
using System.Collections;
class DistanceInfo
{
    public Mesh mMesh;
    public Vector2[] mUV;
    /// <summary>
    /// -1 never equals a valid count, so the first non-negative value always triggers a build.
    /// </summary>
    public int mPreNum;
    public int mLenSplit;
    /// <summary>
    /// Ten slots cover every non-negative int, which has at most ten digits.
    /// </summary>
    public int[] mSplit;
    public float mW;
    public float mH;
    public float mRectW;

    public DistanceInfo()
    {
        mLenSplit = 0;
        mPreNum = -1;
        mSplit = new int[10];
    }
}

public class Distance : MonoBehaviour
{
    Rect[] mImgsDatas = new Rect[10];
    DistanceInfo mRun = new DistanceInfo();
    DistanceInfo mCoin = new DistanceInfo();

    public Statistics3d Statistics;

    void Start()
    {
        parseRunData();

        GameObject goRunNumbers = GameObject.FindGameObjectWithTag("RUNNUMBERS");
        MeshFilter runMeshFilter = (MeshFilter)goRunNumbers.GetComponent(typeof(MeshFilter));

        mRun.mMesh = runMeshFilter.mesh;
        mRun.mW = 0.3f;
        mRun.mH = 0.38f;
        mRun.mRectW = 1.2f;

        GameObject goCoinNumbers = GameObject.FindGameObjectWithTag("COINNUMBERS");
        MeshFilter coinMeshFilter = (MeshFilter)goCoinNumbers.GetComponent(typeof(MeshFilter));

        mCoin.mMesh = coinMeshFilter.mesh;
        mCoin.mW = 0.24f;
        mCoin.mH = 0.3f;
        mCoin.mRectW = 1.12f;
    }

    void ReAllocMesh(DistanceInfo info)
    {
        // Each digit gets 4 vertices and 6 indices (two triangles).
        info.mUV = new Vector2[info.mLenSplit * 4];
        int[] index = new int[info.mLenSplit * 6];
        Vector3[] vertices = new Vector3[info.mLenSplit * 4];

        int iIndexAdd = 0, iVertexAdd = 0;

        float iBeginX = 0.0f;
        float iBeginY = 0.0f;
        float rectW = info.mW;
        float rectH = info.mH;

        // Five or more digits are squeezed into the total width mRectW. Fewer keep their size and
        // are centred in a four-digit width. Example with the run counter: 2 digits start at x =
        // (4 - 2) × 0.3 / 2 = 0.3, while 5 digits get width 1.2 / 5 = 0.24 each.
        if(info.mLenSplit >=5)// 超过最大限制4
        {
            rectW = info.mRectW / info.mLenSplit;
        }
        else
        {
            iBeginX = (4 - info.mLenSplit ) * info.mW / 2;
        }

        for (int i = 0; i < info.mLenSplit; ++i)
        {
            // The triangles 0-1-2 and 0-2-3 cover the quad built from the four corners below.
            index[iIndexAdd + 0] = 0 + iVertexAdd;
            index[iIndexAdd + 1] = 1 + iVertexAdd;
            index[iIndexAdd + 2] = 2 + iVertexAdd;
            index[iIndexAdd + 3] = 0 + iVertexAdd;
            index[iIndexAdd + 4] = 2 + iVertexAdd;
            index[iIndexAdd + 5] = 3 + iVertexAdd;

            vertices[iVertexAdd + 0].Set(iBeginX, iBeginY, 0.0f);
            vertices[iVertexAdd + 1].Set(iBeginX, iBeginY + rectH, 0.0f);
            vertices[iVertexAdd + 2].Set(iBeginX + rectW, iBeginY + rectH, 0.0f);
            vertices[iVertexAdd + 3].Set(iBeginX + rectW, iBeginY, 0.0f);

            iIndexAdd += 6;
            iVertexAdd += 4;
            iBeginX += rectW;
        }
        info.mMesh.vertices = vertices;
        info.mMesh.triangles = index;
        info.mMesh.RecalculateNormals();
    }

    void SetUV(DistanceInfo info)
    {
        int vertex_offset = 0;
        // Walks mSplit from the top index down, so the leftmost quad shows the most significant
        // digit.
        for (int x = info.mLenSplit - 1; x >= 0; --x)
        {
            int splitNum = info.mSplit[x];
            Rect rect = mImgsDatas[splitNum];

            //    2-----------1 
            //    |           | 
            //    |           | 
            //    3-----------4 


            info.mUV[vertex_offset + 0].Set(rect.x, rect.height);
            // Here the Rect holds corners, not a size: x and y are the left u and top v, while
            // width and height hold the right u and bottom v, as parseRunData fills them.
            info.mUV[vertex_offset + 1].Set(rect.x, rect.y);
            info.mUV[vertex_offset + 2].Set(rect.width, rect.y);
            info.mUV[vertex_offset + 3].Set(rect.width, rect.height);

            vertex_offset += 4;
        }
        info.mMesh.uv = info.mUV;
    }

    void parseRunData()
    {
        TextAsset txtasset = Resources.Load("RunNumbers") as TextAsset;

        string data = txtasset.text;
        // The casts below expect the JSON numbers to decode as double.
        Hashtable info = (Hashtable)Procurios.Public.JSON.JsonDecode(data);

        Hashtable meta = (Hashtable)info["meta"];

        Hashtable SizeInfo = (Hashtable)meta["size"];
        double pic_h = (double)SizeInfo["h"];
        double pic_w = (double)SizeInfo["w"];

        Hashtable frames = (Hashtable)info["frames"];
          
         for (int i=0;i<10;i++)
         {
             string fname = string.Empty+i+".png";
             Hashtable frameInfo = (Hashtable)frames[fname];

             Hashtable frame = (Hashtable)frameInfo["frame"];
             double x = (double)frame["x"];
             double y = (double)frame["y"];
             double w = (double)frame["w"];
             double h = (double)frame["h"];

             float rx = (float)(x / pic_w);
             // The atlas y counts from the top and UV v counts from the bottom, so v is flipped.
             // Example: with pic_h 256, y 0 and h 64, the top v is 1 and the bottom v is 0.75.
             float ry = (float)((pic_h - y) / pic_h);

             float rw = (float)((x + w) / pic_w);
             float rh = (float)((pic_h - y - h) / pic_h);

             mImgsDatas[i] = new Rect(rx, ry, rw, rh);
         }
       

    }

    void Update()
    {
        UpdateInfo(mRun, Statistics.CurrentMeter);
        UpdateInfo(mCoin, Statistics.CurrentGoldCount);
    }

    void UpdateInfo(DistanceInfo info, int num)
    {
        // Negative values are skipped, so the display keeps the last value shown.
        if (num < 0)
        {
            return;
        }
        if (num != info.mPreNum)
        {
            info.mPreNum = num;
            int lenSplit = SplitNum(info);
            if (info.mLenSplit != lenSplit)
            {
                info.mLenSplit = lenSplit;
                ReAllocMesh(info);
            }
            SetUV(info);
        }
    }

    /// <summary>
    /// Fills mSplit least significant first and returns the digit count: 305 gives [5, 0, 3] and 3,
    /// and 0 gives [0] and 1.
    /// </summary>
    int SplitNum(DistanceInfo info)
    {
        int len = 0;
        int currNum = info.mPreNum;
        while (currNum >= 10)
        {
            int mod = currNum % 10;
            info.mSplit[len] = mod;
            currNum = currNum / 10;
            ++len;
        }
        info.mSplit[len] = currNum;
        return len + 1;
    }
}
