// Stand-in for Curvy's spline segment: a placed point of a spline, nothing more.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment : MonoBehaviour
    {
    }
}
