using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One placed piece of road; itemList holds the items spawned into it, so they go with it.
/// </summary>
public class RoadSection : MonoBehaviour
{
    public List<Transform> itemList = new List<Transform>();
}
