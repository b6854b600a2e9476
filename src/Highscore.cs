/*
 * On scene start, zeroes the live run counters, saves the last run's score as the best if it beats
 * the stored one, and shows the stored best.
 */
using UnityEngine;
using TMPro;

public class Highscore : MonoBehaviour
{
    public IntReference _Highscore;
    public IntReference Monstrestuees;
    public IntReference Reliques;
    public IntReference Lucioles;
    public IntReference nbMorts;

    public IntReference nbMortsSave;
    public IntReference _HighscoreSave;
    public IntReference MonstrestueesSave;
    public IntReference ReliquesSave;
    public IntReference LuciolesSave;
    public TMP_Text affiHighscore;

    private void Start()
    {
        Monstrestuees.value = 0;
        Reliques.value = 0;
        Lucioles.value = 0;
        nbMorts.value = 0;

        // The comparison uses _HighscoreSave, which Start does not reset, so the finished run's
        // score survives the reset above; GetInt returns 0 when no best is stored.
        if (_HighscoreSave.value > PlayerPrefs.GetInt("highScore"))
        {
            PlayerPrefs.SetInt("highScore", _HighscoreSave.value);
            PlayerPrefs.Save();
        }

        affiHighscore.text = PlayerPrefs.GetInt("highScore").ToString();
        PlayerPrefs.Save();
        _Highscore.value = 0;
    }
}
