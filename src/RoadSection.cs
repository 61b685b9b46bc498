using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One placed piece of road, of one environment and road type; itemList holds the items placed
/// in it. When the player enters it, the fog and the road curve follow its types, and its items'
/// trigger animations start.
/// </summary>
public class RoadSection : MonoBehaviour
{
    public EnvironmentType environmentType;
    public RoadType roadType;
    public List<Transform> itemList = new List<Transform>();

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            FogController.Instance.ChangeFog(environmentType);
            GameMaterialsController.Instance.ChangeCurve(roadType);
            foreach (Transform item in itemList.ToArray())
            {
                if (item.gameObject.activeInHierarchy)
                {
                    item.GetComponent<ItemBase>().TriggerItemAnimation();
                }
            }
        }
    }
}
