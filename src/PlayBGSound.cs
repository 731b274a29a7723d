/*
 * On wake, sets each active AudioSource here and below to the saved music level.
 */
using UnityEngine;
using Database;

public class PlayBGSound : MonoBehaviour
{


    void Awake()
    {
        AudioSource[] sources = GetComponentsInChildren<AudioSource>();

        foreach (AudioSource item in sources)
        {
            item.volume = Database.DataBase.MusicLevel;

        }
    }
}
