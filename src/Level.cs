/*
 * Serializable per-level settings, set in the Unity Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Level
{
    public Transform distance;
    public Vector3 velocity;
    public int minWind, maxWind;
    public int Score1, Score2, Score3;
}
