/*
 * An effect's time is basicDuration plus the duration upgrade's current value.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Items/Duration")]
public class Duration : MonoBehaviour
{
    public Upgrade duration;

    public int basicDuration = 10;

    public int GetTime()
    {
        return basicDuration + duration.GetValue();
    }
}
