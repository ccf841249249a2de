// Replacement for the analytics component Metrica of the "AppMetrica" object: records each event it is given.
using System.Collections.Generic;
using UnityEngine;

public class Metrica : MonoBehaviour
{
    // The events reported, in order, for the host to read: the event's name and its parameters.
    public readonly List<(string name, object[] parameters)> events = new List<(string, object[])>();

    public void level_start(int level_number, string level_name, int level_count)
    {
        events.Add(("level_start", new object[] { level_number, level_name, level_count }));
    }

    public void level_finish(int level_number, string level_name, int level_count, string result, int progress, int time)
    {
        events.Add(("level_finish", new object[] { level_number, level_name, level_count, result, progress, time }));
    }

    public void skin_unlock(string skin_type, string skin_name, string skin_rarity, string unlock_type)
    {
        events.Add(("skin_unlock", new object[] { skin_type, skin_name, skin_rarity, unlock_type }));
    }
}
