/*
 * Lazily created singleton that wraps PlayerPrefs integer reads and writes for the music setting
 * and a chicken flag; each reads 0 when unset.
 */
using UnityEngine;

public class SaveData
{
    private string savaMusicKey = "MUSIC_KEY_TEST_1";
    public string savaAddChicken = "ADD_CHICKEN";

    private static SaveData instance;
    public static SaveData GetIns()
    {
        if (instance == null)
        {
            instance = new SaveData();
        }
        return instance;
    }

    public int isOpenMusic()
    {
        return PlayerPrefs.GetInt(savaMusicKey, 0);
    }

    public void setMusicTag(int tag)
    {
        // Writes go through PlayerPrefs.SetInt without an explicit PlayerPrefs.Save call.
        PlayerPrefs.SetInt(savaMusicKey, tag);
    }

    public int getAddChicken()
    {
        return PlayerPrefs.GetInt(savaAddChicken, 0);
    }

    public void setAddChicken(int tag)
    {
        PlayerPrefs.SetInt(savaAddChicken, tag);
    }
}
