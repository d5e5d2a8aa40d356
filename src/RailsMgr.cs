/*
 * Keeps the field's rail heights and column x positions set in the scene, picks a random grid
 * point, and snaps a coordinate to its nearest rail or column index by linear search.
 */
using UnityEngine;

/// <summary>
/// The field's grid: rails (heights units walk along) and columns (x positions), both in world
/// units.
/// </summary>
public class RailsMgr : GlobalBehaviour<RailsMgr> {
    public Rail[] Rails;
    public float[] Columns;

    private void Awake() {
        InitInstance();
    }

    public Vector3 GetRandomPos(System.Random rng) {
        return new Vector3(Columns[rng.Next(Columns.Length)], Rails[rng.Next(Rails.Length)].Position);
    }

    public int GetClosestRailNum(float y) {
        int best = 0;
        for (int i = 1; i < Rails.Length; i++) {
            // The strict less-than keeps the lower index on a tie: rails at 1 and 3 with y at 2
            // give 0.
            if (Mathf.Abs(Rails[i].Position - y) < Mathf.Abs(Rails[best].Position - y)) {
                best = i;
            }
        }
        return best;
    }

    public int GetClosestColumnNum(float x) {
        int best = 0;
        for (int i = 1; i < Columns.Length; i++) {
            if (Mathf.Abs(Columns[i] - x) < Mathf.Abs(Columns[best] - x)) {
                best = i;
            }
        }
        return best;
    }

    public float GetClosestColumnPos(float x) {
        return Columns[GetClosestColumnNum(x)];
    }
}
