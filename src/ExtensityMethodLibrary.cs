using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class VectorExtensity
    {
        /// <summary>
        /// A copy of the vector with y replaced.
        /// </summary>
        public static Vector3 CreateWithNewY(this Vector3 vector, float y)
        {
            vector.y = y;
            return vector;
        }
    }
}
