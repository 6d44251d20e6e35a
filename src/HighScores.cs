/*
 * Defines a high-score record with name, score, waves completed and platform, plus the platform
 * values.
 */
using UnityEngine;
using SimpleJSON;
using System.Security.Cryptography;

public struct HighScore
{
    public string Name;
    public long Score;
    public int WavesCompleted;
    public PlatformEnum Platform;
}
public enum PlatformEnum
{
    Standalone,
    Web,
    Metro,
    All
}
