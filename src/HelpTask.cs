/*
 * Serializable data holder pairing a text string with two integer indices.
 */
using UnityEngine;
using System;

[Serializable]
public class HelpTask
{
    public string text;
    public int TaskIndex;
    public int LevelIndex;

    /// <summary>
    /// Leaves text null and both indices zero until assigned.
    /// </summary>
    public HelpTask()
    {

    }
}
