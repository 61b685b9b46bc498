/*
 * Empty MonoBehaviour that is flagged to run in edit mode and declares no members.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AddPoolItem : MonoBehaviour
{
}
