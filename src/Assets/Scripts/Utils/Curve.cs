/*
 * Turns a list of control points into a denser array of points on one smooth Bezier curve through
 * all of them. It samples evenly spaced t values and evaluates each one by repeated linear
 * interpolation (de Casteljau's method).
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class Curve : MonoBehaviour
    {
        public static Vector3[] MakeSmooth(Vector3[] arrayToCurve, float smoothness)
        {
            if (smoothness < 1.0f) 
            { 
                smoothness = 1.0f; 
            }
            
            int pointsLength = arrayToCurve.Length;
            // For example, 4 points with smoothness 2.4 (rounded to 2) give curvedLength 7, so the
            // loop below takes 8 samples at t = 0, 1/7, ..., 1.
            int curvedLength = (pointsLength * Mathf.RoundToInt(smoothness)) - 1;

            List<Vector3> pointsCurved = new List<Vector3>(curvedLength);

            for (int pointInTimeOnCurve = 0; pointInTimeOnCurve < curvedLength + 1; pointInTimeOnCurve++)
            {
                float t = Mathf.InverseLerp(0, curvedLength, pointInTimeOnCurve);

                // A fresh copy is needed for every sample because the interpolation overwrites
                // entries in place.
                List<Vector3> points = new List<Vector3>(arrayToCurve);

                // Each pass shrinks the live range by one entry, so after pointsLength-1 passes
                // points[0] holds the curve point at t.
                for (int j = pointsLength - 1; j > 0; j--)
                {
                    for (int i = 0; i < j; i++)
                    {
                        points[i] = (1 - t) * points[i] + t * points[i + 1];
                    }
                }
                pointsCurved.Add(points[0]);
            }

            return pointsCurved.ToArray();
        }
    }
}
