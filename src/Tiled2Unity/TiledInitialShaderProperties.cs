/*
 * On Awake, sets the mesh renderer's material _Color to white with InitialOpacity as alpha. It
 * does nothing when opacity is exactly 1 or the shader lacks _Color.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TiledInitialShaderProperties : MonoBehaviour
    {
        [Range(0.0f, 1.0f)]
        public float InitialOpacity = 1.0f;

        void Awake()
        {
            var meshRenderer = this.gameObject.GetComponent<MeshRenderer>();

            // We can only set properties we know about in Unity's default shaders
            if (this.InitialOpacity != 1.0f)
            {
                if (meshRenderer.material.HasProperty("_Color"))
                {
                    // RGB is forced to white, replacing any existing tint.
                    Color c = new Color(1f, 1f, 1f, this.InitialOpacity);
                    meshRenderer.material.SetColor("_Color", c);
                }
            }
        }
    }
}
