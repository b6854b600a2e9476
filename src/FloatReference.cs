using UnityEngine;

/// <summary>
/// Shared asset holding one float that several components can read and write.
/// </summary>
[CreateAssetMenu (fileName = "floatReference", menuName = "ScriptableObject/floatReference", order = 1)] // CHOSE MENU PREFERENCE > POUR METTRE FLOAT DANS LA FENETRE OPTION PREF 
public class FloatReference : ScriptableObject
{
public float value;
}
