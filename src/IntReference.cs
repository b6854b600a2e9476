using UnityEngine;

/// <summary>
/// Shared asset letting several components count into the same integer.
/// </summary>
[CreateAssetMenu (fileName = "intReference", menuName = "ScriptableObject/intReference", order = 2)] // CHOSE MENU PREFERENCE > POUR METTRE INT DANS LA FENETRE OPTION PREF 
public class IntReference : ScriptableObject
{
    public int value;
}
