/*
 * Stores one string in an asset that components share by reference.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "stringReference", menuName = "ScriptableObject/stringReference", order = 2)] 
public class StringReference : ScriptableObject
{
    public string value;
}
