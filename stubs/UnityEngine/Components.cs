// Stand-in for Unity's built-in components that hold state only (no physics, audio or rendering):
// Rigidbody, colliders, joints, Animator, AudioSource, renderers and meshes, Terrain, Camera, and the
// texture and sprite assets.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public bool isKinematic;

        /// <summary>No physics: the force is not applied.</summary>
        public void AddForce(Vector3 force)
        {
        }
    }

    public class Collider : Component
    {
    }

    public class TerrainCollider : Collider
    {
    }

    public struct SoftJointLimit
    {
        public float limit;
    }

    public class CharacterJoint : Component
    {
        public Rigidbody connectedBody;
        public SoftJointLimit lowTwistLimit, highTwistLimit;
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    /// <summary>Play and CrossFade set the current state at once.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        string state = "";

        /// <summary>
        /// layer and normalizedTime are ignored.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
        }

        /// <summary>
        /// layerIndex is ignored, so every layer reports the one state, while Unity reads the given
        /// layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state };
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        bool playing;

        /// <summary>
        /// Stays true until Stop, because no clip ever ends here, unlike Unity.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Mesh : Object
    {
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        public float[] layerCullDistances = new float[32];
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Only Unity's built-in layer names are known, so a layer name defined in a project gives
        /// -1 here, while Unity returns its index.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }
    }

    public class TreePrototype
    {
        public GameObject prefab;
    }

    public struct TreeInstance
    {
        public Vector3 position;
        public float rotation, widthScale, heightScale;
        public int prototypeIndex;
    }

    public class SplatPrototype
    {
        public Texture2D texture;
    }

    public class DetailPrototype
    {
        public GameObject prototype;
        public Texture2D prototypeTexture;
    }

    /// <summary>A real heights array, indexed [y, x] as Unity does, with values from 0 to 1.</summary>
    public class TerrainData : Object
    {
        public Vector3 size = new Vector3(1000, 600, 1000);
        public TreePrototype[] treePrototypes = new TreePrototype[0];
        public TreeInstance[] treeInstances = new TreeInstance[0];
        public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
        public DetailPrototype[] detailPrototypes = new DetailPrototype[0];
        float[,] heights = new float[33, 33];

        public int treeInstanceCount { get { return treeInstances.Length; } }

        public int heightmapResolution
        {
            get { return heights.GetLength(0); }
            // Any value is taken as is, with a new all-zero array; Unity rounds it to a power of
            // two plus one.
            set { heights = new float[value, value]; }
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            float[,] block = new float[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    block[y, x] = heights[yBase + y, xBase + x];
            return block;
        }

        public void SetHeights(int xBase, int yBase, float[,] block)
        {
            for (int y = 0; y < block.GetLength(0); y++)
                for (int x = 0; x < block.GetLength(1); x++)
                    heights[yBase + y, xBase + x] = Mathf.Clamp01(block[y, x]);
        }
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }
}
