/*
 * Keeps a single persistent object, made on the first Sington call and kept across scene loads.
 * That object holds the session's user data and the level table. The table is parsed from the
 * LevelData text only when a level is first asked for. Later calls reuse the parsed list. User
 * data starts fresh each run because nothing here loads it.
 */
using System.Collections.Generic;
using System.Globalization;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// Lazily created, scene-persistent holder of the player's data and of the level table read from
/// Resources/LevelData.
/// </summary>
public class Main : MonoBehaviour
{
    private static Main sington;
    private UserData userData = new UserData();
    private List<GDELevelDataData> levels;

    public static Main Sington()
    {
        // The created object is marked DontDestroyOnLoad, so later scene loads keep the same
        // instance and its data.
        if (sington == null)
        {
            GameObject singtonObject = new GameObject("MainSington");
            DontDestroyOnLoad(singtonObject);
            sington = singtonObject.AddComponent<Main>();
        }
        return sington;
    }

    public UserData GetUserData()
    {
        return userData;
    }

    /// <summary>
    /// Returns null past the last level.
    /// </summary>
    public GDELevelDataData GetNowLevelData(int level)
    {
        if (levels == null)
            LoadLevels();
        // Levels are zero-based rows after the header. Level 0 is the first data line, and a
        // negative index also returns null.
        if (level < 0 || level >= levels.Count)
            return null;
        return levels[level];
    }

    void LoadLevels()
    {
        levels = new List<GDELevelDataData>();
        string[] lines = Resources.Load<TextAsset>("LevelData").text.Split('\n');
        // The first line names the columns.
        for (int i = 1; i < lines.Length; i++)
        {
            // The line is trimmed before splitting, so a trailing carriage return does not end up
            // in the last field.
            string[] v = lines[i].Trim().Split(',');
            // Short rows, such as a blank last line, are skipped. Each row needs all nine columns.
            if (v.Length < 9)
                continue;
            GDELevelDataData data = new GDELevelDataData();
            data.Key = v[0];
            // Invariant culture makes a value like 1.5 parse the same whatever the machine's
            // locale. A malformed number throws and stops the load.
            data.Time = float.Parse(v[1], CultureInfo.InvariantCulture);
            data.g1st = float.Parse(v[2], CultureInfo.InvariantCulture);
            data.g2st = float.Parse(v[3], CultureInfo.InvariantCulture);
            data.g3st = float.Parse(v[4], CultureInfo.InvariantCulture);
            data.money = int.Parse(v[5]);
            data.exmoney = float.Parse(v[6], CultureInfo.InvariantCulture);
            data.belongscene = v[7];
            // Only an exact "1" counts as unlocked. Any other value means locked.
            data.isunlcok = v[8] == "1";
            levels.Add(data);
        }
    }

    /// <summary>
    /// Makes an AudioSource playing the named sound.
    /// </summary>
    public static AudioSource PlaySoundEffect(string name)
    {
        // Each call makes a new GameObject named after the sound. Nothing here parents it or
        // destroys it.
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        source.Play();
        return source;
    }
}
