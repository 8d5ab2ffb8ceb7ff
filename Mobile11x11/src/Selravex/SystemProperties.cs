// The maker's device properties: IsTabletDebug lays the phone screens out as on a tablet, for
// debugging.
public static class SystemProperties
{
    public static bool IsTabletDebug;
}
