/*
 * Chooses a quality level once at start from video memory in megabytes. Up to 512 gives level 0,
 * up to 1024 gives level 3, and anything larger gives level 5.
 */
using UnityEngine;

public class QualitySettingsInGame : MonoBehaviour {

	void Start ()
    {
        if (SystemInfo.graphicsMemorySize <= 512)
        {
            // Lower Quality Settigs
            QualitySettings.SetQualityLevel(0);
        }
        else if (SystemInfo.graphicsMemorySize <= 1024)
        {
            // Medium Quality Settigs
            QualitySettings.SetQualityLevel(3);
        }
        else
        {
            QualitySettings.SetQualityLevel(5);
            // High Quality Settings
        }
    }
}
