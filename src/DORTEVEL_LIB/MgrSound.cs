/*
 * Keeps one AudioSource per clip name on the singleton's own object. Calling again with a known
 * name reuses that source and only reloads its clip and volume.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORTEVEL_LIB
{
    /// <summary>
    /// Keeps one AudioSource per clip name on its own object.
    /// </summary>
    public class MgrSound : BaseSingleton<MgrSound>
    {
        Dictionary<string, AudioSource> m_dicSource = new Dictionary<string, AudioSource>();

        public void createClip(string name, float volume)
        {
            AudioSource source;
            if (!m_dicSource.TryGetValue(name, out source))
            {
                source = gameObject.AddComponent<AudioSource>();
                m_dicSource.Add(name, source);
            }
            // Resources.Load gives null for a missing asset, and the as cast gives null for a
            // non-clip, so the source can be left with no clip.
            source.clip = Resources.Load(name) as AudioClip;
            source.volume = volume;
        }
    }
}
