using UnityEngine;

/// <summary>
/// Clip lookup of the sound manager: a sound id is a row of the music table, whose name is the
/// clip under Resources/Sound.
/// </summary>
public partial class SoundManager
{
    /// <summary>False when the id is not in the music table or its clip does not load.</summary>
    bool GetResourcesAudioById(int id, out AudioClip clip)
    {
        clip = null;
        MUSIC music;
        if (Singleton<CoreStaticData>.GetInstance().musicDic.TryGetValue(id, out music))
        {
            clip = Resources.Load<AudioClip>("Sound/" + music.name);
        }
        return clip != null;
    }
}
