/*
 * Stores one bool in an asset that components share by reference.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "BoolReference", menuName = "ScriptableObject/BoolReference", order = 4)]
public class BoolReference : ScriptableObject
{
    public bool value;
}
