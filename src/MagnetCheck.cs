/*
 * Pulls each Item-tagged collider's parent item toward this transform through its absorb
 * animation.
 */
using UnityEngine;

/// <summary>
/// 磁铁吸附的Check
/// </summary>
public class MagnetCheck : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            col.transform.parent.GetComponent<ItemBase>().UseAbsorbAnim(this.transform, 1);
        }
    }
}
