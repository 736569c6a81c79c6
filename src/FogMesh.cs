/*
 * Builds a flat vertex-colored grid mesh in Start and fades its vertex alpha over time. The grid
 * has xLength columns centered on x = 0: first Alpha_yLength rows spaced Alpha_ySize apart form a
 * gradient band, then yLength rows spaced ySize sit above it. InitColor writes colors from
 * FogColor and GlobalAlpha. Update moves GlobalAlpha toward GlobalAlpha_Aim, which ReSetAlpha
 * sets, and rewrites the colors every frame. InitColor needs the verts and mesh that Start
 * creates.
 */
using System.Collections.Generic;
using UnityEngine;
public class FogMesh : MonoBehaviour
{
    public int FogStartY;
    public Material FogMaterial;
    public Color FogColor;
    public bool IsTransition;
    public int xLength = 3;
    public int xSize = 1;
    public int yLength = 3;
    public float ySize = 1;
    public int Alpha_yLength = 3;
    public float Alpha_ySize = 3;
    public float GlobalAlpha = 1;
    
    private Mesh mesh;
    private List<Vector3> verts;
    private Color[] colors;
    public float GlobalAlpha_Aim = 1;

    void Start()
    {
        gameObject.AddComponent(typeof(MeshFilter));
        gameObject.AddComponent(typeof(MeshRenderer));

        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        mesh = meshFilter.mesh;
        mesh.Clear();

        // Half the grid width, so columns are centered: xLength 3 and xSize 1 give left 1 and x
        // values -1, 0 and 1.
        float left = ((float)(xLength - 1) * xSize) / 2.0f;
        verts = new List<Vector3>();

        for (int j = 0; j < Alpha_yLength; j++)
        {
            for (int i = 0; i < xLength; i++)
            {
                Vector3 vec3 = new Vector3(i * xSize - left, j * Alpha_ySize, 0);
                verts.Add(vec3);
            }
        }

        for (int j = 0; j < yLength; j++)
        {
            for (int i = 0; i < xLength; i++)
            {
                Vector3 vec3 = new Vector3(i * xSize - left, j * ySize + Alpha_yLength * Alpha_ySize, 0);
                verts.Add(vec3);
            }
        }

        mesh.vertices = verts.ToArray();

        Vector2[] uvs = new Vector2[verts.Count];
        for (int i = 0; i < uvs.Length; i++)
        {
            // Every vertex has z 0, so the v coordinate is always 0.
            uvs[i] = new Vector2(verts[i].x, verts[i].z);
        }
        mesh.uv = uvs;

        List<int> indexs = new List<int>();
        // Rows are numbered across both bands, so 3 + 3 rows and 3 columns give 5 x 2 quads, two
        // triangles each, 60 indices.
        for (int j = 0; j < yLength + Alpha_yLength - 1; j++)
        {
            for (int i = 0; i < xLength - 1; i++)
            {
                // bl is a vertex and tl the one directly above it in the next row.
                int bl = i + j * xLength;
                int tl = i + (j + 1) * xLength;
                indexs.Add(bl);
                indexs.Add(tl);
                indexs.Add(tl + 1);
                indexs.Add(bl);
                indexs.Add(tl + 1);
                indexs.Add(bl + 1);
            }
        }

        mesh.triangles = indexs.ToArray();
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        InitColor();

        GlobalAlpha_Aim = GlobalAlpha;

        renderer.castShadows = false;
        renderer.receiveShadows = false;
        renderer.material = FogMaterial;
    }

    public void InitColor()
    {
        // The color array is made once, sized to the vertex count, and reused by every later call.
        if (colors == null)
        {
            colors = new Color[verts.Count];
            for (int i = 0; i < verts.Count; i++)
            {
                colors[i] = new Color(0, 0, 0, 0);
            }
        }

        float r = FogColor.r;
        float g = FogColor.g;
        float b = FogColor.b;

        if (IsTransition)
        {
            // With Alpha_yLength 3 the integer half is 1 and the step is 2/3: rows 0 and 1 get
            // 0.667 and row 2 gets 1.333, each scaled by 1 - GlobalAlpha. Rows above the band are
            // not written here and keep their earlier colors.
            float alphaAdd = 1.0f / Alpha_yLength * 2;
            int index = 0;
            float alpha = 0;

            int dir = 1;
            for (int j = 0; j < Alpha_yLength; j++)
            {
                if (j >= Alpha_yLength / 2)
                {
                    alpha = j * alphaAdd;
                }
                else
                {
                    alpha = -(j - Alpha_yLength / 2) * alphaAdd;
                }

               
                for (int i = 0; i < xLength; i++)
                {
                    colors[index].r = r;
                    colors[index].g = g;
                    colors[index].b = b;
                    colors[index].a = alpha * (1 - GlobalAlpha);
                    index++;
                }
            }
        }
        else
        {
            float alphaAdd = 1.0f / Alpha_yLength;
            int index = 0;
            float alpha = 0;
            for (int j = 0; j < Alpha_yLength; j++)
            {
                // With Alpha_yLength 3 the band rows get 0, 1/3 and 2/3 of GlobalAlpha, and every
                // row above gets GlobalAlpha.
                alpha = j * alphaAdd;
                for (int i = 0; i < xLength; i++)
                {
                    colors[index].r = r;
                    colors[index].g = g;
                    colors[index].b = b;
                    colors[index].a = alpha * GlobalAlpha;
                    index++;
                }
            }

            for (; index < verts.Count; index++)
            {
                colors[index].r = r;
                colors[index].g = g;
                colors[index].b = b;
                colors[index].a = GlobalAlpha;
            }
        }



        mesh.colors = colors;
    }

    void Update()
    {
        if (GlobalAlpha_Aim > GlobalAlpha)
        {
            // Alpha moves one unit per second and stops at the target, so going from 1 to 0.4
            // takes 0.6 seconds.
            GlobalAlpha = GlobalAlpha + Time.deltaTime;
            if (GlobalAlpha >= GlobalAlpha_Aim)
            {
                GlobalAlpha = GlobalAlpha_Aim;
            }
        }
        else if (GlobalAlpha_Aim < GlobalAlpha)
        {
            GlobalAlpha = GlobalAlpha - Time.deltaTime;
            if (GlobalAlpha <= GlobalAlpha_Aim)
            {
                GlobalAlpha = GlobalAlpha_Aim;
            }
        }

        InitColor();
    }

    public void ReSetAlpha(float newalpha)
    {
        GlobalAlpha_Aim = newalpha;
    }
}
