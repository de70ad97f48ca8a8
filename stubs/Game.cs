/*
 * Stand-in for the game's own types that the mod reaches, which can't be had here: the item
 * database that holds the cars, and the script that drives an engine's sound.
 */
using UnityEngine;


public class itemdatabase : MonoBehaviour
{
    public static itemdatabase d;
    public GameObject gcar03engine, gcar03full, gcar03kfull;
}

public class enginescript : MonoBehaviour
{
    public float maxMotorPitch, minMotorPitch, SMaxAlapRpm;
}
