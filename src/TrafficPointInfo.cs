/*
 * Lists the Curvy spline segments traffic can go to from this point, returns one picked uniformly
 * at random, and draws green editor lines to each non-null one; nextSegments must not be empty
 * when GetNextTarget is called.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class TrafficPointInfo : MonoBehaviour
{
    public List<CurvySplineSegment> nextSegments=new List<CurvySplineSegment>();
    public CurvySplineSegment GetNextTarget()
    {
        return nextSegments[Random.Range(0, nextSegments.Count)];
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 1, 0, 0.5f);
        for (int i = 0; i < nextSegments.Count; i++)
        {
            if (nextSegments[i] != null)
            {
                Gizmos.DrawLine(transform.position, nextSegments[i].transform.position);
            }
        }
    }
}
