/*
 * Sets every vertex colour of this object's mesh to one colour, rewriting the colours only when
 * the color field differs from the last one applied. Start takes the mesh from a MeshFilter, or
 * else from a SkinnedMeshRenderer, and disables the component if neither gives a mesh. Because
 * sharedMesh is used, the change reaches every user of that mesh.
 */
using UnityEngine;

//这个脚本可以动态修改模型顶点色，需要配合在vertexColor shader中添加『vertexColor.cs』组件的manager。
[ExecuteInEditMode]
public class VertexColor : MonoBehaviour
{
    //用于记录当前模型的mesh,可以动态修改
    private Mesh mesh;

    //修改当前模型顶点色，直接设置颜色即可
    public Color color = Color.white;
    /// <summary>
    /// Starts as black so that any other starting colour is written on the first Update; a starting
    /// colour of black writes nothing until it changes.
    /// </summary>
    private Color curColor = Color.black;

    private void Start()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter)
        {
            mesh = meshFilter.sharedMesh;
        }
        else
        {
            SkinnedMeshRenderer skinMesh = GetComponent<SkinnedMeshRenderer>();
            if (skinMesh)
            {
                mesh = skinMesh.sharedMesh;
            }
        }
        enabled = (mesh != null);
    }

    private void Update()
    {
        if (color != curColor)
        {
            // The vertices are read only for their count, so the colour array matches the vertex
            // array.
            Vector3[] verts = mesh.vertices;
            Color[] colors = new Color[verts.Length];
            for (int i = 0; i < verts.Length; i++)
            {
                colors[i] = color;
            }
            mesh.colors = colors;
            curColor = color;
        }
    }

}
