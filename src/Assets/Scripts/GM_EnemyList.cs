/*
 * Declares a fixed starting Y value and a protected two-dimensional object grid for this partial
 * class.
 */
using UnityEngine;

public partial class GM_EnemyList {

    public const float START_POS_Y = 7f;

    /// <summary>
    /// Cells are typed as object, so readers must cast each entry.
    /// </summary>
    protected object[,] _stage;
}
