/*
 * Holds the build version as one static, read-only container.
 */
using UnityEngine;

public static class VersionManager {
    public static readonly VersionContainer BuildVersion = new VersionContainer("1.0.2115");
}
