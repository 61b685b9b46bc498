/*
 * Scales the model of a score prop touching this trigger up to a fixed size.
 */
using UnityEngine;
using DG.Tweening;

public class ItemDoubleScoreCheck : MonoBehaviour
{
    private PropBase propBase;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            propBase = col.transform.parent.GetComponent<PropBase>();
            // Colliders whose parent has no PropBase, non-score props and props without a model
            // are ignored; the tween sets an absolute scale of 1.5 on every axis over 0.2 seconds.
            if (propBase == null || propBase.itemType != ItemType.Score || propBase.modelTran == null) { return; }
            propBase.modelTran.DOScale(Vector3.one * 1.5f, 0.2f);
        }
    }
}
